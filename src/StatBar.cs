/*
 * Shows value divided by max as the fill of the first Image on this object or its children. Call
 * SetMax first, because a max of 0 gives Infinity or NaN.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour
{
    private int max;

    public void SetMax(int value)
    {
        max = value;
    }

    public void SetCurrent(int value)
    {
        GetComponentInChildren<Image>().fillAmount = (float)value / max;
    }
}
