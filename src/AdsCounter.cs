/*
 * Counts ad-related events per name and calls GBNHZinit.ShowInterstitial on every showEvery-th
 * event of a name. The singleton is found with FindObjectOfType on first use and cached; while
 * none exists it stays null and the search repeats.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdsCounter : MonoBehaviour
{
    private static AdsCounter _instance;
    public int showEvery = 5;
    public Dictionary<string, int> counters = new Dictionary<string, int>();

    public static AdsCounter Instance
    {
        get { return _instance == null ? (_instance = FindObjectOfType<AdsCounter>()) : _instance; }
    }

    public void ADSCounter(string name)
    {
        int count;
        counters.TryGetValue(name, out count);
        // TryGetValue leaves count at 0 for a new name, so the first call stores 1. With showEvery
        // 5, calls 5, 10, 15 and so on show the ad; showEvery must not be 0, since int modulo by 0
        // throws DivideByZeroException.
        counters[name] = ++count;
        if (count % showEvery == 0)
        {
            GBNHZinit.ShowInterstitial();
        }
    }
}
