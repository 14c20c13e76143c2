/*
 * Writes the built objects to PlayerPrefs: the child count under Builds, then each child's name
 * and world position under Build0, Build1 and so on, and then flushes them with Save.
 */
using UnityEngine;

public class BuildSaver : MonoBehaviour
{
    private static BuildSaver _instance;

    public static BuildSaver Instance
    {
        get { return _instance == null ? (_instance = FindObjectOfType<BuildSaver>()) : _instance; }
    }

    // Each build is a child of this object.
    public void SaveAllBuilds()
    {
        PlayerPrefs.SetInt("Builds", transform.childCount);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform build = transform.GetChild(i);
            // The value is the name, a space, then the position's text, so a child named Wall
            // becomes "Wall " followed by its coordinates.
            PlayerPrefs.SetString("Build" + i, build.name + " " + build.position);
        }
        PlayerPrefs.Save();
    }
}
