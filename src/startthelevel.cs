/*
 * Starts the selected level's intro: a button press, or a saved retry value read at load, plays
 * the zoom sound, enables the camera animator and hides the main menu. Update mirrors the saved
 * level name into levelname each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class startthelevel : MonoBehaviour
{
    public Button yourButton;
    public AudioSource click;
    public string levelname;
    public bool gamestart;
    public bool gameintro;
    public GameObject mainmenu;
    public Animator anim;
    public GameObject camerazoom;
    public AudioSource zoom;
    public int retry;
    
    void Start()
    {
        anim = camerazoom.GetComponent<Animator>();
        anim.enabled = false;
        retry = PlayerPrefs.GetInt("retry");
        gamestart = false;
        gameintro = false;
        click = GetComponent<AudioSource>();
        Button btn = yourButton.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
        StartCoroutine(RetryAfter(0.025f));
    }
   
    void Update()
    { 
        levelname = PlayerPrefs.GetString("levelname");
    }

    public void OnClick()
    {
        zoom.Play();
        gameintro = true;
        anim.enabled = true;
        mainmenu.SetActive(false);
    }

    IEnumerator RetryAfter(float time)
    {
        yield return new WaitForSeconds(time);

        if (retry >= 1)
        {
            // Any retry value of 1 or more triggers the intro; clearing it first means only this
            // load skips the menu, not later ones.
            PlayerPrefs.SetInt("retry", 0);
            OnClick();
        }
    }
}
