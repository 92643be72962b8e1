/*
 * Score-doubling pickup that drifts toward the camera like the others. On touching the player it
 * sets the 2x flag, sets gsc.twiceScoreTimer to 0 and sets the score multiplier to 2.
 */
using UnityEngine;

public class PowerUp2xController : PowerUpController
{
    public PowerUp2xController powerUp2xInstance;

    private void Update()
    {
        powerUp2xInstance.Move();
        powerUp2xInstance.DestroyObject();
    }

    private void OnTriggerEnter(Collider target)
    {
        if(target.tag == "Player")
        {
            playerInstance.collectedPowerUp_2x = true;
            Start2x();
            Destroy(gameObject);
        }
    }

    private void Start2x()
    {
        playerInstance.collectedPowerUp_2x = true;
        gsc.twiceScoreTimer = 0;
        Debug.Log("2x Started");
        powerUp2xInstance.scoreController.multiplyFactor = 2;
    }
}
