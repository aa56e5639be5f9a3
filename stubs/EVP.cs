// Stand-in for EVP, the vehicle physics package: a plain kinematic drive with no tyre or body
// physics, a camera that only counts its views, and damage that only counts collisions.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public float Main_Acceleration_Mobile;
        public float MainSteer_Mobile;
        public bool ResetVehicles;

        /// <summary>Full acceleration drives 10 units a second; steering turns up to 45 degrees a
        /// second while the vehicle moves. A kinematic Rigidbody holds it.</summary>
        void FixedUpdate()
        {
            if (ResetVehicles)
            {
                transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
                ResetVehicles = false;
                Debug.Log("EVP: vehicle reset upright");
            }
            if (GetComponent<Rigidbody>().isKinematic) return;
            transform.localEulerAngles += new Vector3(0, MainSteer_Mobile * Main_Acceleration_Mobile * 45f * Time.deltaTime, 0);
            transform.position += transform.TransformDirection(Vector3.forward) * (Main_Acceleration_Mobile * 10f * Time.deltaTime);
        }
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public bool ChangeCamBool;
        public int view;

        void Update()
        {
            if (!ChangeCamBool) return;
            view = (view + 1) % 3;
            ChangeCamBool = false;
            Debug.Log("EVP: camera view " + view);
        }
    }

    public class VehicleDamage : MonoBehaviour
    {
        public bool VehicleDamageBool;
        public int collisions;

        void OnCollisionEnter(Collision collision) => collisions++;

        void Update()
        {
            if (!VehicleDamageBool) return;
            collisions = 0;
            VehicleDamageBool = false;
            Debug.Log("EVP: vehicle repaired");
        }
    }
}
