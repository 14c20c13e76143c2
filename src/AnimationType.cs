// Weapon poses; the bow and the rod also use the pose after theirs (pulled, cast).
public enum AnimationType
{
    Fists,
    Axe,
    Pistol,
    Bow,
    BowPulled,
    FishingRod,
    FishingRodCast
}
