/*
 * OnClick runs a coroutine that plays the rooster sound, hides the sign-in and leaderboard
 * buttons, removes the top banner and shows the loading screen. It then waits for the clip's
 * length before loading a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartButtonController : MonoBehaviour
{
    private AudioSource roosterSound;
    private MainMenuController menu;
    public GameObject signInButton, ldrBoardButton;
    // Start is called before the first frame update
    void Start()
    {
        roosterSound = GetComponent<AudioSource>();
        menu = FindObjectOfType<MainMenuController>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator StartGame()
    {
        PlayRoosterSound();
        signInButton.SetActive(false);
        ldrBoardButton.SetActive(false);
        StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
        menu.loadingScreen.SetActive(true);
        yield return new WaitForSeconds(roosterSound.clip.length);
        // A missing key reads as 0, so a player with no stored high score goes to the story scene
        // first.
        if(PlayerPrefs.GetFloat("Highscore") != 0)
        {
            SceneManager.LoadScene("GameScene");
        } else
        {
            SceneManager.LoadScene("StoryScene");
        }
    }

    private void PlayRoosterSound()
    {
        roosterSound.Play();
    }

    public void OnClick()
    {
        StartCoroutine(StartGame());
    }
}
