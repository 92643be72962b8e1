using UnityEngine;

/// <summary>
/// Sits on the pause panel, whose Canvas the player reads to refuse a dash while paused.
/// </summary>
public class PausePanelController : MonoBehaviour
{
}
