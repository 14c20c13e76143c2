/*
 * Builds, in code, the world the tests play in: a root "Game" object carrying the global
 * components, a player with stats, clothes, five weapons and UI bars, plus a deer, an oak, a lake,
 * an autosaver with one build, and a boat. Build wires each inspector reference by hand and
 * returns a GameScene whose public fields give tests direct access to the main components. Add and
 * Child create named objects at a local position under an optional parent. SetField writes private
 * serialized fields through reflection, which BuildTestAds needs.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds the game scene in code, as the scene file does in Unity: objects, components and their inspector fields.
public class GameScene
{
    public PlayerController player;
    public PlayerData playerData;
    public WeaponController weapons;
    public InventoryBackpack backpack;
    public LootJournal journal;
    public BotController deer;
    public TreeController tree;
    public Saver saver;
    public ButtonBoat boatButton;
    public SceneSwaper sceneSwaper;
    public WeaponsStrenght strenght;

    /// <summary>
    /// Creates a named object at the given local position, under parent or at the root when parent
    /// is null, and returns the newly added T component.
    /// </summary>
    public static T Add<T>(string name, Vector3 position, Transform parent = null) where T : Component, new()
    {
        return Child(name, parent, position).AddComponent<T>();
    }

    // Sets a private [SerializeField] field, as the inspector does.
    static void SetField(object target, string field, object value)
    {
        // Only instance fields declared on the object's own type are found. A misspelt name makes
        // GetField return null, and SetValue then throws a NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static GameScene Build()
    {
        GameScene scene = new GameScene();
        GameObject game = new GameObject("Game");
        ItemsSetup items = game.AddComponent<ItemsSetup>();
        // The second argument is the ammunition type: Bullets for the pistol, Arrows for the bow.
        // Every other item keeps the default, Fists.
        items.items = new[] { Item(ItemType.Fists), Item(ItemType.Axe), Item(ItemType.Pistol, ItemType.Bullets), Item(ItemType.Bow, ItemType.Arrows), Item(ItemType.FishingPole), Item(ItemType.Fish) };
        scene.backpack = game.AddComponent<InventoryBackpack>();
        scene.backpack.AddItem(ItemType.Axe, 1);
        scene.backpack.AddItem(ItemType.Pistol, 1);
        // The weapon tests expect these two bullets to drop to one after a reload, and the
        // autosave test expects 2 to be stored under "Bullets".
        scene.backpack.AddItem(ItemType.Bullets, 2);
        scene.backpack.AddItem(ItemType.Bow, 1);
        scene.backpack.AddItem(ItemType.Arrows, 1);
        scene.backpack.AddItem(ItemType.FishingPole, 1);
        scene.journal = game.AddComponent<LootJournal>();
        scene.journal.text = game.AddComponent<Text>();
        scene.journal.icon = game.AddComponent<Image>();
        game.AddComponent<DayNightSurvival>();
        game.AddComponent<AdsCounter>();
        scene.sceneSwaper = game.AddComponent<SceneSwaper>();

        scene.player = Add<PlayerController>("Player", new Vector3(0, 1, 0));
        GameObject player = scene.player.gameObject;
        player.tag = "Player";
        player.AddComponent<SphereCollider>();
        player.AddComponent<Rigidbody>();
        // The source starts disabled so that leaving the boat can be seen to switch it back on.
        player.AddComponent<AudioSource>().enabled = false;
        scene.player.fps = player.AddComponent<FirstPersonController>();
        ClothController clothes = player.AddComponent<ClothController>();
        // These add up to 0.25, which matches the "25%" armour text and the quarter cut to damage
        // that the player tests expect.
        clothes.clothResistances = new[] { 0.1f, 0.15f };
        scene.weapons = player.AddComponent<WeaponController>();
        scene.weapons.cameraAnimator = Add<Animator>("Camera", new Vector3(0, 0.6f, 0), player.transform);
        // The trigger sits 1.2 units ahead of the player and stays off until a swing; with the
        // player at z 4.8 it lands on the deer at z 6.
        scene.weapons.meleeTrigger = Add<SphereCollider>("MeleeTrigger", new Vector3(0, 0, 1.2f), player.transform);
        scene.weapons.meleeTrigger.isTrigger = true;
        scene.weapons.meleeTrigger.enabled = false;
        scene.weapons.meleeTrigger.gameObject.AddComponent<WeaponTrigger>();
        scene.weapons.fireFlare = new GameObject("FireFlare");

        PlayerData data = scene.playerData = player.AddComponent<PlayerData>();
        scene.player.playerData = data;
        // The chained assignment gives all seven maxima the value 100.
        data.healthMax = data.energyMax = data.maxEnergyMax = data.fulnessMax = data.oxygenMax = data.waterMax = data.warmmax = 100;
        data.barHealth = Bar("Health");
        data.barEnergy = Bar("Energy");
        data.barMaxEnergy = Bar("MaxEnergy");
        data.barFulness = Bar("Fulness");
        data.barOxygen = Bar("Oxygen");
        data.barWater = Bar("Water");
        data.barWarm = Bar("Warm");
        data.WeaponStats = game.AddComponent<Text>();
        data.ArmorStats = game.AddComponent<Text>();
        data.redEffectAnimator = game.AddComponent<Animator>();
        data.underwaterCamera = scene.weapons.cameraAnimator.gameObject.AddComponent<UnderwaterCamera>();
        data.wc = scene.weapons;
        data.cc = clothes;

        Weapon fists = AddWeapon(scene.weapons, ItemType.Fists, WeaponType.Melee, 10);
        // Fists start out as the held weapon. AddWeapon hides every model, this one included, and
        // later equipping shows the chosen one.
        fists.SetActive(true);
        fists.weight = 5;
        Weapon axe = AddWeapon(scene.weapons, ItemType.Axe, WeaponType.Melee, 25);
        axe.ResourcesCoafW = 1;
        axe.ResourcesCoafS = 0.2f;
        Weapon pistol = AddWeapon(scene.weapons, ItemType.Pistol, WeaponType.Gun, 50);
        // With 2 rounds in a 2-round magazine and 4 bullets in all, the ammo text reads "2 / 4".
        pistol.bulletsInMag = pistol.bulletsMagSize = 2;
        pistol.bulletsMag = 2;
        pistol.numberofbullets = 4;
        pistol.rechargeDelay = 1;
        Weapon bow = AddWeapon(scene.weapons, ItemType.Bow, WeaponType.Bow, 0);
        bow.bulletsInMag = bow.bulletsMagSize = 1;
        bow.arrowPlace = Child("ArrowPlace", bow.transform).transform;
        GameObject arrowPrefab = new GameObject("ArrowPrefab");
        arrowPrefab.AddComponent<Arrow>();
        // Bows look the arrow up through Resources.Load, which in this setup reads this
        // dictionary, so the path key must match exactly.
        Resources.assets["Prefabs/ArrowPrefab"] = arrowPrefab;
        Weapon rod = AddWeapon(scene.weapons, ItemType.FishingPole, WeaponType.FishingRod, 0);
        // The rod tip sits 0.3 right, 0.5 up and 1 ahead of the rod. Its trigger stays off until a
        // cast.
        rod.fishing = Add<Fishing>("RodTip", new Vector3(0.3f, 0.5f, 1), rod.transform);
        rod.fishing.tipCollider = rod.fishing.gameObject.AddComponent<SphereCollider>();
        rod.fishing.tipCollider.isTrigger = true;
        rod.fishing.tipCollider.enabled = false;
        rod.fishTime = 0.2f;
        // Tests index this array directly, so the order matters: 0 is fists, 1 axe, 2 pistol, 3
        // bow, 4 rod.
        scene.weapons.weapons = new[] { fists, axe, pistol, bow, rod };

        scene.strenght = player.AddComponent<WeaponsStrenght>();
        scene.strenght.screenItem = game.AddComponent<ScreenItem>();
        scene.strenght.screenItem.PercentText = game.AddComponent<Text>();
        scene.strenght.screenItem.FillArea = game.AddComponent<Image>();

        GameController controller = game.AddComponent<GameController>();
        controller.pltr = player.transform;
        controller.weaponController = scene.weapons;
        controller.playerController = scene.player;

        scene.deer = Add<BotController>("Deer", new Vector3(0, 1, 6));
        scene.deer.gameObject.tag = "Animal";
        scene.deer.gameObject.AddComponent<SphereCollider>();
        scene.tree = Add<TreeController>("Oak", new Vector3(8, 1, 0));
        scene.tree.ArmorClassW = 1;
        // The Tree tag sits on a child collider at the oak's own position, (8, 1, 0).
        Add<SphereCollider>("Trunk", Vector3.zero, scene.tree.transform).gameObject.tag = "Tree";
        // The sphere's centre lies 10 below the ground and its radius is 10, so the water reaches
        // up to y 0. A player at (0, −2, 0) is about 8.5 from the centre, inside it.
        SphereCollider lake = Add<SphereCollider>("Lake", new Vector3(0, -10, 3));
        lake.radius = 10;
        // In the stub's list of built-in layers, "Water" is layer 4.
        lake.gameObject.layer = LayerMask.NameToLayer("Water");

        scene.saver = game.AddComponent<Saver>();
        scene.saver.isSaving = true;
        // A save every 10 seconds: the autosave test checks that nothing is stored at 9.8 s and
        // that everything is stored by 10.1 s.
        scene.saver.timeToSave = 10;
        scene.saver.fillArea = Add<Image>("SaveIndicator", Vector3.zero);
        scene.saver.indicator = scene.saver.fillArea.gameObject;
        // The campfire sits at (2, 0, 2) under a Builds object at the origin. It is saved as
        // "Campfire (2.00, 0.00, 2.00)".
        Child("Campfire", Add<BuildSaver>("Builds", Vector3.zero).transform, new Vector3(2, 0, 2));

        scene.boatButton = game.AddComponent<ButtonBoat>();
        scene.boatButton.boat = new GameObject("Boat");
        // The boat starts occupied, so SkipBoat has a flag to clear.
        scene.boatButton.boat.AddComponent<VehicleBoat>().inBoat = true;
        return scene;
    }

    /// <summary>
    /// Builds a bare TestAds screen with a loading panel and a text, and points it at the cloud
    /// book named bookId.
    /// </summary>
    public static TestAds BuildTestAds(string bookId)
    {
        TestAds screen = new GameObject("TestAds").AddComponent<TestAds>();
        SetField(screen, "loadingPanel", new GameObject("LoadingPanel"));
        SetField(screen, "charText", screen.gameObject.AddComponent<Text>());
        SetField(screen, "bookId", bookId);
        return screen;
    }

    static GameObject Child(string name, Transform parent, Vector3 localPosition = default(Vector3))
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        // The local position is set after parenting, so it is measured from the parent, or from
        // the world origin when there is none.
        child.transform.localPosition = localPosition;
        return child;
    }

    static Item Item(ItemType type, ItemType bullets = ItemType.Fists)
    {
        return new Item { itemType = type, bullettype = bullets, inventoryItemSprite = new Sprite() };
    }

    static StatBar Bar(string name)
    {
        StatBar bar = Add<StatBar>(name, Vector3.zero);
        // Each bar carries an Image whose fillAmount tests read through GetComponent.
        bar.gameObject.AddComponent<Image>();
        return bar;
    }

    static Weapon AddWeapon(WeaponController controller, ItemType type, WeaponType weaponType, int damage)
    {
        // Each weapon is named after its item type and parented to the controller's object. Its
        // model child, such as "AxeModel", starts hidden.
        Weapon weapon = Add<Weapon>(type.ToString(), Vector3.zero, controller.transform);
        weapon.weaponObject = Child(type + "Model", weapon.transform);
        weapon.weaponObject.SetActive(false);
        weapon.itemType = type;
        weapon.weaponType = weaponType;
        weapon.baseDamage = damage;
        weapon.DamageCoaf = 1;
        // All weapons share these defaults: 20 durability and 0.3 s between shots and swings, with
        // damage multiplied by 1.
        weapon.Durability = weapon.DurabilityMax = 20;
        weapon.shootDelay = 0.3f;
        weapon.swingTime = 0.3f;
        return weapon;
    }
}
