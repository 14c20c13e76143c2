/*
 * Drives the TestAds screen against cloud books read from the local data folder. Panel reads the
 * private loading panel through reflection, as GameScene.SetField writes it. The stub cloud
 * answers on a later frame. So the first frame shows only the loading line, and a second frame is
 * needed before the character list appears and the panel hides.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TestAdsTests
{
    static GameObject Panel(TestAds screen)
    {
        return (GameObject)typeof(TestAds).GetField("loadingPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
    }

    [Fact]
    public void ListsTheCharactersThenHidesThePanel()
    {
        Engine.Clear();
        // Scene 1 is made active first, so Restart's return to index 0 can be seen.
        SceneManager.LoadScene(1);
        // This test needs a balance.json book in the data folder, with the two characters listed
        // below.
        TestAds screen = GameScene.BuildTestAds("balance");
        Text text = screen.GetComponent<Text>();

        Engine.Frame();
        Assert.True(Panel(screen).activeSelf);
        Assert.Equal("Загрузка данных..\n", text.text);
        Engine.Frame();

        Assert.StartsWith("Загрузка данных..\nОблако доступно\n", text.text);
        Assert.Contains("0 - Hunter (34) <color=red>120</color>\n1 - Fisher (52) <color=red>90.5</color>\n", text.text);
        Assert.EndsWith("Не загружены данные по Crosspromo и Youtube\n", text.text);
        Assert.False(Panel(screen).activeSelf);

        screen.Restart();
        Assert.True(Panel(screen).activeSelf);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Reward is expected to replace the whole text with one line.
        screen.Reward();
        Assert.Equal("Reward\n", text.text);
    }

    [Fact]
    public void AMissingBookSaysSo()
    {
        Engine.Clear();
        // No book of this name exists, so the fetch reports failure, and the panel must still be
        // hidden afterwards.
        TestAds screen = GameScene.BuildTestAds("missing");

        Engine.Run(0.04f);

        Assert.Contains("<color=red>Облако недоступно</color>\nДанных в файле нет\n", screen.GetComponent<Text>().text);
        Assert.False(Panel(screen).activeSelf);
    }
}
