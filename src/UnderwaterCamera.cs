/*
 * isUnder is true while the object's world height is below waterLevel.
 */
using UnityEngine;

public class UnderwaterCamera : MonoBehaviour
{
    public float waterLevel;

    public bool isUnder
    {
        get { return transform.position.y < waterLevel; }
    }
}
