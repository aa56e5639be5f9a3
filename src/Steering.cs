/*
 * The four left and right steer handlers have empty bodies, so calling them does nothing.
 */
using UnityEngine;

public class Steering : MonoBehaviour
{
    void Start()
    {
        
    }

 public void SteerStart_Left()
    {
    }
   public  void SteeEnd_Left()
    {
    }

   public void SteerStart_Right()
    {
    }
   public void SteeEnd_Right()
    {
    }


}
