/*
 * Tests the main menu scene built by MenuScene, covering the option canvases, the sound and
 * vibration switches and their stored prefs, the story frames, the start button's scene load, the
 * top banner and the idle chicken's timing. Engine.Frame runs single frames and Host.Run runs
 * spans of seconds. Each test gets a new menu after the base constructor resets the engine and
 * clears prefs and banners. Most tests first run one 0.02-second frame so the scene's start-up
 * code runs before any button is pressed.
 */
using System.IO;
using StartApp;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Built in the constructor, after the base reset, so each test has its own scene.
    /// </summary>
    MenuScene menu;

    public MenuTests()
    {
        menu = new MenuScene();
    }

    [Fact]
    public void OptionsButtonsSwapTheCanvases()
    {
        Engine.Frame(0.02f);
        menu.options.ShowOptions();
        Assert.False(menu.options.menuCanvas.enabled);
        Assert.True(menu.options.optionsCanvas.enabled);
        menu.options.GotoMenu();
        Assert.True(menu.options.menuCanvas.enabled);
        Assert.False(menu.options.optionsCanvas.enabled);
    }

    [Fact]
    public void SoundSwitchFlipsTheStoredValueAndPauseAndTheIconFollowsPause()
    {
        Engine.Frame(0.02f);
        menu.options.ToggleSound();
        // Prefs start empty, so reading 0 after one toggle shows sound counts as on by default.
        Assert.Equal(0, PlayerPrefs.GetInt("SoundEnabled"));
        Assert.True(AudioListener.pause);
        // The icon is checked only after another frame, so it follows the pause flag frame by
        // frame rather than being set by the toggle.
        Engine.Frame(0.02f);
        Assert.Same(menu.options.disableSprite, menu.options.soundImage.sprite);

        menu.options.ToggleSound();
        Assert.Equal(1, PlayerPrefs.GetInt("SoundEnabled"));
        Assert.False(AudioListener.pause);
        Engine.Frame(0.02f);
        Assert.Same(menu.options.enableSprite, menu.options.soundImage.sprite);
    }

    [Fact]
    public void VibrationSwitchStartsFromTheStoredValueAndFlipsIt()
    {
        Engine.Frame(0.02f);
        // With no stored value, vibration starts off.
        Assert.Same(menu.options.disableSprite, menu.options.vibrateImage.sprite);
        menu.options.ToggleVibration();
        Assert.Equal(1, PlayerPrefs.GetInt("VibrateEnabled"));
        Assert.Same(menu.options.enableSprite, menu.options.vibrateImage.sprite);

        // Reset leaves the prefs file in place, so the second scene reads the value the first one
        // stored.
        Engine.Reset();
        MenuScene again = new MenuScene();
        Engine.Frame(0.02f);
        Assert.Same(again.options.enableSprite, again.options.vibrateImage.sprite);
        again.options.ToggleVibration();
        Assert.Equal(0, PlayerPrefs.GetInt("VibrateEnabled"));
        Assert.Same(again.options.disableSprite, again.options.vibrateImage.sprite);
    }

    [Fact]
    public void StoryClicksThroughItsFramesAndStartsAgainAtTheFirst()
    {
        Engine.Frame(0.02f);
        Assert.False(menu.story.enabled);
        menu.options.ShowStory();
        Assert.True(menu.story.enabled);
        Assert.Same(menu.options.frames[0], menu.story.sprite);
        // Each left click moves the story on one frame; two more clicks close it.
        Engine.Frame(0.02f, KeyCode.Mouse0);
        Assert.Same(menu.options.frames[1], menu.story.sprite);
        Engine.Frame(0.02f, KeyCode.Mouse0);
        Engine.Frame(0.02f, KeyCode.Mouse0);
        Assert.False(menu.story.enabled);

        menu.options.ShowStory();
        Assert.Same(menu.options.frames[0], menu.story.sprite);
    }

    [Theory]
    [InlineData("", "StoryScene")]
    [InlineData("Highscore=120", "GameScene")]
    public void StartButtonHidesTheMenuThenLoadsASceneOnceTheRoosterEnds(string prefs, string scene)
    {
        // With no stored highscore the start button leads to StoryScene; with one, it leads to
        // GameScene.
        File.WriteAllText(PlayerPrefs.path, prefs);
        Engine.Frame(0.02f);
        menu.start.OnClick();
        Assert.True(menu.start.GetComponent<AudioSource>().isPlaying);
        Assert.False(menu.start.signInButton.activeSelf);
        Assert.False(menu.start.ldrBoardButton.activeSelf);
        Assert.Empty(StartAppWrapper.banners);
        Assert.True(menu.menu.loadingScreen.activeSelf);

        // The scene loads between 1.9 and 2.1 seconds after the click, not at once.
        Host.Run(1.9f);
        Assert.Null(Engine.loadedScene);
        Host.Run(0.2f);
        Assert.Equal(scene, Engine.loadedScene);
        Assert.Null(GameObject.Find("Options"));
    }

    [Fact]
    public void BannerShowsAtTheTopFromStart()
    {
        Engine.Frame(0.02f);
        Assert.Contains(StartAppWrapper.BannerPosition.TOP, StartAppWrapper.banners);
    }

    [Fact]
    public void IdleChickenStandsFourSecondsThenPlaysComicFifteen()
    {
        // Time scale is set to 0 first to check that the scene's start-up sets it back to 1.
        Time.timeScale = 0;
        Engine.Frame(0.02f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("ChickenStand", menu.chicken.state);
        // The stand lasts between 3.9 and 4.1 seconds, then the comic lasts about 15 seconds.
        Host.Run(3.9f);
        Assert.Equal("ChickenStand", menu.chicken.state);
        Host.Run(0.2f);
        Assert.Equal("ChickenComic", menu.chicken.state);
        Host.Run(14.8f);
        Assert.Equal("ChickenComic", menu.chicken.state);
        Host.Run(0.2f);
        Assert.Equal("ChickenStand", menu.chicken.state);
    }
}
