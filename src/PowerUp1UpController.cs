using UnityEngine;

/// <summary>
/// Extra-life pickup; it only sets a flag on the player for other code to act on.
/// </summary>
public class PowerUp1UpController : PowerUpController
{
    public PowerUp1UpController oneUp;

    private void Update()
    {
        // Moves and culls through the oneUp reference rather than this, so that field must point
        // at this object.
        oneUp.Move();
        oneUp.DestroyObject();
    }

    private void OnTriggerEnter(Collider target)
    {
        if (target.tag == "Player")
        {
            // Sounds on the player, since this object is destroyed right away.
            playerInstance.PlayPowerPickupSound();
            playerInstance.collectedPowerUp_1Up = true;
            Destroy(gameObject);
        }
    }
}
