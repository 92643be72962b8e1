using System;
using System.Collections.Generic;
using System.Linq;
using StartApp;
using UnityEngine;

// Plays the menu scene, then the game scene, as Unity would: builds the objects, presses the
// buttons and keys, runs frames and prints what each step did.
MenuScene menu = new MenuScene();
Engine.Frame(0.02f);
Console.WriteLine($"Menu: banner at top {StartAppWrapper.banners.Contains(StartAppWrapper.BannerPosition.TOP)}, chicken plays {menu.chicken.state}, story shown {menu.story.enabled}");
menu.options.ShowOptions();
Console.WriteLine($"ShowOptions: menu canvas {menu.options.menuCanvas.enabled}, options canvas {menu.options.optionsCanvas.enabled}");
menu.options.ToggleSound();
Engine.Frame(0.02f);
Console.WriteLine($"ToggleSound: stored {PlayerPrefs.GetInt("SoundEnabled")}, AudioListener.pause {AudioListener.pause}, icon {menu.options.soundImage.sprite.name}");
menu.options.ToggleVibration();
Console.WriteLine($"ToggleVibration: stored {PlayerPrefs.GetInt("VibrateEnabled")}, icon {menu.options.vibrateImage.sprite.name}");
menu.options.GotoMenu();
Console.WriteLine($"GotoMenu: menu canvas {menu.options.menuCanvas.enabled}, options canvas {menu.options.optionsCanvas.enabled}");
menu.options.ShowStory();
Console.WriteLine($"ShowStory: {menu.story.sprite.name}");
for (int click = 0; click < 3; click++)
{
    Engine.Frame(0.02f, KeyCode.Mouse0);
    Console.WriteLine($"Click: story shown {menu.story.enabled}, {menu.story.sprite.name}");
}
Host.Run(4);
Console.WriteLine($"After 4 s the idle chicken plays {menu.chicken.state}");

menu.start.OnClick();
Console.WriteLine($"Start: sign-in shown {menu.start.signInButton.activeSelf}, leaderboard shown {menu.start.ldrBoardButton.activeSelf}, banner at top {StartAppWrapper.banners.Contains(StartAppWrapper.BannerPosition.TOP)}, loading screen {menu.menu.loadingScreen.activeSelf}");
while (Engine.loadedScene == null)
{
    Engine.Frame(0.02f);
}
Console.WriteLine($"Scene loaded: {Engine.loadedScene}; the game scene is built (the story scene holds none of these scripts)");

GameScene game = new GameScene();
PlayerControllerScript player = game.player;
Engine.Frame(0.02f);
Console.WriteLine($"Game: player plays {player._animator.state}, tap text shown {game.gameStart.tapText.enabled}");
Engine.Frame(0.02f, KeyCode.Mouse0);
Console.WriteLine($"Tap: tap text shown {game.gameStart.tapText.enabled}");
Host.Run(3.7f);
Engine.Frame(0.02f, KeyCode.UpArrow);
Console.WriteLine($"UpArrow: player plays {player._animator.state}, velocity {player.rb.velocity}");
Input.held.Add(KeyCode.LeftArrow);
Host.Run(0.5f);
Input.held.Clear();
Console.WriteLine($"LeftArrow held 0.5 s: position {player.transform.position}");
Engine.Frame(0.02f, KeyCode.RightControl);
Console.WriteLine($"RightControl: dashing {player.isDashing}, mainSpeed {game.gsc.mainSpeed}, player plays {player._animator.state}");
Host.Run(1.1f);
Console.WriteLine($"Dash over: dashing {player.isDashing}, mainSpeed {game.gsc.mainSpeed}, player plays {player._animator.state}");

// Runs on until two pickups are collected, putting the player in each pickup's lane as it nears.
List<GameObject> pickups = new List<GameObject>();
int collected = 0;
for (int frame = 0; frame < 6000 && collected < 2; frame++)
{
    Engine.Frame(0.02f);
    foreach (GameObject spawned in Engine.scene.Where(go => go.transform.parent == game.spawner.transform && !pickups.Contains(go)).ToList())
    {
        pickups.Add(spawned);
        Console.WriteLine($"Spawned {spawned.name} at {spawned.transform.position}");
    }
    foreach (GameObject pickup in pickups.Where(go => go != null && go.transform.position.x > -2 && go.transform.position.x < 0))
    {
        player.transform.position = new Vector3(0, pickup.transform.position.y, pickup.transform.position.z);
        player.rb.velocity = Vector3.zero;
    }
    foreach (GameObject gone in pickups.Where(go => go == null).ToList())
    {
        pickups.Remove(gone);
        collected++;
        Console.WriteLine($"{gone.name} collected: 1Up {player.collectedPowerUp_1Up}, 2x {player.collectedPowerUp_2x} (factor {game.score.multiplyFactor}), boost {player.collectedPowerUp_Speed} (mainSpeed {game.gsc.mainSpeed}), magnet {player.collectedPowerUp_Magnet}");
    }
}
