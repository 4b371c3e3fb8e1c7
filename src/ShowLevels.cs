/*
 * Slides the level-selection panel in and the menu buttons up while freezing game time, or
 * reverses both. Update reads the public showLevels and removeLevels flags each frame, set by this
 * button and by other scripts, and reapplies whichever state has its flag set alone; with both
 * false it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class ShowLevels : MonoBehaviour
{
    public GameObject levelselection;
    public GameObject hideMenu;
    public GameObject ClearStats;
    public GameObject ClearStore;
    private Animator anim;
    private Animator buttonanim;
    private bool isOnLevelSelect;
    public Button yourButton;
    public AudioSource click;
    public bool showLevels;
    public bool removeLevels;

    void Start()
    {
        showLevels = false;
        click = GetComponent<AudioSource>();
        Button btn = yourButton.GetComponent<Button>();
        btn.onClick.AddListener(OnClick);
        // Time scale is global and survives scene loads, so any pause left behind is cleared here.
        Time.timeScale = 1;
        anim = levelselection.GetComponent<Animator>();
        buttonanim = hideMenu.GetComponent<Animator>();
        // The animators stay off until PauseGame first runs, so both panels keep their default
        // pose.
        anim.enabled = false;
        buttonanim.enabled = false;
    }

    public void Update()
    {
        if (showLevels && !removeLevels)
        {
            // Pause the Game.
            PauseGame();
        }
        else if (removeLevels && !showLevels)
        {
            // Resume the Game.
            UnpauseGame();
        }
    }

    public void PauseGame()
    {
        anim.enabled = true;
        buttonanim.enabled = true;
        anim.Play("levelslidein");
        buttonanim.Play("mainmenubuttonsup");
        isOnLevelSelect = true;
        Time.timeScale = 0f;
    }

    // Resume yourself the game.
    public void UnpauseGame()
    {
        isOnLevelSelect = false;
        anim.Play("levelslideout");
        buttonanim.Play("mainmenubuttonsdown");
        Time.timeScale = 1f;
    }

    public void OnClick()
    {
        // Clearing the stats and store flags stops their Update from reapplying their own state
        // over this panel.
        ClearStats.GetComponent<ShowStats>().showStats = false;
        ClearStats.GetComponent<ShowStats>().removeStats = false;
        ClearStore.GetComponent<showInAppPurchase>().showLevels = false;
        ClearStore.GetComponent<showInAppPurchase>().removeLevels = false;
        click.Play();
        showLevels = true;
        removeLevels = false;
    }
}
