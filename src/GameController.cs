using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the GamePlay object named "GameController"; the objectives and traffic send it
/// LevelCompleted and LevelFailed.
/// </summary>
public class GameController : MonoBehaviour
{
    public void LevelFailed()
    {
        PlayerPrefs.SetString("LevelEnd", "GameOver");
        PlayerPrefs.Save();
        SceneManager.LoadScene("LevelEnd");
    }

    /// <summary>
    /// Finishing the newest unlocked mission unlocks the next one, up to the tenth.
    /// </summary>
    public void LevelCompleted()
    {
        PlayerPrefs.SetString("LevelEnd", "LevelComplete");
        int level = PlayerPrefs.GetInt("Level");
        if (level == PlayerPrefs.GetInt("unlocking_no_pref") && level < 10)
        {
            PlayerPrefs.SetInt("unlocking_no_pref", level + 1);
        }
        PlayerPrefs.Save();
        SceneManager.LoadScene("LevelEnd");
    }
}
