/*
 * Toggles a level-select side panel with Escape. Each release either slides the panel in and
 * freezes scaled time, or slides it out and restores time, and isOnLevelSelect records which state
 * is current.
 */
using UnityEngine;

public class levelSelection : MonoBehaviour {

    public GameObject levelselection;
    private Animator anim;
    private bool isOnLevelSelect;

    // Use this for initialization
    void Start () {
        Time.timeScale = 1;
            anim = levelselection.GetComponent<Animator> ();
            anim.enabled = false;
    }

    // Update is called once per frame
    public void Update () {
        // The branches test opposite values of isOnLevelSelect, so one release toggles once;
        // Update still runs at a time scale of zero, so Escape can close the panel.
        if (Input.GetKeyUp(KeyCode.Escape) && isOnLevelSelect == false){
        PauseGame();
    } else if (Input.GetKeyUp(KeyCode.Escape) && isOnLevelSelect == true){
        UnpauseGame();
}
    }

    //create pause function
    public void PauseGame ()
    {
        anim.enabled = true;
        anim.Play("LevelSelectSideIn");
        isOnLevelSelect = true;
        Time.timeScale = 0;
    }

    //create unpause function
    public void UnpauseGame ()
    {
        isOnLevelSelect = false;
        anim.Play("LevelSelectSideOut");
        Time.timeScale = 1;
    }
}
