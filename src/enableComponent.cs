/*
 * Shows the second child of this object's first child when the stored "Level" is 3, 5, 8 or 10,
 * and hides it otherwise; both children must exist.
 */
using UnityEngine;

public class enableComponent : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 5 || PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 10)
        {
            gameObject.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
    }

   
}
