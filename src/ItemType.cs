/// <summary>
/// Every kind of item; the names double as PlayerPrefs keys for saved counts and appear in loot
/// journal lines.
/// </summary>
public enum ItemType
{
    Fists,
    Axe,
    Pistol,
    Bullets,
    Bow,
    Arrows,
    FishingPole,
    Fish
}
