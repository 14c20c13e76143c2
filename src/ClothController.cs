/*
 * Sums the resistance of every worn cloth piece into one total, which is 0 when the array is
 * empty. Hit fires the animator's Hit trigger only when an animator is set.
 */
using UnityEngine;

public class ClothController : MonoBehaviour
{
    public float[] clothResistances = new float[0];
    public Animator animator;

    public float GetFullResistance()
    {
        float resistance = 0;
        foreach (float cloth in clothResistances)
        {
            resistance += cloth;
        }
        return resistance;
    }

    public void Hit()
    {
        if (animator != null)
        {
            animator.SetTrigger("Hit");
        }
    }
}
