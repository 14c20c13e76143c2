/*
 * Checks the player's stats on the example scene, each test from a fresh Play.Start. They cover
 * drift over time, cold and drowning, armour cuts, scaling of maxima, death, and a bot's gunfire.
 * A player placed at y −2 is inside the lake sphere, so oxygen falls. The clothes give 25% armour,
 * so 20 points of damage become 15. The hurt counter and the stub ad SDK's console line show when
 * an interstitial is requested.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void StatsChangeOverTime()
    {
        GameScene scene = Play.Start();
        PlayerData data = scene.playerData;
        data.energyCurrent = 50;
        data.fulnessCurrent = 25;
        scene.player.transform.position = new Vector3(0, -2, 0);

        // One second of frames: energy is expected to rise from 50 to 52, fulness to fall from 25
        // to 24.8, water to fall to 99.8 and oxygen to fall to 97.
        Engine.Run(1);

        Assert.Equal(52, data.energyCurrent, 0.01f);
        Assert.Equal(24.8f, data.fulnessCurrent, 0.01f);
        Assert.Equal(99.8f, data.waterCurrent, 0.01f);
        Assert.Equal(97, data.oxygenCurrent, 0.01f);
        Assert.Equal(0.24f, data.barFulness.GetComponent<Image>().fillAmount, 0.001f);
        Assert.Contains(data.hungryText, scene.journal.text.text);

        // With the water bar removed, one more frame must still run and refresh the armour text
        // from a single 0.5 resistance to "50%".
        data.barWater = null;
        data.cc.clothResistances = new[] { 0.5f };
        Engine.Frame();
        Assert.Equal("50%", data.ArmorStats.text);
    }

    [Fact]
    public void ColdAndDrowningHurtUntilAWarning()
    {
        GameScene scene = Play.Start();
        PlayerData data = scene.playerData;
        data.warmcurrent = 0;
        data.oxygenCurrent = 0;
        // lastHealth is set equal to the starting health, so 20.5 is the reference the drop from
        // cold and drowning is measured from.
        data.healthCurrent = data.lastHealth = 20.5f;
        scene.player.transform.position = new Vector3(0, -2, 0);

        Engine.Run(0.5f);

        Assert.True(data.warmHypothermia);
        Assert.True(scene.player.fps.m_IsWalking);
        Assert.InRange(data.healthCurrent, 19, 20);
        Assert.Contains(data.warmText, scene.journal.text.text);
        Assert.Contains("I should die soon", scene.journal.text.text);

        // Standing near a fire must clear hypothermia and the forced walking within one frame.
        data.nearFire = true;
        Engine.Frame();
        Assert.False(data.warmHypothermia);
        Assert.False(scene.player.fps.m_IsWalking);
    }

    [Fact]
    public void ArmourReducesStatChanges()
    {
        GameScene scene = Play.Start();
        PlayerData data = scene.playerData;

        // Only health is cut by armour: −20 × (1 − 0.25) = −15 gives 85, while energy, fulness and
        // water take their full changes.
        data.ChangeStats(-20, -10, -5, 0, -3);
        Assert.Equal(85, data.healthCurrent, 0.001f);
        Assert.Equal(90, data.energyCurrent);
        Assert.Equal(95, data.fulnessCurrent, 0.01f);
        Assert.Equal(97, data.waterCurrent, 0.01f);
        // The red effect gets health as a fraction of the maximum: 85 / 100 = 0.85.
        Assert.Equal(0.85f, data.redEffectAnimator.GetFloat("Health"), 0.001f);

        data.TestChangeHealth(10);
        Assert.Equal(95, data.healthCurrent, 0.001f);
        data.TestChangeFulness(-100);
        Assert.Equal(0, data.fulnessCurrent);
        // Emptying fulness is expected to cost health, from 95 down to 20, without counting as a
        // hurt.
        Assert.Equal(20, data.healthCurrent, 0.001f);

        Assert.False(AdsCounter.Instance.counters.ContainsKey("hurt"));
        data.ChangeHealth(-1, reason: "enemy");
        // A hurt with a reason is counted, starting at 1.
        Assert.Equal(1, AdsCounter.Instance.counters["hurt"]);
        AdsCounter.Instance.showEvery = 2;
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // The stub ad SDK reports through Debug.Log, which writes to the console, so console
        // output is captured to see the interstitial request on the second hurt once showEvery is
        // 2.
        Console.SetOut(output);
        data.ChangeHealth(-1, reason: "enemy");
        Console.SetOut(console);
        Assert.Contains("no interstitial shown", output.ToString());
    }

    [Fact]
    public void MaxStatsKeepTheirPercentages()
    {
        GameScene scene = Play.Start();
        PlayerData data = scene.playerData;
        data.healthCurrent = 50;
        data.energyCurrent = 25;

        // The maxima of health and energy double to 200 while their percentages hold: 50 of 100
        // becomes 100, and 25 of 100 becomes 50. Warmth goes from 100 to 120.
        data.ChangeMaxStats(100, 100, 20, 1, 10);

        Assert.Equal(200, data.healthMax);
        Assert.Equal(100, data.healthCurrent);
        Assert.Equal(50, data.energyCurrent);
        Assert.Equal(120, data.warmmax);
        Assert.Equal(4, data.WarmResistance);
        Assert.Equal(90, data.InventoryMaxSize);
    }

    [Fact]
    public void DeathComesOnceWithItsReason()
    {
        GameScene scene = Play.Start();
        PlayerData data = scene.playerData;

        // Even after the armour cut, 500 damage is far more than 100 health.
        data.ChangeHealth(-500, reason: "wolf");
        float fulness = data.fulnessCurrent;
        Engine.Run(1);

        Assert.False(scene.player.isActive);
        Assert.Equal(GameState.Dead, data.gameState);
        // The journal must hold exactly one death line after a second of frames, and the fulness
        // value is expected to stay frozen after death.
        Assert.Equal("You died: wolf\n", scene.journal.text.text);
        Assert.Equal(fulness, data.fulnessCurrent);
    }

    [Fact]
    public void ABotShootsThePlayerWithinItsRange()
    {
        GameScene scene = Play.Start();
        // The hunter stands 25 units behind the player, beyond its 20-unit attack distance, so
        // half a second passes with no damage.
        BotController hunter = GameScene.Add<BotController>("Hunter", new Vector3(0, 1, -25));
        hunter.weapon = GameScene.Add<Weapon>("Rifle", Vector3.zero, hunter.transform);
        hunter.weapon.isBot = hunter.weapon.isActive = true;
        hunter.weapon.weaponType = WeaponType.Gun;
        hunter.weapon.baseDamage = 20;
        hunter.weapon.DamageCoaf = 1;
        hunter.weapon.shootDelay = 1;
        hunter.weapon.attackDistance = 20;
        hunter.weapon.bulletsInMag = 1;

        Engine.Run(0.5f);
        Assert.Equal(100, scene.playerData.healthCurrent);

        // At 10 units the hunter is in range. One 20-point shot, cut by 25% armour, takes health
        // to 85; the range allows up to 88. The bot's magazine count is expected to stay at 1, and
        // exactly one hurt is counted.
        hunter.transform.position = new Vector3(0, 1, -10);
        Engine.Run(0.5f);
        Assert.InRange(scene.playerData.healthCurrent, 85, 88);
        Assert.Equal(1, hunter.weapon.bulletsInMag);
        Assert.Equal(1, AdsCounter.Instance.counters["hurt"]);
    }
}
