/*
 * Connects the player to its stats. Each FixedUpdate refreshes PlayerData, enemy hits lower health
 * with the reason "enemy", and Death sets isActive to false, marks the game Dead and writes the
 * reason to the journal.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public FirstPersonController fps;
    public PlayerData playerData;
    public bool isActive = true;

    void FixedUpdate()
    {
        playerData.UpdateStats();
    }

    public void GetHit(float damage)
    {
        playerData.ChangeHealth(-damage, reason: "enemy");
    }

    public void Death(string reason)
    {
        isActive = false;
        playerData.gameState = GameState.Dead;
        LootJournal.Instance.AddText("You died: " + reason);
    }
}
