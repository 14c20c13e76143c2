/*
 * A scene-wide entry point for gameplay calls. Equip goes to the WeaponController, ConsumeItem and
 * LootTheItem change InventoryBackpack counts, and SaveAllItems writes those counts to
 * PlayerPrefs. The singleton is found on first use.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    private static GameController _instance;
    public Transform pltr;
    public WeaponController weaponController;
    public PlayerController playerController;

    public static GameController Instance
    {
        get { return _instance == null ? (_instance = FindObjectOfType<GameController>()) : _instance; }
    }

    public void Equip(ItemType type)
    {
        weaponController.Equip(type);
    }

    public void ConsumeItem(ItemType type)
    {
        InventoryBackpack.Instance.RemoveItem(type);
    }

    public void LootTheItem(ItemType type, int count, bool silent)
    {
        InventoryBackpack.Instance.AddItem(type, count);
        if (!silent)
        {
            // Looting 3 Arrows writes "+3 Arrows" with that item's sprite. ItemsSetup must hold an
            // entry for the type, or the lookup throws KeyNotFoundException.
            LootJournal.Instance.AddText("+" + count + " " + type, ItemsSetup.Instance.itemsDictionary[type].inventoryItemSprite);
        }
    }

    public void SaveAllItems()
    {
        foreach (var item in InventoryBackpack.Instance.items)
        {
            // Each count is stored under its ItemType name, such as Bullets, and counts that
            // reached 0 are written as well.
            PlayerPrefs.SetInt(item.Key.ToString(), item.Value);
        }
        PlayerPrefs.Save();
    }
}
