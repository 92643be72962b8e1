using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tap text until the first click or tap, which starts the game.
/// </summary>
public class GameStartController : MonoBehaviour
{
    public Text tapText;

    // Update is called once per frame
    void Update()
    {
        // While the tap text shows the player can't flap or dash and pickups don't move.
        if(tapText.enabled && Input.GetKeyDown(KeyCode.Mouse0))
        {
            tapText.enabled = false;
        }
    }
}
