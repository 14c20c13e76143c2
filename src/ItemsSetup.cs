/*
 * Builds a lookup from ItemType to Item out of the items array in Awake, so other code can find an
 * item's data by type. The dictionary stays null until Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsSetup : MonoBehaviour
{
    private static ItemsSetup _instance;
    public Item[] items;
    public Dictionary<ItemType, Item> itemsDictionary;

    public static ItemsSetup Instance
    {
        get { return _instance == null ? (_instance = FindObjectOfType<ItemsSetup>()) : _instance; }
    }

    void Awake()
    {
        itemsDictionary = new Dictionary<ItemType, Item>();
        foreach (Item item in items)
        {
            // Assigning through the indexer lets a later entry of the same type replace an earlier
            // one instead of throwing.
            itemsDictionary[item.itemType] = item;
        }
    }
}
