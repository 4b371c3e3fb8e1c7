/*
 * Keeps a mute toggle button in step with stored settings. Start registers OnClick on the button
 * and restores paused or unpaused global audio from two PlayerPrefs flags. Each click swaps
 * between the muted and unmuted sprites, writes both flags and pauses or resumes all audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class muteSound : MonoBehaviour
{

    public Button yourButton;
    public AudioSource click;
    public Image buttonImage;
    public Sprite muted;
    public Sprite unMuted;
    public int mutedValue;
    public int unMutedValue;

    // Use this for initialization
    void Start()
    {
        buttonImage = GetComponent<Image>();
        click = GetComponent<AudioSource>();

        Button btn = yourButton.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);

        //CHECK THE MUTE SETTINGS
        mutedValue = PlayerPrefs.GetInt("Muted");
        unMutedValue = PlayerPrefs.GetInt("unMuted");

        // Muted is checked first; if neither flag is 1, as on a first run, audio and the sprite
        // keep their current state.
        if (mutedValue == 1)
        {
            //mute game audio
            AudioListener.pause = true;
            yourButton.image.sprite = muted;

        }
        else if (unMutedValue == 1) {
            //unmute the sound audio
            AudioListener.pause = false;
            yourButton.image.sprite = unMuted;
        }

    }


    public void OnClick()
    {
        //test for un muted
        if (yourButton.image.sprite == unMuted)
        {
            // Both flags are written together so the check in Start finds exactly one of them set
            // to 1.
            PlayerPrefs.SetInt("unMuted", 0);
            PlayerPrefs.SetInt("Muted", 1);
            AudioListener.pause = true;
            yourButton.image.sprite = muted;

        }
        else if (yourButton.image.sprite == muted)
        {
            AudioListener.pause = false;
            PlayerPrefs.SetInt("unMuted", 1);
            PlayerPrefs.SetInt("Muted", 0);
            yourButton.image.sprite = unMuted;
        }

        click.Play();

    }
}
