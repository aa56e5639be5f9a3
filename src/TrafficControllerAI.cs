/*
 * Pauses this object's hoMove while a "car" is inside its trigger. Resume is sent when that car
 * leaves and also when any other collider enters.
 */
using UnityEngine;

public class TrafficControllerAI : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    void OnTriggerEnter(Collider Hit)
    {
        if (Hit.gameObject.tag == "car")
        {
            // Component.SendMessage reaches every script on this GameObject that has a Pause
            // method.
            gameObject.GetComponent<hoMove>().SendMessage("Pause");


        }
        else
        {
            gameObject.GetComponent<hoMove>().SendMessage("Resume");
        }

    }

    private void OnTriggerExit(Collider ExitHit)
    {
        if (ExitHit.gameObject.tag == "car")
        {
            gameObject.GetComponent<hoMove>().SendMessage("Resume");
        }

    }
}
