/*
 * Keeps one count per item type. Adding creates or increases a count, and removing takes one away
 * while the count is above zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryBackpack : MonoBehaviour
{
    private static InventoryBackpack _instance;
    public Dictionary<ItemType, int> items = new Dictionary<ItemType, int>();

    public static InventoryBackpack Instance
    {
        get { return _instance == null ? (_instance = FindObjectOfType<InventoryBackpack>()) : _instance; }
    }

    public void AddItem(ItemType type, int count)
    {
        int have;
        items.TryGetValue(type, out have);
        // A missing type reads as 0, so adding 2 Arrows to an empty backpack stores 2.
        items[type] = have + count;
    }

    public void RemoveItem(ItemType type)
    {
        int have;
        // An absent type or a count of 0 leaves the dictionary unchanged; a count that drops to 0
        // keeps its key.
        if (items.TryGetValue(type, out have) && have > 0)
        {
            items[type] = have - 1;
        }
    }
}
