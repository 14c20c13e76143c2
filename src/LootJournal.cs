/*
 * Appends lines to the journal text, each ending in a newline, so the text only grows. The
 * overload with a sprite also puts that sprite on the icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootJournal : MonoBehaviour
{
    private static LootJournal _instance;
    public Text text;
    public Image icon;

    public static LootJournal Instance
    {
        get { return _instance == null ? (_instance = FindObjectOfType<LootJournal>()) : _instance; }
    }

    public void AddText(string line)
    {
        text.text += line + "\n";
    }

    public void AddText(string line, Sprite sprite)
    {
        AddText(line);
        icon.sprite = sprite;
    }
}
