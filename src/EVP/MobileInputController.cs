/*
 * Relays touch-control callbacks to the vehicle components: the two float handlers copy their
 * argument into VehicleStandardInput fields, and the other three set bool flags on the camera
 * controller, the damage component and the input manager.
 */
using UnityEngine;

namespace EVP
{
    public class MobileInputController : MonoBehaviour
    {
        /// <summary>
        /// Each handler dereferences one of these three references without a null check, so all of
        /// them must be assigned.
        /// </summary>
        public EVP.VehicleStandardInput Vehicle_Input_Manager;
        public EVP.VehicleCameraController Vehicle_Camera_Input;
        public EVP.VehicleDamage RepairVehicles;

        public void Acceleration_value(float Acc_Value)
        {
            Vehicle_Input_Manager.Main_Acceleration_Mobile = Acc_Value;
        }


        public void Steer_value(float Steer_Value)
        {
            Vehicle_Input_Manager.MainSteer_Mobile = Steer_Value;
        }

        public void ChangeView()
        {
            Vehicle_Camera_Input.ChangeCamBool = true;
        }

        public void RepairVehicle()
        {
            RepairVehicles.VehicleDamageBool = true;
        }

        public void ResetVehicle()
        {
            Vehicle_Input_Manager.ResetVehicles = true;
        }
    }
}
