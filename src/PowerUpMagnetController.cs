/*
 * Magnet pickup that drifts like the others. On touching the player it sets the magnet flag, sets
 * gsc.magnetTimer to 0 and destroys itself.
 */
using UnityEngine;

public class PowerUpMagnetController : PowerUpController
{
    public PowerUpMagnetController magnetInstance;

    // Update is called once per frame
    void Update()
    {
        magnetInstance.Move();
        magnetInstance.DestroyObject();
    }

    private void OnTriggerEnter(Collider target)
    {
        if (target.tag == "Player")
        {
            playerInstance.collectedPowerUp_Magnet = true;
            gsc.magnetTimer = 0;
            Destroy(gameObject);
        }
    }
}
