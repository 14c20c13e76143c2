/*
 * Tracks whether the player is in the car, with a method that clears the flag.
 */
using UnityEngine;

public class VehicleCar : MonoBehaviour
{
    public bool inCar;

    public void SetInCarFalse()
    {
        inCar = false;
    }
}
