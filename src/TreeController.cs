/*
 * Holds an object's health. ChangeHealth adds the amount, which is negative for damage, and
 * deactivates the object at 0 or below.
 */
using UnityEngine;

public class TreeController : MonoBehaviour
{
    public bool isWater;
    public float ArmorClassW;
    public float ArmorClassS;
    public float health = 100;

    public void ChangeHealth(float amount)
    {
        health += amount;
        if (health <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
