/*
 * Keeps the player's weapons and the index of the current one. Fire sends a trigger press to that
 * weapon, and Equip switches the active weapon by item type and copies the new index into
 * PlayerData. The singleton is found on first use.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour
{
    private static WeaponController _instance;
    public Weapon[] weapons;
    public int currentWeaponId;
    public ItemType currentWeaponType;
    public Collider meleeTrigger;
    public Animator cameraAnimator;
    public bool isAttacking;
    public GameObject fireFlare;

    public static WeaponController Instance
    {
        get { return _instance == null ? (_instance = FindObjectOfType<WeaponController>()) : _instance; }
    }

    public Weapon GetCurrentWeapon()
    {
        // currentWeaponId must be a valid index into weapons, and it starts at 0, so the first
        // element is current until Equip changes it.
        return weapons[currentWeaponId];
    }

    // A pulled bow or a cast rod is let go; any other weapon fires.
    public void Fire()
    {
        Weapon weapon = GetCurrentWeapon();
        if (weapon.bowIsPulled)
        {
            weapon.ReleaseBow();
        }
        else
        {
            weapon.Fire();
        }
    }

    public void Equip(ItemType type)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i].itemType == type)
            {
                // The old weapon is hidden before the index moves. Equipping the current type
                // hides the weapon and then shows it again.
                GetCurrentWeapon().SetActive(false);
                currentWeaponId = i;
                currentWeaponType = type;
                // This needs a PlayerController on the same object as this controller.
                GetComponent<PlayerController>().playerData.numberofweapon = i;
                weapons[i].SetActive(true);
                // A type with no matching weapon falls out of the loop and leaves the current
                // weapon unchanged.
                return;
            }
        }
    }
}
