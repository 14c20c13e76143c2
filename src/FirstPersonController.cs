/*
 * Sets isMoving each Update when the position differs from the one seen the Update before. Start
 * stores the first position, so the first frame does not count as movement.
 */
using UnityEngine;

public class FirstPersonController : MonoBehaviour
{
    public bool isMoving;
    public bool isTired;
    public bool m_IsWalking;
    private Vector3 lastPosition;

    void Start()
    {
        lastPosition = transform.position;
    }

    void Update()
    {
        isMoving = (transform.position - lastPosition).sqrMagnitude > 0;
        lastPosition = transform.position;
    }
}
