/*
 * Each frame copies Wheeeel's local rotation onto other wheel objects. Entries in wheeelarray take
 * only its x angle, with y and z set to zero, while FrontWheelArray entries take all three angles
 * and so also follow its turn.
 */
using UnityEngine;

public class RotationForWheel : MonoBehaviour
{
    public GameObject Wheeeel;
    public GameObject[] wheeelarray;
    public GameObject[] FrontWheelArray;

    void Start()
    {

    }

    void Update()
    {
        for(int i = 0; i < wheeelarray.Length; i++)
        {
            wheeelarray[i].transform.localEulerAngles = new Vector3(Wheeeel.transform.localEulerAngles.x, 0f, 0f);
        }

        for (int i = 0; i < FrontWheelArray.Length; i++)
        {
            FrontWheelArray[i].transform.localEulerAngles = new Vector3(Wheeeel.transform.localEulerAngles.x, Wheeeel.transform.localEulerAngles.y, Wheeeel.transform.localEulerAngles.z);
        }


    }
}
