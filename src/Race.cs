/*
 * RaceStart and RaceEnd have empty bodies, so calling either changes nothing.
 */
using UnityEngine;

public class Race : MonoBehaviour
{
    void Start()
    {

    }

   public void RaceStart()
    {
    }

    public void RaceEnd()
    {
    }
}
