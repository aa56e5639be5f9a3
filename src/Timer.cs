/*
 * Counts down a per-level time limit on this object's Text. Start resets the "LevelEnd" and
 * "timeUp" prefs and picks the minutes from the "Level" pref. Update then lowers the seconds once
 * per second of scaled time, and when the clock reads 0 : 0 it stores "GameOver" and loads the
 * LevelEnd scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Timer : MonoBehaviour
{
    private float minutes;
    private float seconds;

    private float miliseconds;

    void Start()
    {
        // A timeScale left at 0 by an earlier scene would otherwise freeze the countdown, since
        // Update uses Time.deltaTime.
        Time.timeScale = 1f;
        PlayerPrefs.SetString("LevelEnd", string.Empty);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("timeUp", 0);
        PlayerPrefs.Save();
        // Levels outside 1 to 10 match no case and keep minutes at its default of 0.
        switch (PlayerPrefs.GetInt("Level").ToString())
        {
            case "1":
                minutes = 1f;
                break;
            case "2":
                minutes = 2f;
                break;

            case "3":
                minutes = 2f;
                break;
            case "4":
                minutes = 2f;
                break;
            case "5":
                minutes = 3f;
                break;
            case "6":
                minutes = 4f;
                break;
            case "7":
                minutes = 4f;
                break;
            case "8":
                minutes = 4f;
                break;
            case "9":
                minutes = 5f;
                break;
            case "10":
                minutes = 5f;
                break;

        }


    }

    void Update()
    {

        if (miliseconds <= 0f)
        {
            // On the first frame seconds and miliseconds are both 0, so level 2 shows 1 : 59 at
            // once and reaches 0 : 0 about 119 seconds later.
            if (seconds <= 0f)
            {
                minutes -= 1;
                seconds = 59;
            }
            else if (seconds >= 0f)
            {
                seconds -= 1;

            }
            miliseconds = 100;
        }
        miliseconds -= Time.deltaTime * 100;
        GetComponent<Text>().text = string.Format("{0} : {1}", minutes, seconds);

        // Seconds only drop in whole steps of 1, so exact float equality with 0 is reached.
        if (minutes == 00 && seconds == 00)
        {

            PlayerPrefs.SetString("LevelEnd", "GameOver");
            PlayerPrefs.SetInt("timeUp", 1);
            PlayerPrefs.Save();
            Application.LoadLevel("LevelEnd");
        }
    }

    IEnumerator TimesUp_Delay()
    {
        yield return new WaitForSeconds(3f);
        PlayerPrefs.SetString("LevelEnd", "GameOver");
        PlayerPrefs.Save();
        Application.LoadLevel("LevelEnd");
    }
}
