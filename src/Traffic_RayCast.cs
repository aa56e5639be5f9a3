/*
 * Each frame casts a 10-unit ray along this object's forward axis. It pauses hoMove when the
 * nearest hit carries the tag set in the tag field, and sends Resume on every other frame.
 */
using UnityEngine;

public class Traffic_RayCast : MonoBehaviour
{
    public string tag;

    void Update()
    {
        if (CheckForHit())
        {
            gameObject.GetComponent<hoMove>().SendMessage("Pause");

            
        }
        else
        {
            gameObject.GetComponent<hoMove>().SendMessage("Resume");
        }



    }
    public bool CheckForHit()
    {
        RaycastHit hit;
        Vector3 fwd = gameObject.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(gameObject.transform.position, fwd * 10f, Color.red);

        if (Physics.Raycast(gameObject.transform.position, fwd, out hit, 10f))
        {
            // Only the first collider hit counts, so an object with a different tag in front hides
            // a matching one behind it.
            if (hit.transform.tag == tag)
            {
                Debug.Log("Close to enemy");
                return true;
            }
            else
            {
                return false;
            }

        }

        return false;
    }
}
