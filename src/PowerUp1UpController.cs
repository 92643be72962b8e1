using UnityEngine;

/// <summary>
/// Extra-life pickup; it only sets a flag on the player for other code to act on.
/// </summary>
public class PowerUp1UpController : PowerUpController
{
    public PowerUp1UpController oneUp;
    private AudioSource audioSrc;
    public AudioClip powerPickupSound;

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
            PlayPowerPickupSound();
            playerInstance.collectedPowerUp_1Up = true;
            // The AudioSource is on this object, so destroying it right away stops the sound; the
            // player's pickup sound is not triggered for 1Up.
            Destroy(gameObject);
        }
    }

    private void PlayPowerPickupSound()
    {
        audioSrc = gameObject.AddComponent<AudioSource>();
        audioSrc.clip = powerPickupSound;
        audioSrc.Play();
    }
}
