// Stands in for the GBNHZ ads SDK: there is no ad network here, so nothing ever loads and no ad is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GBNHZinit
{
    private static readonly List<Action<bool>> listeners = new List<Action<bool>>();

    public static void AddOnLoadListener(Action<bool> listener)
    {
        listeners.Add(listener);
        Engine.Later(() =>
        {
            if (listeners.Contains(listener))
            {
                listener(false);
            }
        });
    }

    public static void RemoveOnLoadListener(Action<bool> listener)
    {
        listeners.Remove(listener);
    }

    public static void ShowInterstitial()
    {
        Debug.Log("GBNHZinit: no ad network here, no interstitial shown");
    }
}
