/*
 * Applies a melee hit when the controller's melee trigger touches something. An Animal wears the
 * current weapon, loses a random half-to-full share of its damage and ends the swing. A Tree wears
 * the weapon and, unless isWater is set, loses health from two resource components.
 */
using UnityEngine;

public class WeaponTrigger : MonoBehaviour {

    private WeaponController weaponController;

	void Start ()
    {
        weaponController = GameController.Instance.weaponController;
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Animal")
        {
            WeaponsStrenght.Instance.Breaking(1f);
            // Turned off at once so one swing cannot hit again.
            weaponController.meleeTrigger.enabled = false;
            BotController bot = other.GetComponent<BotController>();
            Weapon weapon = weaponController.weapons[weaponController.currentWeaponId];
            if (bot != null)
            {
                float damage = Random.Range(weapon.damage / 2.0f, weapon.damage);
                bot.GetHit(damage);
            }
            weaponController.meleeTrigger.enabled = false;
            weapon.swingDone = true;
        }
        else if (other.tag == "Tree")
        {
            TreeController tree = other.GetComponentInParent<TreeController>();
            WeaponsStrenght.Instance.Breaking(1f);
            Weapon weapon = weaponController.weapons[weaponController.currentWeaponId];
            if (!tree.isWater)
            {
                float damageW = weapon.baseDamage * weapon.ResourcesCoafW;
                float damageS = weapon.baseDamage * weapon.ResourcesCoafS;
                // Each armor class scales its own component: baseDamage 10, coefficients 2 and
                // 0.5, and armor classes 1 and 0 take 20 health.
                float damageResourses = tree.ArmorClassW*damageW + tree.ArmorClassS*damageS;
                tree.ChangeHealth(-damageResourses);
            }

            weaponController.meleeTrigger.enabled = false;
            weapon.swingDone = true;
        }
    }
}
