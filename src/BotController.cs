/*
 * Holds a bot's health and, each frame, fires its weapon when the player is within the weapon's
 * attackDistance. Damage from GetHit deactivates the bot at 0 health or below.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{
    public float health = 100;
    public Weapon weapon;

    void Update()
    {
        if (weapon != null)
        {
            Vector3 toPlayer = GameController.Instance.pltr.position - transform.position;
            // Squared lengths are compared to avoid a square root; with attackDistance 2, it fires
            // while the squared distance is at most 4.
            if (toPlayer.sqrMagnitude <= weapon.attackDistance * weapon.attackDistance)
            {
                weapon.Fire();
            }
        }
    }

    public void GetHit(float damage)
    {
        health -= damage;
        if (health <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
