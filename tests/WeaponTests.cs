/*
 * Plays each weapon in the example scene, with the player at the origin facing the deer at z 6,
 * and the oak at x 8. Each test equips through GameController, fires through
 * WeaponController.Fire, and advances time with Engine.Run against the 0.3 s shot and swing
 * delays, the pistol's 1 s reload and the bow's pull. They check damage, ammunition taken from the
 * backpack, energy and durability costs, fishing and breakage.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
    [Fact]
    public void GunHitsTheDeerAndReloadsFromTheBackpack()
    {
        GameScene scene = Play.Start();
        GameController.Instance.Equip(ItemType.Pistol);
        Weapon pistol = scene.weapons.GetCurrentWeapon();

        scene.weapons.Fire();
        // The first shot takes the magazine from 2 to 1 and should take about 50 of the deer's 100
        // health.
        Assert.Equal(1, pistol.bulletsInMag);
        Assert.InRange(scene.deer.health, 50, 60);
        // 0.4 s is past the 0.3 s shot delay, so the second shot fires and empties the magazine.
        Engine.Run(0.4f);
        scene.weapons.Fire();
        Assert.Equal(0, pistol.bulletsInMag);
        Engine.Run(1);

        Assert.InRange(scene.deer.health, 0, 20);
        // After the 1 s reload the magazine is full at 2. One spare magazine is used, from 2 to 1,
        // and one bullet item leaves the backpack, from 2 to 1.
        Assert.Equal(2, pistol.bulletsInMag);
        Assert.Equal(1, pistol.bulletsMag);
        Assert.Equal(1, scene.backpack.items[ItemType.Bullets]);

        pistol.bulletsInMag = 0;
        // WeaponFix is expected to refill the magazine to 2. WeaponRechargeNow then uses the last
        // spare magazine, and the bullet total drops from 4 to 2.
        pistol.WeaponFix();
        Assert.Equal(2, pistol.bulletsInMag);
        pistol.WeaponRechargeNow();
        Assert.Equal(0, pistol.bulletsMag);
        Assert.Equal(2, pistol.numberofbullets);
    }

    [Fact]
    public void MeleeSwingsCostEnergyAndHitThroughTheTrigger()
    {
        GameScene scene = Play.Start();
        GameController.Instance.Equip(ItemType.Axe);
        // The trigger 1.2 ahead of z 4.8 lands at z 6.0, on the deer.
        scene.player.transform.position = new Vector3(0, 1, 4.8f);

        scene.weapons.Fire();
        Engine.Frame();
        // One swing costs 10 of 100 energy and 1 of 20 durability. Axe damage of 25 puts the deer
        // between 75 and 87.5.
        Assert.Equal(90, scene.playerData.energyCurrent, 0.1f);
        Assert.InRange(scene.deer.health, 75, 87.5f);
        Assert.Equal(19, scene.weapons.GetCurrentWeapon().Durability);

        // Now the trigger lands at (8, 1, 0), the oak's trunk. While the tree is marked as water,
        // the hit must do nothing.
        scene.player.transform.position = new Vector3(8, 1, -1.2f);
        scene.tree.isWater = true;
        Engine.Run(0.5f);
        scene.weapons.Fire();
        Engine.Run(0.5f);
        Assert.Equal(100, scene.tree.health);
        scene.tree.isWater = false;
        scene.weapons.Fire();
        Engine.Run(0.5f);
        Assert.Equal(75, scene.tree.health);

        // Five energy is below the 10 a swing costs, so the swing is refused: the tree keeps 75
        // and the trigger stays off.
        scene.playerData.energyCurrent = 5;
        scene.weapons.Fire();
        Engine.Frame();
        Assert.Equal(75, scene.tree.health);
        Assert.False(scene.weapons.meleeTrigger.enabled);
    }

    [Fact]
    public void BowPullsThenShootsAnArrow()
    {
        GameScene scene = Play.Start();
        GameController.Instance.Equip(ItemType.Bow);
        Weapon bow = scene.weapons.GetCurrentWeapon();

        scene.weapons.Fire();
        Engine.Run(0.5f);
        // After 0.5 s the bow is not drawn yet, so this press shoots nothing. The final shot comes
        // after 1.1 s in all.
        scene.weapons.Fire();
        Assert.False(bow.bowIsPulled);
        Assert.Equal(100, scene.deer.health);
        Engine.Run(0.6f);
        scene.weapons.Fire();

        Assert.Equal(50, scene.deer.health);
        // The arrow stops half a unit in front of the deer at z 6.
        Assert.Equal(new Vector3(0, 1, 5.5f), bow.arrow.transform.position);
        Engine.Run(1);
        // The single arrow in the backpack has been spent.
        Assert.Equal(0, scene.backpack.items[ItemType.Arrows]);
    }

    [Fact]
    public void FishingOnWaterLandsAFishUnlessThePlayerMoves()
    {
        GameScene scene = Play.Start();
        GameController.Instance.Equip(ItemType.FishingPole);
        Weapon rod = scene.weapons.GetCurrentWeapon();
        // The catch chance is set to 0 before casting.
        rod.fishingChance = 0;

        scene.weapons.Fire();
        Assert.True(rod.fishing.tipCollider.enabled);
        Engine.Run(1.3f);
        Assert.Equal(1, scene.backpack.items[ItemType.Fish]);
        Assert.False(rod.fishing.tipCollider.enabled);
        // Within 1.3 s of casting, one fish lands in the backpack, the tip trigger turns off and
        // the journal reports the catch.
        Assert.Contains("+1 Fish", scene.journal.text.text);

        scene.weapons.Fire();
        Engine.Run(1.1f);
        Assert.True(rod.fishTimer > 0);
        // Moving the player one unit during the wait must cancel the cast, with no second fish.
        scene.player.transform.position = new Vector3(0, 1, 1);
        Engine.Run(0.3f);
        Assert.False(rod.bowIsPulled);
        Assert.Equal(1, scene.backpack.items[ItemType.Fish]);
    }

    [Fact]
    public void AWornOutWeaponBreaksIntoFists()
    {
        GameScene scene = Play.Start();
        GameController.Instance.Equip(ItemType.Axe);
        // A durability of 1 means the first hit on the deer breaks the axe.
        scene.weapons.GetCurrentWeapon().Durability = 1;
        scene.player.transform.position = new Vector3(0, 1, 4.8f);

        scene.weapons.Fire();
        Engine.Run(0.1f);
        Assert.Equal("00.00%", scene.strenght.screenItem.PercentText.text);
        Assert.Equal(0, scene.strenght.screenItem.FillArea.fillAmount);
        // Equipping the pistol after the break must not win: after a second the held weapon is
        // fists.
        GameController.Instance.Equip(ItemType.Pistol);
        Engine.Run(1);

        Assert.Equal(ItemType.Fists, scene.weapons.currentWeaponType);
        Assert.Equal(0, scene.backpack.items[ItemType.Axe]);
        Assert.Equal(1, scene.backpack.items[ItemType.Pistol]);
        Assert.Contains("Axe is broken", scene.journal.text.text);
        // The broken axe has been taken from the backpack and has its durability reset to 20,
        // while fists lose no durability to Breaking.
        Assert.Equal(20, scene.weapons.weapons[1].Durability);
        WeaponsStrenght.Instance.Breaking(5);
        Assert.Equal(20, scene.weapons.GetCurrentWeapon().Durability);
    }

    [Fact]
    public void EquipSwitchesTheWeaponAndItsAmmoText()
    {
        GameScene scene = Play.Start();
        // The indexes follow the weapon order set in GameScene: 0 fists, 2 pistol.
        Weapon fists = scene.weapons.weapons[0];
        Weapon pistol = scene.weapons.weapons[2];

        GameController.Instance.Equip(ItemType.Pistol);
        Engine.Frame();
        Assert.True(pistol.isActive);
        Assert.True(pistol.weaponObject.activeSelf);
        Assert.False(fists.isActive);
        Assert.False(fists.weaponObject.activeSelf);
        // The pistol's 2 rounds out of 4 give "2 / 4", and the clothes' 0.1 + 0.15 give "25%".
        Assert.Equal("2 / 4", scene.playerData.WeaponStats.text);
        Assert.Equal("25%", scene.playerData.ArmorStats.text);

        // Fish is an item but not one of the weapons, so equipping it leaves the pistol in hand.
        GameController.Instance.Equip(ItemType.Fish);
        Assert.Equal(ItemType.Pistol, scene.weapons.currentWeaponType);
    }
}
