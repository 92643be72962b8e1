/*
 * Speed pickup. On touching the player it sets the speed flag, which suspends the player's
 * gravity, jumps and dashes. It then passes boostSpeed (2) to gsc.SetMainSpeed and restarts
 * gsc.boostTimer.
 */
using UnityEngine;

public class PowerUpBoostController : PowerUpController
{
    public PowerUpBoostController boostInstance;
    private float boostSpeed = 2.0f;

    private void Update()
    {
        boostInstance.Move();
        boostInstance.DestroyObject();
    }

    private void OnTriggerEnter(Collider target)
    {
        if (target.tag == "Player")
        {
            playerInstance.collectedPowerUp_Speed = true;
            StartBoost();
            Destroy(gameObject);
        }
    }

    private void StartBoost()
    {
        gsc.SetMainSpeed(boostSpeed);
        gsc.boostTimer = 0;
    }
}
