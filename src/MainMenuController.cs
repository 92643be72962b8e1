using UnityEngine;

/// <summary>
/// Main menu: holds the loading screen that the start button shows.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    public GameObject loadingScreen;
}
