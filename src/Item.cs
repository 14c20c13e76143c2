/*
 * A serializable entry that links an ItemType to its inventory sprite and to its bullettype.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
    public ItemType itemType;
    public Sprite inventoryItemSprite;
    public ItemType bullettype;
}
