// The start: does the host's part. It builds the game scene, runs frames with the engine stand-in, presses
// the UI's buttons and prints what the HUD and the journal show; then it opens the TestAds screen.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

SceneManager.sceneCountInBuildSettings = 2;
GameScene scene = GameScene.Build();
// Number of journal characters already printed, so each Show prints only the text added since the
// previous call.
int journalShown = 0;
// Run rounds seconds / fixedDeltaTime to a frame count, so 1 s is 50 frames of 0.02 s, enough for
// Awake, Start and the first updates before the first report.
Engine.Run(1);
Show("The game starts");

GameController.Instance.Equip(ItemType.Bow);
// WeaponController.Fire calls ReleaseBow only when the current weapon reports bowIsPulled, so this
// first press goes to weapon.Fire and the press after 1.2 s lets the bow go.
scene.weapons.Fire();
Engine.Run(1.2f);
scene.weapons.Fire();
Engine.Run(1);
Show("Bow: pulled, then shot at the deer");

GameController.Instance.Equip(ItemType.Pistol);
for (int shot = 0; shot < 3; shot++)
{
    scene.weapons.Fire();
    Engine.Run(1);
}
Show("Pistol: three shots, reloaded from the backpack after the second");
scene.weapons.GetCurrentWeapon().WeaponRechargeNow();
Engine.Frame();
Show("Reload button");

scene.player.transform.position = new Vector3(8, 1, -1.2f);
GameController.Instance.Equip(ItemType.Axe);
for (int swing = 0; swing < 4; swing++)
{
    scene.weapons.Fire();
    Engine.Run(0.5f);
}
Show("Axe: four swings at the oak");

scene.player.transform.position = new Vector3(0, 1, 0);
GameController.Instance.Equip(ItemType.FishingPole);
scene.weapons.Fire();
Engine.Run(3);
Show("Fishing rod: cast on the lake");

scene.boatButton.SkipBoat();
Console.WriteLine("Left the boat: in boat " + scene.boatButton.boat.GetComponent<VehicleBoat>().inBoat);
Engine.Run(5);
// Build0 is the key BuildSaver.SaveAllBuilds uses for its first child, and Bullets is the key
// GameController.SaveAllItems uses for the ItemType.Bullets count.
Show("Autosave after " + scene.saver.timeToSave + " s: " + PlayerPrefs.GetString("Build0") + ", bullets " + PlayerPrefs.GetInt("Bullets"));

scene.sceneSwaper.NextScene();
Console.WriteLine("Next scene: " + SceneManager.GetActiveScene().buildIndex);
// Destroyed objects compare equal to null, so after Clear every cached singleton Instance searches
// again and finds only what BuildTestAds creates.
Engine.Clear();
TestAds testAds = GameScene.BuildTestAds("balance");
Engine.Run(0.1f);
Console.WriteLine("== TestAds screen");
Console.WriteLine(testAds.GetComponent<Text>().text);

void Show(string title)
{
    PlayerData data = scene.playerData;
    Console.WriteLine("== " + title + " (" + Time.time.ToString("0.0") + " s)");
    Console.WriteLine("Health " + data.barHealth.GetComponent<Image>().fillAmount.ToString("0.00") + ", energy " + data.energyCurrent.ToString("0") + ", ammo " + data.WeaponStats.text + ", armour " + data.ArmorStats.text + ", durability " + scene.strenght.screenItem.PercentText.text);
    // A deer shown as dead is one that BotController.GetHit deactivated once its health fell to 0
    // or below.
    Console.WriteLine("Deer health " + scene.deer.health.ToString("0") + (scene.deer.gameObject.activeSelf ? "" : " (dead)") + ", oak health " + scene.tree.health.ToString("0") + ", backpack " + string.Join(" ", scene.backpack.items));
    string journal = scene.journal.text.text;
    // LootJournal only appends, so the suffix after the old length is exactly the new lines; for
    // example, with 20 characters printed and 35 now, the last 15 are printed.
    Console.Write(journal.Substring(journalShown));
    journalShown = journal.Length;
}
