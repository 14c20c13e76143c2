/*
 * A scene singleton holding the length of a day. GetDayTime returns that stored length, 1200 by
 * default, rather than a time that changes.
 */
using UnityEngine;

public class DayNightSurvival : MonoBehaviour
{
    private static DayNightSurvival _instance;
    public float dayLength = 1200;

    public static DayNightSurvival Instance
    {
        get { return _instance == null ? (_instance = FindObjectOfType<DayNightSurvival>()) : _instance; }
    }

    public float GetDayTime()
    {
        return dayLength;
    }
}
