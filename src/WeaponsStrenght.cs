/*
 * Tracks the durability of the equipped weapon and shows it on screen. Breaking subtracts wear
 * unless fists are equipped; once Durability reaches zero it flags a break, starts a one-second
 * timer and ignores further wear until then. Update refreshes the display each frame. When the
 * timer runs out, BreakWeapon restores that weapon's Durability, equips fists, consumes the item
 * and logs a message.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponsStrenght : MonoBehaviour
{
    private static WeaponsStrenght _instance;
    public WeaponController WC;
    public float strenght = 10f;
    public float strenghtMax = 10f;
    public ScreenItem screenItem;

    public static WeaponsStrenght Instance
    {
        get
        {
            if (_instance == null)
            {
                // The scene is searched on first use, and the result is cached.
                _instance = FindObjectOfType<WeaponsStrenght>();
            }
            return _instance;
        }
    }

    public void Start()
    {
        if (WC == null)
            WC = GetComponentInParent<WeaponController>();
    }

    public void Breaking(float damage)
    {
        if (!isBreaking)
        {
            // Fists have no durability, so they never take wear.
            if (GameController.Instance.weaponController.currentWeaponType != ItemType.Fists)
            {
                Weapon weapon = WeaponController.Instance.GetCurrentWeapon();
                weapon.Durability -= damage;
                if (weapon.Durability <= 0)
                {
                    isBreaking = true;
                    // The delay lets the broken weapon stay in hand briefly before it is swapped
                    // out.
                    breakTimer = 1f;
                    brokenItem = GameController.Instance.weaponController.currentWeaponType;
                }
            }
        }
    }

    public void UpdateScreenImage()
    {
        // Fists, bow and fishing pole show no text and a full bar.
        if (GameController.Instance.weaponController.currentWeaponType != ItemType.Fists
            && GameController.Instance.weaponController.currentWeaponType != ItemType.Bow
            && GameController.Instance.weaponController.currentWeaponType != ItemType.FishingPole)
        {            
            Weapon weapon = WeaponController.Instance.GetCurrentWeapon();
            // Durability 7.5 of 10 shows "75.00%" and a fill of 0.75.
            screenItem.PercentText.text = (100f * (weapon.Durability / weapon.DurabilityMax)).ToString("00.00") + "%";
            screenItem.FillArea.fillAmount = weapon.Durability / weapon.DurabilityMax;
        }
        else
        {
            screenItem.PercentText.text = string.Empty;
            screenItem.FillArea.fillAmount = 1f;
        }
    }

    private bool isBreaking = false;
    private float breakTimer;
    private ItemType brokenItem;
    private void BreakWeapon(ItemType it)
    {
        // The weapon is looked up by the item type stored when it broke, which need not be the one
        // now equipped.
        Weapon weapon = System.Array.Find(WeaponController.Instance.weapons, w => w.itemType == it);

        weapon.Durability = weapon.DurabilityMax;
        GameController.Instance.Equip(ItemType.Fists);
        GameController.Instance.ConsumeItem(it);
        LootJournal.Instance.AddText(it.ToString() + " is broken", ItemsSetup.Instance.itemsDictionary[it].inventoryItemSprite);
        isBreaking = false;
    }

    public void Update()
    {
        UpdateScreenImage();
        if (isBreaking)
        {
            breakTimer -= Time.deltaTime;
            if (breakTimer < 0)
            BreakWeapon(brokenItem);
        }
    }
}
