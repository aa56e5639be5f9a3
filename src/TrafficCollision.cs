/*
 * LevelFailed goes to GameController on every car contact. The delay flag only limits the
 * vibration and crash sound to once per four seconds, with Delay setting it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collisions with a "car" report LevelFailed once. An object not tagged "Collision" also stops
/// its hoMove and Animation.
/// </summary>
public class TrafficCollision : MonoBehaviour
{
    public AudioClip crashSound;
    bool delay = true;

    void Start()
    {
        delay = true;

    }


    private void OnCollisionEnter(Collision col)
    {

        if (col.gameObject.tag.Equals("car"))
        {
            if (this.gameObject.tag.Equals("Collision"))
            {
                Debug.Log("water Collision");
            }
            else
            {
                Debug.Log("Traffic" + col.gameObject.name);
                // Objects without the "Collision" tag must carry hoMove and Animation, which are
                // fetched without checks.
                this.gameObject.GetComponent<hoMove>().enabled = false;
                this.gameObject.GetComponent<Animation>().Stop();
                Debug.Log("Traffic" + col.gameObject.name);
            }

            GameObject.Find("GameController").GetComponent<GameController>().SendMessage("LevelFailed");

            if (delay == true)
            {
                Handheld.Vibrate();
                delay = false;
                StartCoroutine(Delay());

                // The crash clip plays on the car's own AudioSource, so the car object needs one.
                col.gameObject.GetComponent<AudioSource>().PlayOneShot(crashSound);
            }
        }
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(4);
        delay = true;
    }
}
