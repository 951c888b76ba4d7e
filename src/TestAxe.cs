using UnityEngine;

/// <summary>
/// Axe-range marker under a character view: CharacterView sets the reach (dist_min to dist_max)
/// and the opening angle in degrees, and IsShow says whether the range is shown (the player has
/// an axe).
/// </summary>
public class TestAxe : MonoBehaviour
{
    public float dist_max;
    public float dist_min;
    public float anglefov;
    public bool IsShow;
}
