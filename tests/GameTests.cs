using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    GameScene game;
    PlayerControllerScript player => game.player;

    public GameTests()
    {
        game = new GameScene();
    }

    // Taps at once and runs past the 3.7 s of take-off.
    void StartGame()
    {
        Engine.Frame(0.02f, KeyCode.Mouse0);
        Host.Run(3.8f);
    }

    // A copy of one of the spawner's pickups, put where it touches the player.
    GameObject Touch(int powerUp)
    {
        GameObject pickup = Object.Instantiate(game.spawner.powerUps[powerUp]);
        pickup.transform.position = player.transform.position;
        Engine.Frame(0.02f);
        return pickup;
    }

    int PickupSounds() => Assert.Single(player.gameObject.GetComponents<AudioSource>()).oneShots.Count(clip => clip == player.powerPickupSound);

    int Feathers() => Engine.scene.Count(go => go.name == "Feather(Clone)");

    [Fact]
    public void TapStartsTheGameAndTheTapTextShowsUntilThen()
    {
        Host.Run(4);
        Assert.Equal("TakeOff", player._animator.state);
        Assert.True(game.gameStart.tapText.enabled);
        player.PlayerJump();
        player.StartDash();
        Assert.Equal("TakeOff", player._animator.state);
        Assert.False(player.isDashing);

        Engine.Frame(0.02f, KeyCode.Mouse0);
        Assert.False(game.gameStart.tapText.enabled);
        player.PlayerJump();
        Assert.Equal("Flapping", player._animator.state);
        Assert.True(player.rb.velocity.y > 0);
    }

    [Fact]
    public void NothingThePlayerDoesActsInTheFirstSeconds()
    {
        Engine.Frame(0.02f, KeyCode.Mouse0);
        Host.Run(3.5f, KeyCode.UpArrow, KeyCode.RightControl);
        player.PlayerJump();
        player.StartDash();
        Assert.Equal("TakeOff", player._animator.state);
        Assert.False(player.isDashing);
        Assert.Equal(0, player.rb.velocity.y);
    }

    [Fact]
    public void AfterTakeOffGravityPullsUpArrowFlapsAndFeathersTrailEveryTwoSeconds()
    {
        Engine.Frame(0.02f, KeyCode.Mouse0);
        Host.Run(3.6f);
        Assert.Equal(0, player.rb.velocity.y);
        Host.Run(0.2f);
        Assert.True(player.rb.velocity.y < 0);
        Engine.Frame(0.02f, KeyCode.UpArrow);
        Assert.Equal("Flapping", player._animator.state);
        Assert.True(player.rb.velocity.y > 0);

        Assert.Equal(0, Feathers());
        Host.Run(2);
        Assert.Equal(1, Feathers());
        Host.Run(2);
        Assert.Equal(2, Feathers());
    }

    [Fact]
    public void PlayerIsHeldWithinSevenEitherSide()
    {
        Engine.Frame(0.02f);
        player.transform.position = new Vector3(0, 0, 9);
        player.rb.velocity = new Vector3(0, 0, 3);
        Engine.Frame(0.02f);
        Assert.Equal(7, player.transform.position.z);
        Assert.Equal(0, player.rb.velocity.z);

        player.transform.position = new Vector3(0, 0, -9);
        Engine.Frame(0.02f);
        Assert.Equal(-7, player.transform.position.z);
    }

    [Fact]
    public void ArrowsSteerOnWindowsAndTiltSteersOnAndroid()
    {
        StartGame();
        Input.held.Add(KeyCode.LeftArrow);
        Host.Run(0.2f);
        Assert.True(player.rb.velocity.z < 0);
        Input.held.Clear();
        Input.held.Add(KeyCode.RightArrow);
        Host.Run(0.5f);
        Assert.True(player.rb.velocity.z > 0);

        Application.platform = RuntimePlatform.Android;
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        float z = player.rb.velocity.z;
        Host.Run(0.2f, KeyCode.UpArrow);
        Assert.True(player.rb.velocity.z < z);
        Assert.Equal("TakeOff", player._animator.state);
    }

    [Fact]
    public void DashDoublesTheSpeedUntilItEndsAndTheSpeedIsBack()
    {
        StartGame();
        Engine.Frame(0.02f, KeyCode.RightControl);
        Assert.True(player.isDashing);
        Assert.Equal(1, game.gsc.mainSpeed);
        Assert.Equal("DashAnimation", player._animator.state);
        Assert.Same(player.dashSound, player.GetComponent<AudioSource>().oneShots.Single());

        Host.Run(0.5f, KeyCode.RightControl);
        Assert.Equal(1, game.gsc.mainSpeed);
        GameObject particles = player.dashParticleObject;
        Assert.Equal(player.transform.position.x - 1, particles.transform.position.x);
        Assert.Equal(player.transform.position.y + 1, particles.transform.position.y);

        Host.Run(0.6f);
        Assert.False(player.isDashing);
        Assert.Equal(0.5f, game.gsc.mainSpeed);
        Assert.Equal("Idle", player._animator.state);
        Assert.True(particles == null);
        Engine.Frame(0.02f, KeyCode.RightControl);
        Assert.Equal(2, Assert.Single(player.gameObject.GetComponents<AudioSource>()).oneShots.Count);
    }

    [Fact]
    public void DashPastTheCapMultipliesByOnePointTwoAndNoneWhilePaused()
    {
        StartGame();
        game.pausePanel.enabled = true;
        player.StartDash();
        Assert.False(player.isDashing);

        game.pausePanel.enabled = false;
        game.gsc.mainSpeed = 3;
        player.StartDash();
        Assert.Equal(3.6f, game.gsc.mainSpeed, 4);
    }

    [Fact]
    public void HitShakesTheCameraAndHoldsTheHeightForAboutAFifthOfASecond()
    {
        StartGame();
        Vector3 camera = game.mainCamera.transform.position;
        player.isHit = true;
        Host.Run(0.1f);
        Assert.True(player.isHit);
        Assert.NotEqual(camera, game.mainCamera.transform.position);
        Assert.Equal(0, player.rb.velocity.y);
        Host.Run(0.15f);
        Assert.False(player.isHit);
    }

    [Fact]
    public void SpawnerWaitsOnTheRingIntervalThenSpawnsPowerUpsInTheBoxAndOneEgg()
    {
        List<(int time, GameObject spawned)> spawns = new List<(int, GameObject)>();
        for (int time = 1; time <= 201; time++)
        {
            Engine.Frame(1);
            spawns.AddRange(Engine.scene.Where(go => go.transform.parent == game.spawner.transform && !spawns.Any(s => s.spawned == go)).Select(go => (time, go)).ToList());
        }

        int egg = Assert.Single(spawns, s => s.spawned.name == "Egg(Clone)").time - 1;
        Assert.InRange(egg, 50, 199);
        Assert.InRange(egg % 4, 2, 3);
        List<int> times = spawns.Where(s => s.spawned.name != "Egg(Clone)").Select(s => s.time).ToList();
        Assert.InRange(times[0] - 1, 22, 56);
        Assert.InRange((times[0] - 1) % 4, 2, 3);
        for (int i = 1; i < times.Count; i++)
        {
            Assert.InRange(times[i] - times[i - 1], 24, 56);
            Assert.Equal(0, (times[i] - times[i - 1]) % 4);
        }
        Assert.True(times.Count >= 3);
        foreach ((int time, GameObject spawned) in spawns)
        {
            Assert.Contains(spawned.name, new[] { "1Up(Clone)", "2x(Clone)", "Boost(Clone)", "Magnet(Clone)", "Egg(Clone)" });
            Assert.Equal(-82, spawned.transform.position.x);
            Assert.InRange(spawned.transform.position.y, -0.5f, 6);
            Assert.InRange(spawned.transform.position.z, -7, 7);
        }
    }

    [Fact]
    public void PickupsMoveByTheMainSpeedOnceTappedAndGoPastTheCamera()
    {
        GameObject pickup = Object.Instantiate(game.spawner.powerUps[0], new Vector3(-10, 50, 0), Quaternion.Euler(0, 0, 0));
        Host.Run(0.1f);
        Assert.Equal(-10, pickup.transform.position.x);
        Engine.Frame(0.02f, KeyCode.Mouse0);
        float x = pickup.transform.position.x;
        Engine.Frame(0.02f);
        Assert.Equal(x + 0.6f, pickup.transform.position.x, 4);
        Engine.Frame(0.04f);
        Assert.Equal(x + 1.8f, pickup.transform.position.x, 4);
        Host.Run(0.7f);
        Assert.True(pickup == null);
    }

    [Fact]
    public void OneUpIsCollectedAndSoundsOnThePlayerOnceItIsGone()
    {
        GameObject pickup = Touch(0);
        Assert.True(player.collectedPowerUp_1Up);
        Assert.True(pickup == null);
        Assert.Equal(1, PickupSounds());
    }

    [Fact]
    public void TwoXDoublesTheFactorWithOneSoundUntilItsTimeIsUp()
    {
        Touch(1);
        Assert.True(player.collectedPowerUp_2x);
        Assert.Equal(2, game.score.multiplyFactor);
        Assert.True(game.gsc.twiceScoreTimer < 0.05f);
        Host.Run(9.8f);
        Assert.Equal(2, game.score.multiplyFactor);
        Assert.Equal(1, PickupSounds());

        Host.Run(0.3f);
        Assert.False(player.collectedPowerUp_2x);
        Assert.Equal(1, game.score.multiplyFactor);
        Touch(1);
        Assert.Equal(2, PickupSounds());
    }

    [Fact]
    public void BoostSpeedsUpWithoutGravityFlapOrDashUntilItsTimeIsUp()
    {
        StartGame();
        Touch(2);
        Assert.True(player.collectedPowerUp_Speed);
        Assert.Equal(2, game.gsc.mainSpeed);
        Assert.True(game.gsc.boostTimer < 0.05f);
        Host.Run(1, KeyCode.UpArrow);
        player.StartDash();
        Assert.Equal(0, player.rb.velocity.y);
        Assert.Equal("TakeOff", player._animator.state);
        Assert.False(player.isDashing);

        Host.Run(4.1f);
        Assert.False(player.collectedPowerUp_Speed);
        Assert.Equal(0.5f, game.gsc.mainSpeed);
        Host.Run(0.1f);
        Assert.True(player.rb.velocity.y < 0);
    }

    [Fact]
    public void MagnetHoldsItsFlagWithOneSoundUntilItsTimeIsUp()
    {
        Touch(3);
        Assert.True(player.collectedPowerUp_Magnet);
        Assert.True(game.gsc.magnetTimer < 0.05f);
        Host.Run(9.8f);
        Assert.True(player.collectedPowerUp_Magnet);
        Assert.Equal(1, PickupSounds());

        Host.Run(0.3f);
        Assert.False(player.collectedPowerUp_Magnet);
        Assert.False(player.isPowerupSoundPlayed);
    }
}
