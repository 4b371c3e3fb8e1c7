/*
 * Each frame, checks the Player's constantForceScript game-over flag and, once it is set, calls
 * PauseGame. PauseGame freezes scaled time, hides the level and any object tagged "object", and
 * plays the level-selection panel's "in" animation. Start keeps both animators disabled, so
 * nothing animates until PauseGame enables them. UnpauseGame plays the "out" animation and
 * restores time. OnClick plays the click sound and sets the public showLevels and removeLevels
 * flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {

    public GameObject levelselection;

    public GameObject hideMenu;
    Animator anim;
    Animator buttonanim;

    private bool isOnLevelSelect;

    public AudioSource click;

    public bool showLevels;
    public bool removeLevels;

    public GameObject Player;

    public GameObject Level;

    public GameObject Spikes;
    public GameObject SavedSpikes;

    public bool IsGameOver = false;

    // Use this for initialization
    void Start()
    {
        showLevels = false;
        click = GetComponent<AudioSource>();
        // Time.timeScale is global, so it is set back to 1 here in case a previous PauseGame left
        // it at 0.
        Time.timeScale = 1f;
        anim = levelselection.GetComponent<Animator>();
        buttonanim = hideMenu.GetComponent<Animator>();

        anim.enabled = false;
        buttonanim.enabled = false;
    }

    // Update is called once per frame
    public void Update()
    {
        // The lookup runs every frame, so PauseGame hides whichever object has the tag at that
        // moment. A null result, when none exists, is checked in PauseGame.
        Spikes = GameObject.FindGameObjectWithTag("object");
        // PauseGame is called on every frame while the flag stays true.
        if (Player.GetComponent<constantForceScript>().gameover == true)
        {
            PauseGame();
        }
        else if(Player.GetComponent<constantForceScript>().gameover == false)
        {

        }


    }
    public void PauseGame()
    {
        anim.enabled = true;
        buttonanim.enabled = true;
        anim.Play("GameOverAnimationIn");
        isOnLevelSelect = true;
        Time.timeScale = 0f;
        Level.SetActive(false);
        if (Spikes != null)
        {
            Spikes.SetActive(false);
        }
    }

    public void UnpauseGame()
    {
        isOnLevelSelect = false;
        anim.Play("GameOverAnimationOut");
        Time.timeScale = 1f;
    }


    public void OnClick()
    {
        click.Play();
        showLevels = true;
        removeLevels = false;
    }
}
