/*
 * On each physics step, checks whether all four WheelColliders rest on colliders tagged
 * "WheelCollision". If they do, it shows the parking point and plays "ParkinggAnimation", and once
 * park.IsParking is set it freezes the car and enables NewLevelObjectives on the spot. If any
 * wheel stands elsewhere, the prompts hide and the Rigidbody stops being kinematic.
 */
using UnityEngine;

public class wheeeldetectionnnn : MonoBehaviour
{
    public GameObject parking_animation;
    public GameObject MainPArking_Point;
    public WheelCollider wheel1;
    public WheelCollider wheel2;
    public WheelCollider wheel3;
    public WheelCollider wheel4;
    WheelHit groundHit1;
    WheelHit groundHit2;
    WheelHit groundHit3;
    WheelHit groundHit4;

    void Start()
    {

    }

    void Update()
    {

    }
    void FixedUpdate()
    {
        // The && chain stops at the first wheel that is off the ground; in that case nothing
        // changes and the prompts keep their last state.
        if ((wheel1.GetGroundHit(out groundHit1)) && (wheel2.GetGroundHit(out groundHit2)) && (wheel3.GetGroundHit(out groundHit3)) && (wheel4.GetGroundHit(out groundHit4)))
        {
            if((groundHit1.collider.tag.Equals("WheelCollision")) && (groundHit2.collider.tag.Equals("WheelCollision")) && (groundHit3.collider.tag.Equals("WheelCollision")) && (groundHit4.collider.tag.Equals("WheelCollision")))
            {
                Debug.Log("WheelCollision");
                MainPArking_Point.SetActive(true);
                parking_animation.SetActive(true);
                parking_animation.GetComponent<Animation>().Play("ParkinggAnimation");
                if (park.IsParking == true)
                {
                    this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                    // The collider under wheel1 must carry NewLevelObjectives; enabling it lets
                    // that component's Start run the pickup or drop stage.
                    groundHit1.collider.GetComponent<NewLevelObjectives>().enabled = true;
                    parking_animation.SetActive(false);
                    MainPArking_Point.SetActive(false);
                    // Clearing the flag means the next stop on a spot needs a new PArk_Bool call.
                    park.IsParking = false;
                }
            }
            else
            {
                Debug.Log("WheelCollisio-----n");
                this.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                parking_animation.GetComponent<Animation>().Stop("ParkinggAnimation");
                parking_animation.SetActive(false);
                MainPArking_Point.SetActive(false);
            }
        }

    }
}
