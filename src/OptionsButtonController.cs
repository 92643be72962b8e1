/*
 * Runs the options screen and a story slideshow. Menu and options canvases are swapped. The sound
 * and vibration switches store 0 or 1 under PlayerPrefs keys and swap an icon between the enable
 * and disable sprites. A hidden "Story" image steps through frames on mouse clicks. Start must run
 * before ShowStory or Update, since both use the image it looks up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OptionsButtonController : MonoBehaviour
{
    public Canvas menuCanvas, optionsCanvas;
    public Sprite enableSprite, disableSprite;
    public Image soundImage, vibrateImage;

    private Image currentFrame;
    public Sprite[] frames;
    /// <summary>
    /// Index into frames of the story frame on screen; it is kept between showings and reset to 0
    /// only after the last frame is clicked past.
    /// </summary>
    int i;

    // Start is called before the first frame update
    private void Start()
    {
        currentFrame = GameObject.Find("Story").GetComponent<Image>();
        currentFrame.enabled = false;

        // A key that was never set reads as 0, so both switches show as off until a value is
        // stored.
        if(PlayerPrefs.GetInt("SoundEnabled") == 0)
        {
            soundImage.sprite = disableSprite;
        } else
        {
            soundImage.sprite = enableSprite;
        }

        if(PlayerPrefs.GetInt("VibrateEnabled") == 0)
        {
            vibrateImage.sprite = disableSprite;
        } else
        {
            vibrateImage.sprite = enableSprite;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // The sound icon follows the pause flag every frame, so whatever Start chose from the
        // stored value is replaced on the first frame.
        if(AudioListener.pause)
        {
            soundImage.sprite = disableSprite;
        } else
        {
            soundImage.sprite = enableSprite;
        }

        if(currentFrame.enabled)
        {
            
            if(Input.GetKeyDown(KeyCode.Mouse0))
            {
                // The pre-increment moves to the next frame before the bound check. With 3 frames,
                // two clicks show frames 1 and 2, and the third click resets i and hides the
                // image.
                if(++i < frames.Length)
                {
                    currentFrame.sprite = frames[i];
                } else
                {
                    i = 0;
                    currentFrame.enabled = false;
                }
            }
        }
    }

    public void ShowOptions()
    {
        menuCanvas.enabled = false;
        optionsCanvas.enabled = true;
    }

    public void GotoMenu()
    {
        menuCanvas.enabled = true;
        optionsCanvas.enabled = false;
    }

    public void ToggleSound()
    {
        // Flips the pause flag, which a fresh install leaves off, and stores 1 for sound on.
        if(AudioListener.pause)
        {
            PlayerPrefs.SetInt("SoundEnabled", 1);
            AudioListener.pause = false;
            soundImage.sprite = enableSprite;
        } else
        {
            PlayerPrefs.SetInt("SoundEnabled", 0);
            AudioListener.pause = true;
            soundImage.sprite = disableSprite;
        }

        Debug.Log(PlayerPrefs.GetInt("SoundEnabled"));
    }

    public void ToggleVibration()
    {
        // Vibration has no runtime flag, so the stored value is itself the state being flipped.
        if (PlayerPrefs.GetInt("VibrateEnabled") == 0)
        {
            PlayerPrefs.SetInt("VibrateEnabled", 1);
            vibrateImage.sprite = enableSprite;
        }
        else
        {
            PlayerPrefs.SetInt("VibrateEnabled", 0);
            vibrateImage.sprite = disableSprite;
        }
    }

    public void ShowStory()
    {
        currentFrame.sprite = frames[i];
        currentFrame.enabled = true;
    }
}
