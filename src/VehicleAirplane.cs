/*
 * Tracks whether the player is in the airplane, with a method that clears the flag.
 */
using UnityEngine;

public class VehicleAirplane : MonoBehaviour
{
    public bool inCar;

    public void SetInCarFalse()
    {
        inCar = false;
    }
}
