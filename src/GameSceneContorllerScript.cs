using UnityEngine;

/// <summary>
/// Game scene state: the world speed, and the timers that end the boost, 2x, magnet and dash.
/// </summary>
public class GameSceneContorllerScript : MonoBehaviour
{
    public float mainSpeed = 0.5f, currentMainSpeed;
    public float twiceScoreTimer, boostTimer, magnetTimer;

    private PlayerControllerScript player;
    private ScoreTextController scoreController;

    private float dashTimer;
    private float maxBoostTime = 5, maxTwiceScoreTime = 10, maxMagnetTime = 10, maxDashTime = 1;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerControllerScript>();
        scoreController = FindObjectOfType<ScoreTextController>();

        // The speed outside boost and dash, which both return to it.
        currentMainSpeed = mainSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        if(player.collectedPowerUp_Speed && TimeUp(ref boostTimer, maxBoostTime))
        {
            player.collectedPowerUp_Speed = false;
            mainSpeed = currentMainSpeed;
        }

        // Ending 2x or magnet lets the player's pickup sound play again.
        if(player.collectedPowerUp_2x && TimeUp(ref twiceScoreTimer, maxTwiceScoreTime))
        {
            player.collectedPowerUp_2x = false;
            scoreController.multiplyFactor = 1;
            player.isPowerupSoundPlayed = false;
        }

        if(player.collectedPowerUp_Magnet && TimeUp(ref magnetTimer, maxMagnetTime))
        {
            player.collectedPowerUp_Magnet = false;
            player.isPowerupSoundPlayed = false;
        }

        if(player.isDashing && TimeUp(ref dashTimer, maxDashTime))
        {
            dashTimer = 0;
            player.StopDash();
        }
    }

    public void SetMainSpeed(float speed)
    {
        mainSpeed = speed;
    }

    // Counts the timer on by this frame's time and tells whether it has reached maxTime.
    private bool TimeUp(ref float timer, float maxTime)
    {
        timer += Time.deltaTime;
        return timer >= maxTime;
    }
}
