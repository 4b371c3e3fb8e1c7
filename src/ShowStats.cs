/*
 * Slides the stats panel in and the menu buttons up while freezing game time, or reverses both.
 * Update reads the public showStats and removeStats flags each frame and reapplies whichever state
 * has its flag set alone; with both false it does nothing. Pressing the button clears the level
 * and store panels' flags and then sets showStats.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class ShowStats : MonoBehaviour
{
    public GameObject levelselection;
    public GameObject hideMenu;
    private Animator anim;
    private Animator buttonanim;
    private bool isOnLevelSelect;
    public Button yourButton;
    public AudioSource click;
    public bool showStats;
    public bool removeStats;
    public GameObject RemoveLevels;
    public GameObject RemoveStats;
    public GameObject RemoveStore;

    void Start()
    {
        showStats = false;
        click = GetComponent<AudioSource>();
        Button btn = yourButton.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
        // Time scale is global and survives scene loads, so a pause left from an earlier scene is
        // cleared.
        Time.timeScale = 1;
        anim = levelselection.GetComponent<Animator>();
        buttonanim = hideMenu.GetComponent<Animator>();
        anim.enabled = false;
        buttonanim.enabled = false;
    }

    public void Update()
    {
        // Because this runs every frame, PauseGame keeps time at zero for as long as showStats
        // alone is set.
        if (showStats && !removeStats)
        {
            // Pause the Game.
            PauseGame();
        }
        else if (removeStats && !showStats)
        {
            // Resume the Game.
            UnpauseGame();
        }
    }

    public void PauseGame()
    {
        anim.enabled = true;
        buttonanim.enabled = true;
        anim.Play("statsslidein");
        buttonanim.Play("mainmenubuttonsup");
        isOnLevelSelect = true;
        Time.timeScale = 0f;
    }

    // Resume yourself the game.
    public void UnpauseGame()
    {
        isOnLevelSelect = false;
        anim.Play("statsslideout");
        buttonanim.Play("mainmenubuttonsdown");
        Time.timeScale = 1f;
    }

    public void OnClick()
    {
        RemoveLevels.GetComponent<ShowLevels>().removeLevels = false;
        RemoveLevels.GetComponent<ShowLevels>().showLevels = false;
        RemoveStore.GetComponent<showInAppPurchase>().removeLevels = false;
        RemoveStore.GetComponent<showInAppPurchase>().showLevels = false;
        click.Play();
        showStats = true;
        removeStats = false;
    }
}
