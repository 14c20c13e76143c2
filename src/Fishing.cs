/*
 * Holds a tipCollider reference for other code to read; the class has no behaviour of its own.
 */
using UnityEngine;

public class Fishing : MonoBehaviour
{
    public Collider tipCollider;
}
