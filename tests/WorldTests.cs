/*
 * Checks scene-wide components: the autosave timer and what it stores in PlayerPrefs, leaving a
 * vehicle, cycling scenes, swapping trees for a prefab, the weapon sway and the shop balance
 * lookup. Some tests use the full example scene, others build a single component on a cleared
 * engine and run frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests
{
    [Fact]
    public void AutosaveSavesItemsAndBuildsOnTime()
    {
        GameScene scene = Play.Start();
        // The save interval is 10 s, so at 9.8 s nothing is stored and the indicator is still
        // full.
        Engine.Run(9.8f);
        Assert.Equal("", PlayerPrefs.GetString("Build0"));
        Assert.Equal(1, scene.saver.fillArea.fillAmount);

        Engine.Run(0.3f);
        Assert.Equal(2, PlayerPrefs.GetInt("Bullets"));
        Assert.Equal(1, PlayerPrefs.GetInt("Builds"));
        // The stored values are the backpack's 2 bullets, a count of 1 build, and the campfire's
        // name with its position to two decimals.
        Assert.Equal("Campfire (2.00, 0.00, 2.00)", PlayerPrefs.GetString("Build0"));
        Engine.Run(0.6f);
        Assert.True(scene.saver.fillArea.fillAmount < 1);
    }

    [Fact]
    public void LeavingAVehicle()
    {
        GameScene scene = Play.Start();
        GameObject vehicle = scene.boatButton.boat;
        // The airplane and car flags sit on the same object as the boat, so one SkipBoat call can
        // be seen to clear all three.
        vehicle.AddComponent<VehicleAirplane>().inCar = true;
        vehicle.AddComponent<VehicleCar>().inCar = true;

        scene.boatButton.SkipBoat();

        Assert.True(scene.player.GetComponent<AudioSource>().enabled);
        Assert.False(vehicle.GetComponent<VehicleBoat>().inBoat);
        Assert.False(vehicle.GetComponent<VehicleAirplane>().inCar);
        Assert.False(vehicle.GetComponent<VehicleCar>().inCar);
    }

    [Fact]
    public void NextSceneWrapsToTheFirst()
    {
        SceneManager.sceneCountInBuildSettings = 2;
        SceneManager.LoadScene(0);
        // There are two scenes. The first pass goes from 0 to 1, and the second wraps from 1 back
        // to 0. The loop relies on the active index carrying over from one pass to the next.
        for (int expected = 1; expected >= 0; expected--)
        {
            Engine.Clear();
            SceneSwaper swaper = new GameObject("SceneSwaper").AddComponent<SceneSwaper>();
            Engine.Frame();
            swaper.NextScene();
            Assert.Equal(expected, SceneManager.GetActiveScene().buildIndex);
        }
    }

    [Fact]
    public void TreesAreReplacedByThePrefab()
    {
        Engine.Clear();
        ChangeObjectToPrefab forest = new GameObject("Forest").AddComponent<ChangeObjectToPrefab>();
        Tree birch = GameScene.Add<Tree>("Birch", new Vector3(1, 0, 2), forest.transform);
        GameScene.Add<Tree>("Birch", new Vector3(3, 0, 4), forest.transform);
        forest.prefab = new GameObject("Pine");
        Engine.Frame();
        // Both birches are collected on the first frame, before the swap is asked for.
        Assert.Equal(2, forest.objects.Length);

        forest.doIt = true;
        Engine.Frame();

        Assert.False(forest.doIt);
        // Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.True(birch == null);
        Assert.Equal(2, forest.transform.childCount);
        Assert.Equal("Pine", forest.transform.GetChild(0).name);
        // Each Pine copy takes the place of one birch, in the same order and at the same position.
        Assert.Equal(new Vector3(1, 0, 2), forest.transform.GetChild(0).position);
        Assert.Equal(new Vector3(3, 0, 4), forest.transform.GetChild(1).position);
    }

    [Fact]
    public void SimpleRotateSwaysBackAndForth()
    {
        Engine.Clear();
        SimpleRotate sway = new GameObject("WeaponHolder").AddComponent<SimpleRotate>();

        // After about π seconds the forward vector is tilted slightly down, and after about 2π
        // seconds it is level again.
        Engine.Run(3.14f);
        Assert.InRange(sway.transform.forward.y, -0.07f, -0.05f);
        Engine.Run(3.14f);
        Assert.InRange(sway.transform.forward.y, -0.005f, 0.005f);
    }

    [Fact]
    public void ShopBalanceFindsItemsByName()
    {
        ShopBalance shop = new ShopBalance(new[]
        {
            new ShopItemBalance { name = "axe", price = 10 },
            new ShopItemBalance { name = "axe", price = 99 },
            new ShopItemBalance { name = "bow", price = 20, value = 2.5f }
        });

        // Of the two "axe" entries only the first, priced 10, is kept. An unknown name gives null.
        Assert.Equal(2, shop.items.Count);
        Assert.Equal(10, shop.GetItem("axe").price);
        Assert.Null(shop.GetItem("gun"));
        Assert.Equal("<color=green>ShopItem</color> Name:<color=yellow>bow</color> Price:<color=yellow>20</color> Value:<color=yellow>2.5</color>", shop.GetItem("bow").ToString());
    }
}
