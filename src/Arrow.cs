/*
 * Fires an arrow in one step: it leaves its parent at its world position, a ray up to distance
 * moves it to the first hit point, and a hit tagged Animal takes damage through BotController.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public float damage = 50;
    public float distance = 60;

    public void Shoot()
    {
        transform.parent = null;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, distance))
        {
            transform.position = hit.point;
            if (hit.collider.tag == "Animal")
            {
                // A collider tagged Animal must have a BotController on the hit object, or
                // GetComponent returns null and the call throws.
                hit.transform.GetComponent<BotController>().GetHit(damage);
            }
        }
    }
}
