using UnityEngine;

/// <summary>
/// Score text; the 2x pickup doubles its multiplyFactor while it lasts.
/// </summary>
public class ScoreTextController : MonoBehaviour
{
    public int multiplyFactor = 1;
}
