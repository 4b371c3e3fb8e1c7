/*
 * Runs one round of a lane-switching ring game in which the ball hops between an outer and an
 * inner track and its colour decides what each gate does. Start reads lifetime stats from
 * PlayerPrefs, counts the game as played straight away and caches materials, level prefabs and
 * animators. Update waits for the intro flag, and the FinishingIntro coroutine then sets
 * gamestart, which turns on movement and music. Taps swap the ball between the two tracks, and a
 * timer recolours the ball and track pieces. Trigger handlers score laps, spend or gain bolts and
 * end the round, and GameOver writes the round's totals back to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ConstantForceLine : MonoBehaviour
{
    public GameObject r2b2;
    public Rigidbody2D rb;
    /// <summary>
    /// Holds 0 to 3 bolts, and each bolt absorbs one wrong-colour gate. Green gates add bolts and
    /// mismatched gates remove them; the round ends only when a mismatch arrives at 0.
    /// </summary>
    private bool canJump = false;
    public float jumpHeight = 5f;
    public Vector2 jumpDirection = new Vector2 (0, 1);
    public int score;
    public int TotalScore;
    public int AvgScore;
    public int BestScore;
    public int GamesPlayed;
    public int GamesPlayedNew;
    public int TotalScoreNew;
    public Text ScoreText;
    public GameObject[] level1;
    public Vector2 middleOfTheCircle;
    public List<GameObject> SpikeList;
    public Material[] balls;
    public float colorTimer;
    public string ballColor;
    string vTag = "video";
    public Material ballTexture;
    public Material[] circleColor;
    public GameObject insideLine;
    public GameObject insideLine1;
    public GameObject outsideLine;
    public GameObject outsideLine1;
    public GameObject[] bolt;
    public Material boltOn;
    public Material boltOff;
    /// <summary>
    /// Only one of these two is true at a time, and Update flips both together on each tap. Because
    /// the first tap branch needs outside and the second needs inside, every tap moves the ball
    /// exactly one way.
    /// </summary>
    public int boltCounter;
    public GameObject activeSpikes;
    public int laps;
    WaypointMover waypointMover;
    /// <summary>
    /// Set by the two tap branches in Update and tested there to choose the direction of the next
    /// hop.
    /// </summary>
    private bool inside;
    private bool outside;
    /// <summary>
    /// These offsets are applied from this object's position when the ball hops. OnTriggerStay2D
    /// sets them to (0.65, 0); until one of those triggers fires, they keep whatever value they
    /// were given.
    /// </summary>
    public float jumpforceY;
    public float jumpforceX;
    private bool left;
    private bool right;
    private bool bottom;
    private bool top;
    public GameObject startgameobject;
    public int oldjoltz;
    public int joltz;
    public int newjoltz;
    /// <summary>
    /// Lifetime totals loaded in Start, with this round's counts added only in GameOver.
    /// </summary>
    int gamesplayed;
    int newgamesplayed;
    int  highestlapnew;
    int averagelapnew;
    int totaljumps = 0;
    int totaljumpsnew = 0;
    int colourshit;
    int colourshitnew;
    int greenhit = 0;
    int greenhittotal;
    int bluehit = 0;
    int bluehittotal;
    int purplehit = 0;
    int purplehittotal;
    int yellowhit = 0;
    int yellowhittotal;
    int highestscoreever;
    public Text LapAmount;
    public GameObject doublepoints;
    public int RandomRoll;
    public bool gameover;
    bool gamestart;
    public GameObject cirlceCanvas;
    public GameObject gameoverCanvas;
    public GameObject startbutton;
    public GameObject maincamera;
    public GameObject glowside;
    public GameObject glowside1;
    public GameObject glowside2;
    public GameObject glowside3;
    private Animator glowside1anim;
    private Animator glowside2anim;
    private Animator glowside3anim;
    private Animator glowside4anim;
    public bool playmusiconetime;
    public AudioSource JoltzSoundTrack; 
    public AudioSource MoveRight;
    public AudioSource MoveLeft;
    public AudioSource audioyellow;
    public AudioSource audiopurple;
    public AudioSource audioblue;
    public AudioSource audiogreen;
    public AudioSource audiohit;
    public AudioSource audiodeath;
    public AudioSource audiozoom;
    public AudioSource backgroundmusic;
    public Animator animtimer;
    public GameObject linetimer;
    public GameObject LapPopUp;
    // Start is called before the first frame update
    void Start()
    {
        playmusiconetime = false;
        cirlceCanvas.SetActive(false);
        gameoverCanvas.SetActive(false);

        //get playerprefs
        colourshit = PlayerPrefs.GetInt("colourshit");
        totaljumps = PlayerPrefs.GetInt("totaljumps");
        oldjoltz = PlayerPrefs.GetInt("myjoltz");
        colourshit = PlayerPrefs.GetInt("colourshit");
        greenhittotal = PlayerPrefs.GetInt("greenhittotal");
        bluehittotal = PlayerPrefs.GetInt("bluehittotal");
        purplehittotal = PlayerPrefs.GetInt("purplehittotal");
        yellowhittotal = PlayerPrefs.GetInt("yellowhittotal"); 
        highestscoreever = PlayerPrefs.GetInt("highestscoreever");

        //get games played
        GamesPlayed = PlayerPrefs.GetInt("LineGamesPlayed");
        // The stored count goes up here rather than in GameOver, so a round counts as played even
        // if it never reaches game over. GamesPlayed keeps the value from before the increment,
        // and GameOver uses it for its every-third-game check.
        GamesPlayedNew = GamesPlayed + 1;
        PlayerPrefs.SetInt("LineGamesPlayed", GamesPlayedNew);
        
       // get best score 
       BestScore = PlayerPrefs.GetInt("LineBest");

        //get total score
        TotalScore = PlayerPrefs.GetInt("LineTotal");

        // outside the circle
       float horizontal = Input.GetAxis("Horizontal");
       jumpDirection.x = horizontal;
       outside = true;
       inside = false;
      waypointMover = this.gameObject.GetComponent<WaypointMover>();
       
       // set the colour of the ball
       ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
       ScoreText.material = ballTexture;
       ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;
       // The loaded material names have no " (Instance)" suffix. Renderer.material, however,
       // returns a per-renderer copy whose name does carry that suffix, and the gate checks in
       // OnTriggerEnter2D compare against that suffixed name.
       balls = Resources.LoadAll<Material>("BallMaterials");
       circleColor = Resources.LoadAll<Material>("circle");
        
        // get level items 
       SpikeList = new List<GameObject>();
       // Holds the level pieces for each lap. OnTriggerEnter2D picks from indices 0 to 4, so this
       // folder needs at least five prefabs.
       level1 = Resources.LoadAll<GameObject>("Line");
       middleOfTheCircle = new Vector2(0,0);
       
        // give starter points
        score = 0;
        // Kept off until gamestart turns true, so the ball stays still during the intro.
        waypointMover.enabled = false;
        // get anim
       glowside1anim = glowside.GetComponent<Animator>();
       glowside2anim = glowside1.GetComponent<Animator>();
       glowside3anim = glowside2.GetComponent<Animator>();
       glowside4anim = glowside3.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // if leaving the intro then fade ui in
        if (startbutton.GetComponent<startthelevel>().gameintro)
        {   
            // While the intro flag reads true, this block runs every frame. Each pass restarts
            // FinishingIntro and advances colorTimer, so colorTimer only moves during frames in
            // which that flag is set.
            backgroundmusic.Stop();
            StartCoroutine(FinishingIntro());
            gameoverCanvas.SetActive(true);
            cirlceCanvas.SetActive(true);
            //show score
            r2b2.GetComponent<TrailRenderer>().material = ballTexture;
            ScoreText.text = string.Empty + score;
            colorTimer += Time.deltaTime;
        }

        // gamestart is only ever set by FinishingIntro, 0.4 seconds after it starts.
        if (gamestart)
        {
            //show score
            waypointMover.enabled = true;
            r2b2.GetComponent<TrailRenderer>().material = ballTexture;
            ScoreText.text = string.Empty + score;
        }

        // play the main game music
        if (playmusiconetime == false && gamestart == true)
        {
            JoltzSoundTrack.Play();
            playmusiconetime = true;
        }

        // Once 4 seconds have built up, the ball gets one of circleColor[0..3] at random, since
        // the int overload of Random.Range excludes its upper bound. The track lines, glow sides,
        // score text and timer line all take the ball's new material, so the colour shown matches
        // the name the gate checks compare. The timer then goes back to 0.
        if(colorTimer >= 4)
        {
            animtimer.Play("timer", 0,0);
            r2b2.GetComponent<SpriteRenderer>().material = circleColor[Random.Range(0, 4)];
            ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;
            ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
            insideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine1.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine1.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside1.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside2.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside3.GetComponent<SpriteRenderer>().material = ballTexture;
           
            ScoreText.material = ballTexture;
            linetimer.GetComponent<SpriteRenderer>().material = ballTexture;
            colorTimer = 0;
        }

        // Click to jump
        if (Input.GetMouseButtonDown(0) && outside == true && gamestart == true && gameover == false)
        {
            MoveRight.Play();
            maincamera.GetComponent<CompleteCameraController>().shake = true;
            MMVibrationManager.Haptic(HapticTypes.LightImpact);
            totaljumps = totaljumps + 1;

            outside = false;
            inside = true;
            waypointMover.changeTheWaypoints(string.Empty);
            r2b2.transform.position = new Vector2(transform.position.x + jumpforceX, transform.position.y + jumpforceY);
        }
        else if(Input.GetMouseButtonDown(0) && inside == true && gamestart == true && gameover == false)
        {
            MoveLeft.Play();
           maincamera.GetComponent<CompleteCameraController>().shake = true;
           MMVibrationManager.Haptic(HapticTypes.LightImpact);
           totaljumps = totaljumps + 1;

            r2b2.transform.position = new Vector2(transform.position.x - jumpforceX, transform.position.y - jumpforceY);
            outside = true;
            inside = false;
            waypointMover.changeTheWaypointsBack("back");
        }
    }
    /// <summary>
    /// Runs every physics step while this object overlaps a side trigger. Both tags currently set
    /// the same offset.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.gameObject.tag == "left")
        {
            Debug.Log("left");
            jumpforceX = 0.65f;
            jumpforceY = 0.0f;
        }

        else if(col.gameObject.tag == "right")
        {
            Debug.Log("right");
            jumpforceX = 0.65f;
            jumpforceY = 0.0f;
        }
    }

    /// <summary>
    /// Runs until its first yield and then resumes 0.4 seconds later. Only after that do Update's
    /// gamestart blocks enable movement and play music, and the camera controller is turned on at
    /// the same moment.
    /// </summary>
    IEnumerator FinishingIntro()
    {
        yield return new WaitForSeconds(.4f);
        gamestart = true;
        maincamera.GetComponent<CompleteCameraController>().enabled = true;
    }

    /// <summary>
    /// Branches are tried in order. A "Finish" gate whose object name differs from the ball's
    /// material name counts as a mismatch and is handled first; the colour branches below only see
    /// gates whose name matches. Gates with other tags fall through to "lap" or "Lapdouble".
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name != col.name)
        {
            maincamera.GetComponent<CompleteCameraController>().shake = true;
            // With no bolts left, the ball is hidden and its collider turned off before GameOver
            // runs, so it cannot trigger anything else afterwards.
            if (boltCounter == 0)
            {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
                r2b2.GetComponent<TrailRenderer>().enabled = false;
                r2b2.GetComponent<SpriteRenderer>().enabled = false;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                Debug.Log("I should now die");
                GameOver();
            }

            else if(boltCounter == 1)
            {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                bolt[2].GetComponent<SpriteRenderer>().material = boltOff;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(yellow(0.5f));
                boltCounter = 0;
            }

            else if (boltCounter == 2)
            {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                bolt[1].GetComponent<SpriteRenderer>().material = boltOff;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(yellow(0.5f));
                boltCounter = 1;
            }

            else if (boltCounter == 3)
            {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                bolt[0].GetComponent<SpriteRenderer>().material = boltOff;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(yellow(0.5f));
                boltCounter = 2;
            }
        }

        else if (col.gameObject.tag == "lap")
        {
            // start zone / prevent double count
            startgameobject.GetComponent<BoxCollider2D>().enabled = false;
            // The start zone collider comes back after 3 seconds. That keeps one pass through the
            // lap trigger from counting twice.
            StartCoroutine(RemoveCollider(3f));
           
            // increase waypoints
            if (score < 9)
            {
                waypointMover.LapIncrease("New Lap");
            }
           
            // increase score
            score = score + 1;
           
            // set score
            ScoreText.text = score + string.Empty;
            
            // increase laps
            laps = laps + 1;
            
            // spawn line shit 
            SpikeList.Add(Instantiate(level1[Random.Range(0, 5)], new Vector2(0, 0), Quaternion.identity));
           
            // if theres more than 2 items then remove one
            if (SpikeList.Count >= 2)
            {
                Destroy(SpikeList[0]);
                SpikeList.RemoveAt(0);
            }
        }


        else if (col.gameObject.tag == "Lapdouble")
        {
            // start zone / prevent double count
            startgameobject.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(RemoveCollider(3f));

            // increase waypoints
            waypointMover.LapIncrease("New Lap");          
        }

        
        else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "yellow (Instance)")
        {
            audioyellow.Play();
            MMVibrationManager.Haptic(HapticTypes.Success);
            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);
            colourshitnew = colourshitnew + 1;
            yellowhit = yellowhit + 1;
            waypointMover.ReverseDirection();
            r2b2.GetComponent<CircleCollider2D>().enabled = false;
            StartCoroutine(yellow(0.5f));
        }

        else if(col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "blue (Instance)")
        {
            audioblue.Play();
            StartCoroutine(blue(0.5f));
            MMVibrationManager.Haptic(HapticTypes.Success);
            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);
            colourshitnew = colourshitnew + 1;
            bluehit = bluehit + 1;
            score = score + 1;
            ScoreText.text = score + string.Empty;
            laps = laps + 1;
        }

        else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "purple (Instance)")
        {
            JoltzSoundTrack.GetComponent<AudioSource>().pitch = 0.7f;
            MMVibrationManager.Haptic(HapticTypes.Success);
            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);
            purplehit = purplehit + 1;
            colourshitnew = colourshitnew + 1;
            StartCoroutine(purple(1));
        }

        else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "green (Instance)")
        {
            audiogreen.Play();
            MMVibrationManager.Haptic(HapticTypes.Success);
            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);
            if (boltCounter == 0)
            {
                bolt[2].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                boltCounter = 1;
                StartCoroutine(green(0.5f));
            }

            else if(boltCounter == 1)
            {
                bolt[1].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(green(0.5f));
                boltCounter = 2;
            }

            else if(boltCounter == 2)
            {
                bolt[0].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(green(0.5f));
                boltCounter = 3;
            }

        }


    }

    /// <summary>
    /// Shows the lap popup for the given time. GameOver also hides it, in case the round ends while
    /// it is up.
    /// </summary>
    IEnumerator blue(float time)
    {
        LapPopUp.SetActive(true);
        yield return new WaitForSeconds(time);
        LapPopUp.SetActive(false);
    }
    /// <summary>
    /// Turns the ball's collider back on after the delay. Both the yellow gate and the bolt-losing
    /// branches use it.
    /// </summary>
    IEnumerator yellow(float time)
    {
        yield return new WaitForSeconds(time);
        r2b2.GetComponent<CircleCollider2D>().enabled = true;
    }
    /// <summary>
    /// slowDownTime runs at once and normalTime after the delay. The pitch that the purple branch
    /// set goes back to 1 at the same moment.
    /// </summary>
    IEnumerator purple(float time)
    {
        waypointMover.slowDownTime("back");
        yield return new WaitForSeconds(time);
        JoltzSoundTrack.GetComponent<AudioSource>().pitch = 1f;
        waypointMover.normalTime("forward");
    }

    IEnumerator green(float time)
    {
        // These counters go up when the coroutine starts, on every green gate.
        colourshitnew = colourshitnew + 1;
        greenhit = greenhit + 1;
        yield return new WaitForSeconds(time);
        r2b2.GetComponent<CircleCollider2D>().enabled = true;
    }

    /// <summary>
    /// Turns the start zone collider back on once the lap-trigger cooldown ends.
    /// </summary>
    IEnumerator RemoveCollider(float time)
    {
        yield return new WaitForSeconds(time);
        startgameobject.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Called from the no-bolt mismatch branch. It stops the round's audio and glow, sets gameover
    /// to true (which blocks further taps in Update) and adds this round's counts to the lifetime
    /// totals loaded in Start.
    /// </summary>
    public void GameOver()
    {
        LapPopUp.SetActive(false);
        // GamesPlayed holds the count from before this game, so a video is offered when that count
        // is a multiple of 3, including 0 on the very first game, and only if one is ready.
        if (Tapdaq.AdManager.IsVideoReady(vTag) && GamesPlayed % 3 == 0)
        {
            Tapdaq.AdManager.ShowVideo(vTag);
        }
        linetimer.GetComponent<SpriteRenderer>().enabled = false;
        audiodeath.Play();
        JoltzSoundTrack.Stop();
        glowside.GetComponent<SpriteRenderer>().enabled = false;
        glowside1.GetComponent<SpriteRenderer>().enabled = false;
        glowside2.GetComponent<SpriteRenderer>().enabled = false;
        glowside3.GetComponent<SpriteRenderer>().enabled = false;
      
        //generate a random number between 0 - 2
        RandomRoll = Random.Range(0, 3);
        Debug.Log(RandomRoll);

        // activate the 2x popup
        doublepoints.SetActive(true);

        // game is over 
       gameover = true;
        
       // add the colours you have hit in total
        PlayerPrefs.SetInt("greenhittotal", greenhittotal + greenhit);
        PlayerPrefs.SetInt("bluehittotal", bluehittotal + bluehit);
        PlayerPrefs.SetInt("purplehittotal", purplehittotal + purplehit);
        PlayerPrefs.SetInt("yellowhittotal", yellowhittotal + yellowhit);
    
        // calculate the amount of joltz from the laps
        joltz = laps * 10;
        LapAmount.text = "Laps : " + laps;
       
        // set the total in the player prefs
        newjoltz = oldjoltz + joltz;
        PlayerPrefs.SetInt("myjoltz", newjoltz);
        PlayerPrefs.SetInt("colourshit", colourshit + colourshitnew);
        // totaljumps was loaded with the lifetime count in Start and increased on each tap, so it
        // is saved directly with nothing added to it.
        PlayerPrefs.SetInt("totaljumps", totaljumps);

        // add the score to the total amount 
        TotalScoreNew = score + TotalScore;
        PlayerPrefs.SetInt("LineTotal", TotalScoreNew);
        if(score > BestScore)
        {
            PlayerPrefs.SetInt("LineBest", score);
        }
        //change the highest score ever
        if (score > highestscoreever)
        {
            PlayerPrefs.SetInt("highestscoreever", score);
        }
        // if the score is more than the best score then make it the new best score
        if (score > BestScore)
        {
            PlayerPrefs.SetInt("LineBest", score);
        }
    }
}
