/*
 * Runs one stage of a pickup and drop sequence, either in Start on the component's first enabled
 * frame or in OnTriggerEnter when a "car" enters. The stage swaps MainCam for SecondeCam with an
 * iTween fade and then starts walkers or shows a passenger. With NextTarget set,
 * DelayForNextTarget hands over after six seconds by activating NextTarget, restoring MainCam and
 * deactivating this object. With isLatTraget set, Delay_LevelComplete messages GameController two
 * seconds later. wheeeldetectionnnn enables this component on a parked spot, which is how Start
 * comes to run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewLevelObjectives : MonoBehaviour
{
    public GameObject NextTarget;

    public bool isLatTraget;
    public GameObject MainCam;
    public GameObject SecondeCam;
    public GameObject DropPassenger;
    public GameObject PickTarget;
    public GameObject Camra_;

    public enum SelectAnimations
    {
        pickup,
        Drop
    }

    public SelectAnimations Enum_Vlaue;
    public GameObject pickup_animation;
    public GameObject Drop_animation;

    void Start()
    {
        if (Enum_Vlaue == SelectAnimations.pickup)
        {
            Debug.Log("Pick--Up" + this.gameObject.name);
            // This loop walks the siblings under the parent, not this object's children, and every
            // sibling with hoMove needs an Animation holding "Move_Walk225".
            foreach (Transform child in this.gameObject.transform.parent)
            {
                if (child.gameObject.GetComponent<hoMove>())
                {
                    child.transform.GetComponent<hoMove>().enabled = true;
                    child.transform.GetComponent<Animation>().Play("Move_Walk225");
                    MainCam.SetActive(false);
                    SecondeCam.SetActive(true);
                    // These fade calls sit inside the loop, so they run once for each sibling that
                    // has hoMove.
                    iTween.CameraFadeAdd();
                    iTween.CameraFadeFrom(1f, 1f);
                    iTween.CameraFadeTo(0.1f, 1f);
                }
            }
        }
        else if (Enum_Vlaue == SelectAnimations.Drop)
        {
            Debug.Log("Drop--Up" + this.gameObject.name);
            MainCam.SetActive(false);
            SecondeCam.SetActive(true);
            iTween.CameraFadeAdd();
            iTween.CameraFadeFrom(1f, 1f);
            iTween.CameraFadeTo(0.1f, 1f);
            DropPassenger.SetActive(true);
        }
        if (NextTarget != null)
        {
            StartCoroutine(DelayForNextTarget());
            // Only the renderer is hidden here; the object stays active until DelayForNextTarget
            // deactivates it six seconds later.
            this.gameObject.GetComponent<Renderer>().enabled = false;
        }

        if (isLatTraget)
        {
            // DropPassenger is looked for among this object's children here, whereas
            // OnTriggerEnter searches the car's children.
            foreach (Transform child in this.gameObject.transform)
            {
                if (child.name == "DropPassenger")
                {
                    child.transform.gameObject.SetActive(true);
                }
            }

            StartCoroutine(Delay_LevelComplete());
            Debug.Log("LevelComplete");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "car")
        {
            if (Enum_Vlaue == SelectAnimations.pickup)
            {
                foreach (Transform child in this.gameObject.transform)
                {
                    // A child with NavMeshAgent must also carry Agentcontroller, because that
                    // component is fetched and enabled without a check.
                    if (child.gameObject.GetComponent<NavMeshAgent>())
                    {
                        child.transform.GetComponent<Agentcontroller>().enabled = true;
                    }
                }

                // Making the car's parent Rigidbody kinematic stops physics from moving it.
                other.gameObject.transform.GetComponentInParent<Rigidbody>().isKinematic = true;


                SecondeCam.SetActive(true);
                MainCam.SetActive(false);


            }
            else if (Enum_Vlaue == SelectAnimations.Drop)
            {
                foreach (Transform child in other.gameObject.transform)
                {
                    if (child.name == "DropPassenger")
                    {
                        child.transform.gameObject.SetActive(true);
                        Debug.Log("ChildName---" + child.name);
                    }
                    Debug.Log("Name---" + other.gameObject.name);
                }
                SecondeCam.SetActive(true);
                MainCam.SetActive(false);
            }
            if (NextTarget != null)
            {
                StartCoroutine(DelayForNextTarget());
                this.gameObject.GetComponent<Renderer>().enabled = false;
                foreach (Transform child in this.transform)
                {
                    if (child.gameObject.tag == "MapImage")
                    {
                        child.gameObject.SetActive(false);
                    }
                }

                // When the trigger is this SphereCollider, disabling it keeps a second car contact
                // from rerunning the handler.
                if (this.gameObject.GetComponent<SphereCollider>())
                {
                    this.gameObject.GetComponent<SphereCollider>().enabled = false;
                }
            }
            else
            {
                if (this.gameObject.GetComponent<SphereCollider>())
                {
                    this.gameObject.GetComponent<SphereCollider>().enabled = false;
                }
                this.gameObject.GetComponent<Renderer>().enabled = false;
                // Without a NextTarget the first child is hidden too, so this object needs at
                // least one child.
                this.gameObject.transform.GetChild(0).gameObject.SetActive(false);

                // In the drop branch the car is frozen only here, when no NextTarget follows.
                other.gameObject.GetComponentInParent<Rigidbody>().isKinematic = true;

            }

            if (isLatTraget)
            {
                foreach (Transform child in other.gameObject.transform)
                {
                    Debug.Log("iskpassaya" + other.gameObject.name);
                    if (child.name == "DropPassenger")
                    {
                        child.transform.gameObject.SetActive(true);

                    }
                }
                StartCoroutine(Delay_LevelComplete());
                Debug.Log("LevelComplete");
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
    }

    IEnumerator Delay_LevelComplete()
    {
        yield return new WaitForSeconds(2);
        // SendMessage calls LevelCompleted on the scripts of the object named GameController,
        // which must be active for Find to return it.
        GameObject.Find("GameController").GetComponent<GameController>().SendMessage("LevelCompleted");
    }

    IEnumerator DelayForNextTarget()
    {
        // With both NextTarget and isLatTraget set, LevelCompleted is sent at 2 s, before
        // deactivation at 6 s would stop any coroutine still pending on this object.
        yield return new WaitForSeconds(6);
        iTween.CameraFadeAdd();
        iTween.CameraFadeFrom(1f, 1f);
        iTween.CameraFadeTo(0.1f, 1f);
        PickTarget.SetActive(false);
        NextTarget.SetActive(true);
        SecondeCam.SetActive(false);
        MainCam.SetActive(true);
        this.gameObject.SetActive(false);
        Debug.Log("Delay");

    }



}
