/*
 * Indexes shop balance entries by name. The constructor passes the array through AddItem, so a
 * duplicate name keeps its first entry. GetItem returns null for an unknown name rather than
 * throwing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopBalance
{
    public Dictionary<string, ShopItemBalance> items;

    public ShopBalance(ShopItemBalance[] itemsList)
    {
        items = new Dictionary<string, ShopItemBalance>();
        for (int i = 0; i < itemsList.Length; i++)
        {
            AddItem(itemsList[i]);
        }
    }

    public void AddItem(ShopItemBalance item)
    {
        if (!items.ContainsKey(item.name))
        {
            items.Add(item.name, item);
        }
    }

    public ShopItemBalance GetItem(string name)
    {
        if (items.ContainsKey(name))
        {
            return items[name];
        }
        return null;
    }
}

[System.Serializable]
public class ShopItemBalance
{
    public string name;
    public int price;
    public float value;

    public override string ToString()
    {
        // Color tags render only where rich text is supported.
        return string.Format("<color=green>ShopItem</color> Name:<color=yellow>{0}</color> Price:<color=yellow>{1}</color> Value:<color=yellow>{2}</color>", name, price, value);
    }
}
