using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity's editor and scenes would do: builds each scene's objects, wired as
/// the scene would hold them, with blank placeholders for the art, and runs frames.
/// </summary>
public static class Host
{
    public static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    // Runs frames of 0.02 s for the given time; the keys are pressed in the first frame.
    public static void Run(float seconds, params KeyCode[] pressed)
    {
        Engine.Frame(0.02f, pressed);
        for (float t = 0.04f; t < seconds + 0.001f; t += 0.02f)
        {
            Engine.Frame(0.02f);
        }
    }
}

public class MenuScene
{
    public OptionsButtonController options;
    public StartButtonController start;
    public Image story;
    public MainMenuController menu;
    public Animator chicken;

    public MenuScene()
    {
        options = Host.Add<OptionsButtonController>("Options");
        options.menuCanvas = Host.Add<Canvas>("MenuCanvas");
        options.optionsCanvas = Host.Add<Canvas>("OptionsCanvas");
        options.optionsCanvas.enabled = false;
        options.enableSprite = new Sprite { name = "enabled" };
        options.disableSprite = new Sprite { name = "disabled" };
        options.soundImage = Host.Add<Image>("SoundImage");
        options.vibrateImage = Host.Add<Image>("VibrateImage");
        options.frames = new[] { new Sprite { name = "frame 0" }, new Sprite { name = "frame 1" }, new Sprite { name = "frame 2" } };
        story = Host.Add<Image>("Story");

        menu = Host.Add<MainMenuController>("MainMenu");
        menu.loadingScreen = new GameObject("LoadingScreen");
        menu.loadingScreen.SetActive(false);

        start = Host.Add<StartButtonController>("StartButton");
        start.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "Rooster", length = 2 };
        start.signInButton = new GameObject("SignInButton");
        start.ldrBoardButton = new GameObject("LeaderboardButton");

        Host.Add<StartAppBanner>("Banner");

        chicken = Host.Add<Animator>("IdleChicken");
        chicken.gameObject.AddComponent<PlayerIdleAnimationController>();
    }
}

public class GameScene
{
    public PlayerControllerScript player;
    public GameStartController gameStart;
    public GameSceneContorllerScript gsc;
    public ScoreTextController score;
    public Canvas pausePanel;
    public PowerUpController spawner;
    public Camera mainCamera;

    public GameScene()
    {
        mainCamera = Host.Add<Camera>("Main Camera");
        mainCamera.gameObject.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(5, 3, 0);

        gameStart = Host.Add<GameStartController>("GameStart");
        gameStart.tapText = Host.Add<Text>("TapText");
        gsc = Host.Add<GameSceneContorllerScript>("GameSceneController");
        score = Host.Add<ScoreTextController>("ScoreText");
        Host.Add<RingSpawnScript>("RingSpawner");
        pausePanel = Host.Add<Canvas>("PausePanel");
        pausePanel.enabled = false;
        pausePanel.gameObject.AddComponent<PausePanelController>();

        GameObject chicken = new GameObject("Player") { tag = "Player" };
        chicken.AddComponent<Rigidbody>();
        chicken.AddComponent<Collider>();
        chicken.AddComponent<Animator>();
        chicken.AddComponent<Animation>();
        player = chicken.AddComponent<PlayerControllerScript>();
        player.mainCamera = mainCamera;
        player.gameStartController = gameStart;
        player.featherInstance = Engine.Prefab("Feather");
        player.dashParticleInstance = Engine.Prefab("DashParticles");
        player.dashSound = new AudioClip { name = "Dash" };
        player.powerPickupSound = new AudioClip { name = "PowerPickup" };

        spawner = Host.Add<PowerUpController>("PowerUpSpawner");
        spawner.powerUps = new[]
        {
            Pickup<PowerUp1UpController>("1Up", p => p.oneUp = p),
            Pickup<PowerUp2xController>("2x", p => p.powerUp2xInstance = p),
            Pickup<PowerUpBoostController>("Boost", p => p.boostInstance = p),
            Pickup<PowerUpMagnetController>("Magnet", p => p.magnetInstance = p)
        };
        spawner.eggPrefab = Engine.Prefab("Egg");
    }

    // A pickup prefab whose own field points at itself, as set in the editor.
    static GameObject Pickup<T>(string name, System.Action<T> pointAtItself) where T : PowerUpController, new()
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<Collider>();
        pointAtItself(prefab.AddComponent<T>());
        return prefab;
    }
}
