/*
 * Runs one round of a diamond-track game. The ball follows a WaypointMover, and each tap swaps it
 * between an outer and an inner track. Trigger hits on "Finish" objects are judged by whether the
 * ball's material name matches the object's name: a mismatch spends a shield bolt or ends the run,
 * and a match grants a color effect. Start loads the saved stats from PlayerPrefs and counts the
 * game as played. Update waits for the start button's intro flag, then turns on movement, music
 * and input after short delays. Lap triggers raise the score and swap in a random spike layout,
 * and GameOver writes this run's counters back as running totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
public class ConstantForceDiamond : MonoBehaviour
{
    public GameObject r2b2;
    public Rigidbody2D rb;
    private bool canJump;
    public int score = 0;
    public int TotalScore = 0;
    public int AvgScore = 0;
    public int BestScore = 0;
    public int GamesPlayed = 0;
    /// <summary>
    /// Holds the stored games-played count plus one, which Start writes back as soon as the scene
    /// loads.
    /// </summary>
    public int GamesPlayedNew = 0;
    public int TotalScoreNew = 0;
    public Text ScoreText;
    public GameObject[] level1;
    public Vector2 middleOfTheCircle;
    public List<GameObject> SpikeList;
    public Material[] balls;
    /// <summary>
    /// Grows by frame time only while the start button's intro flag is true. Update recolors the
    /// ball when it reaches 4 and then resets it to 0.
    /// </summary>
    public float colorTimer;
    public string ballColor;
    public Material ballTexture;
    public Material[] circleColor;
    public GameObject insideLine;
    public GameObject insideLine1;
    public GameObject insideLine2;
    public GameObject insideLine3;
    public GameObject outsideLine;
    public GameObject outsideLine1;
    public GameObject outsideLine2;
    public GameObject outsideLine3;
    public GameObject[] bolt;
    public Material boltOn;
    public Material boltOff;
    /// <summary>
    /// Counts the lit shield bolts, from 0 to 3. Green matches light bolt[2], then bolt[1], then
    /// bolt[0], and mismatched hits turn them off in reverse order.
    /// </summary>
    public int boltCounter = 0;
    public GameObject activeSpikes;
    public int laps;
    WaypointMover waypointMover;
    /// <summary>
    /// Exactly one of inside and outside is true after Start, and each accepted tap flips both.
    /// </summary>
    bool inside = false;
    bool outside = false;
    /// <summary>
    /// The X and Y jump offsets are set by OnTriggerStay2D from the tag of the side being touched,
    /// and Update adds or subtracts them from this object's position.
    /// </summary>
    public float jumpforceY;
    string vTag = "video";
    public float jumpforceX;
    public float jumpHeight = 5;
    public Vector2 jumpDirection = new Vector2(0, 1);
    bool left = false, right = false, bottom = false, top = false;
    /// <summary>
    /// The saved currency is read in Start, and GameOver stores oldjoltz plus the laps times 10 as
    /// newjoltz.
    /// </summary>
    public int oldjoltz;
    public int joltz;
    public int newjoltz;
    /// <summary>
    /// The "...total" fields hold values loaded in Start, and the matching fields without "total"
    /// count this run only. GameOver saves their sums.
    /// </summary>
    int gamesplayed;
    int newgamesplayed;
    int highestlapnew;
    int averagelapnew;
    int totaljumps;
    int totaljumpsnew;
    int colourshit;
    int colourshitnew;
    int greenhit;
    int greenhittotal;
    int bluehit;
    int bluehittotal;
    int purplehit;
    int purplehittotal;
    int yellowhit;
    int yellowhittotal;
    public Text LapAmount;
    private int highestscoreever;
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
    /// <summary>
    /// Makes sure the soundtrack's Play is called only once per scene load, even though gamestart
    /// stays true every frame after that.
    /// </summary>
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
    /// <summary>
    /// Becomes true 0.35 s after gamestart, so taps are ignored until then.
    /// </summary>
    public bool canClick = false;
    public Animator animtimer;
    public GameObject line;
    public GameObject LapPopUp;
    /// <summary>
    /// Reads the persisted stats; a missing key reads as 0 from PlayerPrefs.GetInt. The
    /// games-played count is raised here, at load time, not at game over.
    /// </summary>
    void Start()
    {
        canClick = false;
        playmusiconetime = false;
        cirlceCanvas.SetActive(false);
        gameoverCanvas.SetActive(false);
        colourshit = PlayerPrefs.GetInt("colourshit");
        totaljumps = PlayerPrefs.GetInt("totaljumps");
        oldjoltz = PlayerPrefs.GetInt("myjoltz");
        colourshit = PlayerPrefs.GetInt("colourshit");
        greenhittotal = PlayerPrefs.GetInt("greenhittotal");
        bluehittotal = PlayerPrefs.GetInt("bluehittotal");
        purplehittotal = PlayerPrefs.GetInt("purplehittotal");
        yellowhittotal = PlayerPrefs.GetInt("yellowhittotal");
        highestscoreever = PlayerPrefs.GetInt("highestscoreever");
        GamesPlayed = PlayerPrefs.GetInt("DiamondGamesPlayed");
        // With 5 stored, 6 is written back, but GamesPlayed stays 5 in memory, so GameOver's
        // every-third-game check uses the count before the increment.
        GamesPlayedNew = GamesPlayed + 1;
        highestscoreever = PlayerPrefs.GetInt("highestscoreever");
        PlayerPrefs.SetInt("DiamondGamesPlayed", GamesPlayedNew);
        BestScore = PlayerPrefs.GetInt("DiamondBest");
        TotalScore = PlayerPrefs.GetInt("DiamondTotal");
        float horizontalInput = Input.GetAxis("Horizontal");
        jumpDirection.x = horizontalInput;
        // The ball starts on the outer track, so the first tap takes the outside-to-inside branch.
        outside = true;
        inside = false;
        waypointMover = gameObject.GetComponent<WaypointMover>();
        ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
        ScoreText.material = ballTexture;
        ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;
        // circleColor needs at least 4 materials and level1 at least 5 prefabs, because the
        // integer Random.Range calls below pick indices 0 to 3 and 0 to 4.
        balls = Resources.LoadAll<Material>("BallMaterials");
        circleColor = Resources.LoadAll<Material>("circle");
        SpikeList = new List<GameObject>();
        level1 = Resources.LoadAll<GameObject>("diamond");
        middleOfTheCircle = new Vector2(0, 0);
        score = 0;
        // The mover stays off until Update sees gamestart.
        waypointMover.enabled = false;
        glowside1anim = glowside.GetComponent<Animator>();
        glowside2anim = glowside1.GetComponent<Animator>();
        glowside3anim = glowside2.GetComponent<Animator>();
        glowside4anim = glowside3.GetComponent<Animator>();


    }
    void Update()
    {
        // While the intro flag stays set, this starts a new FinishingIntro every frame and stops
        // the menu music. gamestart turns true 0.4 s after the first one.
        if (startbutton.GetComponent<startthelevel>().gameintro == true)
        {
            backgroundmusic.Stop();
            StartCoroutine(FinishingIntro());
            gameoverCanvas.SetActive(true);
            cirlceCanvas.SetActive(true);
            r2b2.GetComponent<TrailRenderer>().material = ballTexture;
            ScoreText.text = string.Empty + score;
            colorTimer += Time.deltaTime;
        }
        // While gamestart is true, every frame starts another preventspamming coroutine and
        // re-enables the mover. Only the first of these coroutines changes anything, when it sets
        // canClick.
        if (gamestart)
        {
            StartCoroutine(preventspamming());
            waypointMover.enabled = true;
            r2b2.GetComponent<TrailRenderer>().material = ballTexture;
            ScoreText.text = string.Empty + score;
        }
        if (!playmusiconetime)
        {
            if (gamestart)
            {
                JoltzSoundTrack.Play();
                playmusiconetime = true;
            }
        }
        // Random.Range(0, 4) with ints excludes 4, so one of the first four circle materials is
        // picked. The ball's material name then decides which Finish objects count as a match in
        // OnTriggerEnter2D.
        if (colorTimer >= 4f)
        {

                r2b2.GetComponent<SpriteRenderer>().material = circleColor[UnityEngine.Random.Range(0, 4)];
                colorTimer = 0;

            ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;
            ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
            // Every track line, glow side and the score text take the ball's new material, so they
            // all show the same color as the ball.
            insideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine1.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine2.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine3.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine1.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine2.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine3.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside1.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside2.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside3.GetComponent<SpriteRenderer>().material = ballTexture;
            line.GetComponent<SpriteRenderer>().material = ballTexture;
            ScoreText.material = ballTexture;
        }
        // Tapping jumps between tracks. Both ways are blocked after game over.
        if (Input.GetMouseButtonDown(0) && outside && gamestart && canClick && !gameover)
        {
            MoveRight.Play();
            maincamera.GetComponent<CompleteCameraControllerTriangle>().shake = true;
            MMVibrationManager.Haptic(HapticTypes.LightImpact);
            totaljumps = totaljumps + 1;
            outside = false;
            inside = true;
            waypointMover.changeTheWaypoints("");
            // The offset is taken from this object's position, not the ball's own. At a "left"
            // side the offsets are (-0.42, 0.4), so going outward puts the ball at x-0.42, y+0.4,
            // and the return branch uses x+0.42, y-0.4.
            r2b2.transform.position = new Vector2(transform.position.x + jumpforceX, transform.position.y + jumpforceY);
        }
        else if (Input.GetMouseButtonDown(0) && inside && gamestart && canClick && !gameover)
        {
            MoveLeft.Play();
            maincamera.GetComponent<CompleteCameraControllerTriangle>().shake = true;
            MMVibrationManager.Haptic(HapticTypes.LightImpact);
            totaljumps = totaljumps + 1;
            r2b2.transform.position = new Vector2(transform.position.x - jumpforceX, transform.position.y - jumpforceY);
            outside = true;
            inside = false;
            // Moving back to the outer track subtracts the offsets and switches the mover to its
            // "back" waypoints.
            waypointMover.changeTheWaypointsBack("back");
        }

    }
    /// <summary>
    /// Sets gamestart 0.4 s after it is started and enables the camera controller, which Update's
    /// start block relies on.
    /// </summary>
    IEnumerator FinishingIntro()
    {
        yield return new WaitForSeconds(0.4f);
        gamestart = true;
        maincamera.GetComponent<CompleteCameraControllerTriangle>().enabled = true;

    }
    /// <summary>
    /// Delays input after the round starts so that early taps do nothing.
    /// </summary>
    IEnumerator preventspamming()
    {
        yield return new WaitForSeconds(0.35f);
        canClick = true;
    }
    /// <summary>
    /// Runs on every physics step while the ball overlaps a side trigger. It keeps the jump offsets
    /// in line with the side currently touched, and an unknown tag leaves the last values
    /// unchanged. "righttop" and "right" use the same offsets.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "left")
        {
            jumpforceX = -0.42f;
            jumpforceY = 0.4f;
        }
        else if (col.gameObject.tag == "lefttop")
        {
            jumpforceX = -0.42f;
            jumpforceY = -0.4f;
        }
        else if (col.gameObject.tag == "bottom")
        {
            jumpforceX = 0.42f;
            jumpforceY = 0.4f;
        }
        else if (col.gameObject.tag == "righttop")
        {
            jumpforceX = 0.42f;
            jumpforceY = -0.4f;
        }
        else if (col.gameObject.tag == "right")
        {
            jumpforceX = 0.42f;
            jumpforceY = -0.4f;
        }
    }
    /// <summary>
    /// The branches are checked in order: a mismatched Finish, then a lap, then a Finish matching
    /// one of four color names. A matching Finish with any other name does nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name != col.name)
        {
            maincamera.GetComponent<CompleteCameraControllerTriangle>().shake = true;
            // With no bolts lit, the hit ends the run. Otherwise the highest lit bolt is turned
            // off and the count drops by one; for example, 2 turns bolt[1] off and leaves 1.
            if (boltCounter == 0)
            {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
                // The ball's trail, sprite and collider are hidden before GameOver, so it
                // disappears and stops triggering.
                r2b2.GetComponent<TrailRenderer>().enabled = false;
                r2b2.GetComponent<SpriteRenderer>().enabled = false;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                GameOver();
            }
            else if (boltCounter == 1)
            {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                bolt[2].GetComponent<SpriteRenderer>().material = boltOff;
                // The collider stays off for 0.5 s until yellow() turns it back on, so one
                // obstacle can't take several bolts.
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

            // The mover's lap increase runs only while score is below 10. Blue matches also raise
            // score, so they bring this limit closer as well.
            if (score < 10)
            {
                waypointMover.LapIncrease("New Lap");
            }
            score = score + 1;
            ScoreText.text = score + string.Empty;
            laps = laps + 1;
            // A random layout from level1[0..4] is placed at the origin. On the first lap the list
            // holds one item and nothing is destroyed; from the second lap on, the oldest is
            // destroyed, so only the newest layout stays.
            SpikeList.Add(Instantiate(level1[UnityEngine.Random.Range(0, 5)], new Vector2(0, 0), Quaternion.identity));
            if (SpikeList.Count >= 2)
            {
                Destroy(SpikeList[0]);
                SpikeList.RemoveAt(0);
            }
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
            r2b2.GetComponent<CircleCollider2D>().enabled = false;
            StartCoroutine(yellow(0.5f));
            waypointMover.ReverseDirection();
        }
        else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "blue (Instance)")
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
            StartCoroutine(purple(1f));
            //hit the purple
        }
        else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "green (Instance)")
        {
            audiogreen.Play();
            MMVibrationManager.Haptic(HapticTypes.Success);
            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);
            // At 3 bolts no branch runs, so a green hit only plays its sound, vibration and glow.
            // It is also not counted, because green() is where the counters go up.
            if (boltCounter == 0)
            {
                bolt[2].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                boltCounter = 1;
                StartCoroutine(green(0.5f));
            }
            else if (boltCounter == 1)
            {
                bolt[1].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(green(0.5f));
                boltCounter = 2;
            }


            else if (boltCounter == 2)
            {
                bolt[0].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(green(0.5f));
                boltCounter = 3;
            }
        }
    }
    /// <summary>
    /// Turns the ball's collider back on. It ends both yellow matches and bolt-spending hits.
    /// </summary>
    IEnumerator yellow(float time)
    {

        yield return new WaitForSeconds(time);
        r2b2.GetComponent<CircleCollider2D>().enabled = true;

    }
    IEnumerator blue(float time)
    {
        LapPopUp.SetActive(true);
        yield return new WaitForSeconds(time);
        LapPopUp.SetActive(false);

    }
    /// <summary>
    /// Calls the mover's slow-down right away, then restores the pitch and the normal speed once
    /// the wait is over.
    /// </summary>
    IEnumerator purple(float time)
    {
        waypointMover.slowDownTime("back");
        yield return new WaitForSeconds(time);
        JoltzSoundTrack.GetComponent<AudioSource>().pitch = 1f;
        waypointMover.normalTime("forward");
    }
    /// <summary>
    /// StartCoroutine runs the code up to the first yield at once, so both counters rise as soon as
    /// the green hit happens. Only the collider waits for the delay.
    /// </summary>
    IEnumerator green(float time)
    {
        colourshitnew = colourshitnew + 1;
        greenhit = greenhit + 1;
        yield return new WaitForSeconds(time);
        r2b2.GetComponent<CircleCollider2D>().enabled = true;
    }
    /// <summary>
    /// Ends the run: effects and glow are hidden, the lap count is shown, and every counter is
    /// saved. It starts no coroutine and resets no fields.
    /// </summary>
    public void GameOver()
    {
        LapPopUp.SetActive(false);
        // GamesPlayed is the count before this game's increment. A stored 3 passes the test
        // because 3 % 3 is 0, and so does the first game ever, with 0.
        if (Tapdaq.AdManager.IsVideoReady(vTag) && GamesPlayed % 3 == 0)
        {
            Tapdaq.AdManager.ShowVideo(vTag);
        }
        audiodeath.Play();
        JoltzSoundTrack.Stop();
        glowside.GetComponent<SpriteRenderer>().enabled = false;
        glowside1.GetComponent<SpriteRenderer>().enabled = false;
        glowside2.GetComponent<SpriteRenderer>().enabled = false;
        glowside3.GetComponent<SpriteRenderer>().enabled = false;
        doublepoints.SetActive(true);
        Camera.main.GetComponent<CompleteCameraControllerTriangle>().shake = false;
        gameover = true;
        LapAmount.text = "Laps : " + laps;
        line.GetComponent<SpriteRenderer>().enabled = false;
        // Each total is the value loaded in Start plus this run's hits; for example, 7 stored and
        // 2 this run saves 9.
        PlayerPrefs.SetInt("greenhittotal", greenhittotal + greenhit);
        PlayerPrefs.SetInt("bluehittotal", bluehittotal + bluehit);
        PlayerPrefs.SetInt("purplehittotal", purplehittotal + purplehit);
        PlayerPrefs.SetInt("yellowhittotal", yellowhittotal + yellowhit);
        // A run of 4 laps earns 40; with 100 already saved, 140 is stored.
        joltz = laps * 10;
        newjoltz = oldjoltz + joltz;
        PlayerPrefs.SetInt("myjoltz", newjoltz);
        PlayerPrefs.SetInt("colourshit", colourshit + colourshitnew);
        // totaljumps started from the stored value and was raised on each tap, so it is already
        // the full total.
        PlayerPrefs.SetInt("totaljumps", totaljumps);
        TotalScoreNew = score + TotalScore;
        PlayerPrefs.SetInt("DiamondTotal", TotalScoreNew);
        // The bests are compared with the values loaded in Start, so a new value is stored only
        // when this run's score beats them.
        if (score > BestScore)
        {
            PlayerPrefs.SetInt("DiamondBest", score);
        }
        if (score > highestscoreever)
        {
            PlayerPrefs.SetInt("highestscoreever", score);
        }
        if (score > BestScore)
        {
            PlayerPrefs.SetInt("DiamondBest", score);
        }

    }


}
