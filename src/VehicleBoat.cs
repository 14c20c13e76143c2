/*
 * Tracks whether the player is in the boat, with a method that clears the flag.
 */
using UnityEngine;

public class VehicleBoat : MonoBehaviour
{
    public bool inBoat;

    public void SetInBoatFalse()
    {
        inBoat = false;
    }
}
