/*
 * Handles game over for the triangle mode. Update watches the gameover flag on the player's
 * constantforcetriangle each frame. When the flag is set and IsGameOver is false, PauseGame
 * enables both Animators, plays the panel's entry animation, sets the time scale to zero and
 * switches off Level and the object tagged "object". UnpauseGame plays the exit animation and sets
 * time back to one. OnClick plays a sound and sets showLevels.
 */
using UnityEngine;

public class GameOverTriangle : MonoBehaviour {

    public GameObject levelselection;
    public GameObject hideMenu;
    private Animator anim;
    private Animator buttonanim;
    private bool isOnLevelSelect;
    public AudioSource click;
    public bool showLevels;
    public bool removeLevels;

    public GameObject Player;
    public GameObject Level;
    public GameObject Spikes;

    public GameObject SavedSpikes;

    public bool IsGameOver;

    // Use this for initialization
    void Start () {
        showLevels = false;
        click = GetComponent<AudioSource> ();
        // Normal speed is forced on start so a freeze from an earlier game over does not carry
        // into this scene.
        Time.timeScale = 1;
            anim = levelselection.GetComponent<Animator> ();
            buttonanim = hideMenu.GetComponent<Animator> ();
            // Both Animators stay off until PauseGame turns them on, so no clip runs early.
            anim.enabled = false;
        buttonanim.enabled = false;
    }

    // Update is called once per frame
    public void Update () {



        //if you get hit pause game!
        Spikes = GameObject.FindGameObjectWithTag("object");

      // Because the flag is polled, PauseGame runs again on every frame while gameover is true and
      // IsGameOver false.
      if (Player.GetComponent<constantforcetriangle>().gameover == true && IsGameOver == false) {
        PauseGame();


      } else if (Player.GetComponent<constantforcetriangle>().gameover == false && IsGameOver == false){

      }


    }

    //create pause function
    public void PauseGame ()
    {
        anim.enabled = true;
        buttonanim.enabled = true;
        anim.Play("GameOverAnimationIn");
        isOnLevelSelect = true;
        Time.timeScale = 0;
        Level.SetActive(false);

        // The tag search in Update finds only active objects, so Spikes is null once no active
        // tagged object remains, and then nothing is hidden here.
        if (Spikes != null)
        {
            Spikes.SetActive(false);
        }


    }

    //create unpause function
    public void UnpauseGame ()
    {
        // Level, hidden by PauseGame, is left inactive.
        isOnLevelSelect = false;
        anim.Play("GameOverAnimationOut");
        Time.timeScale = 1;
    }

    public void OnClick()
  {

      // click is the AudioSource on this GameObject, fetched in Start.
      click.Play();
      showLevels = true;
      removeLevels = false;
  }
}
