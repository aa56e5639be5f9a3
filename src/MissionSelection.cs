/*
 * Drives the level-select screen from PlayerPrefs. Start reads the unlock count, seeding 1 on a
 * first run, and hides the first child of that many buttons. A press on an allowed button stores
 * its number under "Level" and loads the GamePlay scene, where Timer and enableComponent read that
 * key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionSelection : MonoBehaviour
{
    public GameObject loadingImage;
    public AudioClip clickSound;
    public GameObject[] Buttons;
    int levelNum = 1;
    public int unlocking_no;
    public GameObject BackButton;

    private void OnApplicationQuit()
    {
    }

    void Start()
    {
        // GetInt returns 0 when the key is absent, so a first run stores 1 and leaves level 1
        // playable.
        if (PlayerPrefs.GetInt("unlocking_no_pref") == 0)
        {
            PlayerPrefs.SetInt("unlocking_no_pref", 1);
            unlocking_no = PlayerPrefs.GetInt("unlocking_no_pref");
        }
        else
        {
            unlocking_no = PlayerPrefs.GetInt("unlocking_no_pref");
        }
        unlockLevels(unlocking_no);
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            // The interstitial is requested only on Android and iOS players.
            StartAppManager.ShowStartApp_Interstitial();
        }
    }

    public void myBtnUpFunctions(int btn)
    {
        // Example: with 3 stored, buttons 1 to 3 load their level and button 4 does nothing.
        if (PlayerPrefs.GetInt("unlocking_no_pref") >= btn)
        {

            Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
            PlayerPrefs.SetInt("Level", btn);
            PlayerPrefs.Save();
            loadingImage.SetActive(true);
            SceneManager.LoadScene("GamePlay");
            Debug.Log("Button---Level_No." + btn);
        }

    }

    void myBtnDownFunctions(RaycastHit mhit)
    {
    }

    void levelSelect(int level)
    {
        levelNum = level + 1;
        Debug.Log("(levelSelect)Level Number " + levelNum + " is Clicked ");
    }


    void unlockLevels(int num)
    {
        // num must not exceed Buttons.Length, or indexing the array throws.
        for (int i = 0; i < num; i++)
        {
            Buttons[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void BackButton_OnClickListener()
    {
        loadingImage.SetActive(true);
        SceneManager.LoadScene("Home");
    }
}
