/*
 * PArk_Bool sets a static flag that wheeeldetectionnnn reads and clears after parking.
 */
using UnityEngine.UI;
using UnityEngine;

public class park : MonoBehaviour
{
    public static bool IsParking = false;   
    void Start()
    {
        
    }

   public void PArk_Bool()
    {
        IsParking = true;
    }
}
