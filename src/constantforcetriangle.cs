/*
 * Runs one round of the triangle mode. Start loads saved stats from PlayerPrefs. Update waits for
 * the start button's intro flag, then lets taps move r2b2 between an outside and an inside lane
 * while a WaypointMover drives the path. Once colorTimer reaches 4 seconds, r2b2 takes a random
 * circle material and every line and glow is recoloured to match. Trigger hits decide the round: a
 * gate whose name differs from r2b2's material spends a bolt or ends the game, a matching gate
 * gives a colour effect, and a lap trigger scores and swaps spike prefabs. GameOver writes the
 * session's numbers back to PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;
using CnControls;
using MoreMountains.NiceVibrations;
using Tapdaq;
using UnityEngine.Purchasing;

public class constantforcetriangle : MonoBehaviour
{
    public float jumpHeight = 5f;

    public Vector2 jumpDirection = new Vector2(0, 1);

    public GameObject r2b2;

    public Rigidbody2D rb;

    bool canJump;

    public int score;

    public int TotalScore;

    public int AvgScore;

    public int BestScore;

    public int GamesPlayed;

    public int GamesPlayedNew;

    public int TotalScoreNew;

    public Text ScoreText;


    /// <summary>
    /// Filled in Start from Resources "triangle". Each lap instantiates a random entry from indices
    /// 0 to 4, so at least five prefabs are needed.
    /// </summary>
    public GameObject[] level1 = null;

    public Vector2 middleOfTheCircle;

    /// <summary>
    /// Holds at most one spike instance after each lap. On the first lap the count becomes 1 and
    /// nothing is removed. On later laps it reaches 2, and the older instance is destroyed and
    /// removed.
    /// </summary>
    public List<GameObject> SpikeList = null;


    public Material[] balls;


    /// <summary>
    /// Placement tag passed to AdManager in GameOver.
    /// </summary>
    private string vTag = "video";


    /// <summary>
    /// Seconds accumulated toward the next recolour. Reaching 4 recolours r2b2 and resets the timer
    /// to 0.
    /// </summary>
    public float colorTimer;

    /// <summary>
    /// Copy of r2b2's material name, refreshed on each recolour. The gate checks read the material
    /// name directly.
    /// </summary>
    public string ballColor;


    public Material ballTexture;

    /// <summary>
    /// Loaded from Resources "circle". The recolour picks an index from 0 to 3, so four materials
    /// are needed.
    /// </summary>
    public Material[] circleColor;

    public GameObject insideLine;

    public GameObject insideLine1;

    public GameObject insideLine2;

    public GameObject outsideLine;

    public GameObject outsideLine1;

    public GameObject outsideLine2;

    /// <summary>
    /// Three indicators. They light from index 2 down to 0 as boltCounter rises and go dark in the
    /// reverse order when a hit spends a bolt.
    /// </summary>
    public GameObject[] bolt;
    public Material boltOn;

    public Material boltOff;

    /// <summary>
    /// Stored shields, from 0 to 3. A green gate adds one. A wrong-colour gate removes one, or ends
    /// the game when the counter is 0.
    /// </summary>
    public int boltCounter;

    public GameObject activeSpikes;

    public int laps;

    WaypointMover waypointMover;


    /// <summary>
    /// Lane flags. After Start and after each tap, exactly one of inside and outside is true, which
    /// decides which tap branch runs.
    /// </summary>
    bool inside;
    bool outside;

    bool outside1;
    bool outside2;

    /// <summary>
    /// Offset set by OnTriggerStay2D from the current zone's tag. A tap adds it when moving inward
    /// and subtracts it when moving back out.
    /// </summary>
    public float jumpforceY;

    public float jumpforceX;

    bool left;

    bool right;

    bool bottom;

    public int oldjoltz;

    public int joltz;

    public int newjoltz;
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

    int highestscoreever;

    public Text LapAmount;

    public GameObject doublepoints;

    public int RandomRoll;

    /// <summary>
    /// Set only by GameOver. It stops tap handling in Update.
    /// </summary>
    public bool gameover = false;

    /// <summary>
    /// Set by FinishingIntro 0.4 s after the intro flag is seen. Until then the waypoint mover
    /// stays disabled and taps are ignored.
    /// </summary>
    bool gamestart = false;


    public GameObject cirlceCanvas;

    public GameObject gameoverCanvas;

    public GameObject startbutton;

    public GameObject maincamera;

    public GameObject glowside;

    public GameObject glowside1;

    public GameObject glowside2;


    public GameObject glowside3;

    Animator glowside1anim;


    Animator glowside2anim;

    Animator glowside3anim;

    Animator glowside4anim;

    /// <summary>
    /// Makes the soundtrack start once per round rather than every frame.
    /// </summary>
    public bool playmusiconetime = false;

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
    /// Becomes true half a second after gamestart, so taps in that first half second are ignored.
    /// </summary>
    public bool canClick = false;

    public Animator animtimer;

    public GameObject linetimer;

    public GameObject LapPopUp;

    // Use this for initialization
    void Start()

    {
        canClick = false;
        playmusiconetime = false;
        cirlceCanvas.SetActive(false);
        gameoverCanvas.SetActive(false);
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts every total at 0.
        colourshit = PlayerPrefs.GetInt("colourshit");
        totaljumps = PlayerPrefs.GetInt("totaljumps");

        oldjoltz = PlayerPrefs.GetInt("myjoltz");

        colourshit = PlayerPrefs.GetInt("colourshit");

        greenhittotal = PlayerPrefs.GetInt("greenhittotal");
        bluehittotal = PlayerPrefs.GetInt("bluehittotal");
        purplehittotal = PlayerPrefs.GetInt("purplehittotal");
        yellowhittotal = PlayerPrefs.GetInt("yellowhittotal");

        highestscoreever = PlayerPrefs.GetInt("highestscoreever");

        GamesPlayed = PlayerPrefs.GetInt("TriangleGamesPlayed");
        // The games-played count is saved as soon as the round starts, so a round counts even if
        // it never reaches GameOver. For example, a stored 5 leaves GamesPlayed at 5 and saves 6.
        GamesPlayedNew = GamesPlayed + 1;
        PlayerPrefs.SetInt("TriangleGamesPlayed", GamesPlayedNew);
        BestScore = PlayerPrefs.GetInt("TriangleBest");
        TotalScore = PlayerPrefs.GetInt("TriangleTotal");
        float horizontal = Input.GetAxis("Horizontal");
        jumpDirection.x = horizontal;



        // The round starts in the outside lane, so the first tap takes the inward branch.
        outside = true;
        inside = false;
        waypointMover = gameObject.GetComponent<WaypointMover>();


        // Renderer.material gives an instance whose name ends in " (Instance)". The gate checks
        // compare that name with gate object names such as "yellow (Instance)".
        ballTexture = r2b2.GetComponent<SpriteRenderer>().material;

        ScoreText.material = ballTexture;

        ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;

        balls = Resources.LoadAll<Material>("BallMaterials");
        
        circleColor= Resources.LoadAll<Material>("circle");
        SpikeList = new List<GameObject>();
        level1 = Resources.LoadAll<GameObject>("triangle");


        middleOfTheCircle = new Vector2(0f, 0f);
        score = 0;
        // Stays off until Update sees gamestart.
        waypointMover.enabled = false;
        // Four glow animators are cached for the flash that plays on every matching-gate hit.
        glowside1anim = glowside.GetComponent<Animator>();
        glowside2anim = glowside1.GetComponent<Animator>();
        glowside3anim = glowside2.GetComponent<Animator>();
        glowside4anim = glowside3.GetComponent<Animator>();

    }

    // Update is called once per frame

    void Update()

    {
        // While the intro flag stays true this starts a new FinishingIntro coroutine every frame,
        // and colorTimer only advances in this branch.
        if (startbutton.GetComponent<startthelevel>().gameintro==true)
        {
            backgroundmusic.Stop();

            StartCoroutine(FinishingIntro());
            gameoverCanvas.SetActive(true);
            cirlceCanvas.SetActive(true);
            r2b2.GetComponent<TrailRenderer>().material = ballTexture;
            ScoreText.text = "" + score;
            colorTimer += Time.deltaTime;

        }
        // While gamestart holds, each frame starts another preventspamming coroutine and
        // re-enables the mover. The first coroutine to finish sets canClick.
        if (gamestart == true)
        {
            
            StartCoroutine(preventspamming());
            waypointMover.enabled = true;
            r2b2.GetComponent<TrailRenderer>().material = ballTexture;
            ScoreText.text = "" + score;
        }
        // Starts the soundtrack on the first frame gamestart is true, then latches
        // playmusiconetime.
        if (playmusiconetime == false)
        {
            if (gamestart == true)
            {
                JoltzSoundTrack.Play();
                playmusiconetime = true;
            }
        }
        // The timer animation restarts from time 0 on layer 0. Every listed renderer then gets the
        // same ballTexture, so lines, glows, score text and the timer line match the colour the
        // gates are checked against.
        if (colorTimer >= 4f)
        {
            animtimer.Play("timer",0,0f);
            r2b2.GetComponent<SpriteRenderer>().material = circleColor[Random.Range(0,4)];
            colorTimer = 0;
            
            ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;

            ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
            insideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine1.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine2.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine1.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine2.GetComponent<SpriteRenderer>().material = ballTexture;

            ScoreText.material = ballTexture;

            glowside.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside1.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside2.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside3.GetComponent<SpriteRenderer>().material = ballTexture;
            linetimer.GetComponent<SpriteRenderer>().material = ballTexture;
        }
        // A tap from the outside lane jumps by (jumpforceX, jumpforceY) and switches to the inside
        // waypoints. Neither branch moves the ball after game over.
        if (Input.GetMouseButtonDown(0) && outside == true && gamestart == true && canClick == true && gameover == false)
        {
            MoveRight.Play();
            maincamera.GetComponent<CompleteCameraControllerTriangle>().shake = true;
            MMVibrationManager.Haptic(HapticTypes.LightImpact);

            totaljumps = totaljumps + 1;
            outside = false;
            inside = true;

            waypointMover.changeTheWaypoints("");
            // The new position is measured from this object's transform, not from r2b2's own. In a
            // "left" zone the offset is (0.5, 0), so an inward tap puts r2b2 0.5 to the right, and
            // the outward tap puts it 0.5 to the left.
            r2b2.transform.position = new Vector2(transform.position.x + jumpforceX, transform.position.y + jumpforceY);
        }
        else if (Input.GetMouseButtonDown(0) && inside == true && gamestart == true && canClick == true && gameover == false)
        {
            MoveLeft.Play();
            maincamera.GetComponent<CompleteCameraControllerTriangle>().shake = true;
            MMVibrationManager.Haptic(HapticTypes.LightImpact);

            totaljumps = totaljumps + 1;
            r2b2.transform.position = new Vector2(transform.position.x - jumpforceX, transform.position.y - jumpforceY);
            outside = true;
            inside = false;

            waypointMover.changeTheWaypointsBack("back");
        }
    }

    /// <summary>
    /// Update starts one of these on every intro frame, so several may finish. Each one writes the
    /// same values.
    /// </summary>
    IEnumerator FinishingIntro()
    {
        yield return new WaitForSeconds(0.4f);
        gamestart = true;
        maincamera.GetComponent<CompleteCameraControllerTriangle>().enabled = true;
    }
    IEnumerator preventspamming()
    {
        yield return new WaitForSeconds(.5f);
        canClick = true;
    }
    /// <summary>
    /// The zone tag picks the jump offset: "left" gives (0.5, 0), "right" (-0.5, 0), "bottom" (0,
    /// 0.35) and "nothing" zero. Any other tag keeps the previous offset.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "left")
        {
            jumpforceX = 0.5f;
            jumpforceY = 0;
        }

        else if (col.gameObject.tag == "right")
        {
            jumpforceX = -0.5f;
            jumpforceY = 0;
        }
        else if (col.gameObject.tag == "bottom")
        {
            jumpforceX = 0;
            jumpforceY = 0.35f;
        }
        else if (col.gameObject.tag == "nothing")
        {
            jumpforceX = 0;
            jumpforceY = 0;
        }
    }
    /// <summary>
    /// The checks run in this order: wrong-colour gate, lap, then matching gates by name. A
    /// "Finish" gate whose name matches the material but is not one of the four names does nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name != col.name)
        {
            maincamera.GetComponent<CompleteCameraControllerTriangle>().shake = true;
            // With no bolts, r2b2 is hidden and its collider turned off before GameOver. Otherwise
            // the highest lit bolt goes dark and the counter drops by one; for example, 2 turns
            // off bolt[1] and becomes 1.
            if (boltCounter == 0)
            {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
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
                // The collider is turned off for half a second after a hit so the same gate cannot
                // trigger twice; yellow() turns it back on.
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(yellow(.5f));
                boltCounter = 0;
            }
            else if (boltCounter == 2)
            {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);

                bolt[1].GetComponent<SpriteRenderer>().material = boltOff;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(yellow(.5f));
                boltCounter = 1;
            }
            else if (boltCounter == 3)
            {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);

                bolt[0].GetComponent<SpriteRenderer>().material = boltOff;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(yellow(.5f));
                boltCounter = 2;
            }
        }
        else if (col.gameObject.tag == "lap")
        {
            // LapIncrease is called only while score is 0 to 5 before this lap's increment, so it
            // runs on at most six laps.
            if (score < 6)
            {
                waypointMover.LapIncrease("New Lap");
            }

            score = score + 1;
            ScoreText.text = score + "";
            laps = laps + 1;
            // Each new spike prefab is placed at the world origin.
            SpikeList.Add(Instantiate(level1[Random.Range(0, 5)], new Vector2(0, 0), Quaternion.identity));

            if (SpikeList.Count >= 2)
            {
                Destroy(SpikeList[0]);
                SpikeList.RemoveAt(0);
            }
        }
        else if(col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name =="yellow (Instance)")
        {
            //yellow do a rotation turn
            audioyellow.Play();
            MMVibrationManager.Haptic(HapticTypes.Success);
            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);
            colourshitnew = colourshitnew + 1;
            yellowhit = yellowhit + 1;

            // Reverses the mover, and the same half-second collider pause used for hits is
            // applied.
            waypointMover.ReverseDirection();
            r2b2.GetComponent<CircleCollider2D>().enabled = false;
            StartCoroutine(yellow(.5f));
        }
        else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "blue (Instance)")
        {
            // A blue gate is worth a point and a lap, like the lap trigger, and shows LapPopUp for
            // half a second.
            audioblue.Play();

            StartCoroutine(blue(.5f));
            MMVibrationManager.Haptic(HapticTypes.Success);
            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);
            colourshitnew = colourshitnew + 1;
            bluehit = bluehit + 1;
            score = score + 1;
            ScoreText.text = score + "";
            laps = laps + 1;
        }
        else if(col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "purple (Instance)")
        {
            // The soundtrack pitch drops to 0.7 for the one second that purple() keeps the mover
            // slowed. Purple is the only colour gate with no sound effect.
            JoltzSoundTrack.GetComponent<AudioSource>().pitch = .7f;
            MMVibrationManager.Haptic(HapticTypes.Success);
            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);
            purplehit = purplehit + 1;
            colourshitnew = colourshitnew + 1;

            StartCoroutine(purple(1f));
        }
        else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "green (Instance)")
        {
            audiogreen.Play();
            MMVibrationManager.Haptic(HapticTypes.Success);
            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);

            // Bolts light from bolt[2] down to bolt[0]. At 3, nothing happens: no bolt lights,
            // green() is not started, so the green counters are not bumped, and the collider stays
            // on.
            if (boltCounter == 0)
            {
                bolt[2].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                boltCounter = 1;
                StartCoroutine(green(.5f));
            }
            else if (boltCounter == 1)
            {
                bolt[1].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(green(.5f));
                boltCounter = 2;
            }
            else if (boltCounter == 2)
            {
                bolt[0].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(green(.5f));
                boltCounter = 3;
            }
        }



    }

    /// <summary>
    /// Shared by wrong-colour hits and yellow gates. It only turns r2b2's collider back on after
    /// the delay.
    /// </summary>
    IEnumerator yellow(float time)
    {

        yield return new WaitForSeconds(time);
        r2b2.GetComponent<CircleCollider2D>().enabled = true;
    }
    /// <summary>
    /// Shows the lap pop-up for the given time, then hides it.
    /// </summary>
    IEnumerator blue(float time)
    {
        LapPopUp.SetActive(true);
        yield return new WaitForSeconds(time);
            LapPopUp.SetActive(false);
    }
    /// <summary>
    /// Slows the mover, waits, then restores pitch and normal speed. A second purple hit within the
    /// second starts another one, overlapping the first.
    /// </summary>
    IEnumerator purple(float time)
    {
        waypointMover.slowDownTime("back");
        yield return new WaitForSeconds(time);
        JoltzSoundTrack.GetComponent<AudioSource>().pitch = 1f;
        waypointMover.normalTime("forward");
    }
    /// <summary>
    /// Green counters are also bumped here, so only a green gate starts it.
    /// </summary>
    IEnumerator green(float time)
    {
        colourshitnew = colourshitnew + 1;
        greenhit = greenhit + 1;
        yield return new WaitForSeconds(time);
        r2b2.GetComponent<CircleCollider2D>().enabled = true;
    }
    public void GameOver()
    {
        LapPopUp.SetActive(false);
        // The ad condition uses the count from before this round's increment, so it is met on
        // rounds where the stored count was 0, 3, 6 and so on, provided a video is ready.
        if (AdManager.IsVideoReady(vTag))
        {
            if (GamesPlayed % 3 == 0)
            {
                AdManager.ShowVideo(vTag);
            }
           
        }
        linetimer.GetComponent<SpriteRenderer>().enabled = false;

        audiodeath.Play();

        JoltzSoundTrack.Stop();
        glowside.GetComponent<SpriteRenderer>().enabled = false;
        glowside1.GetComponent<SpriteRenderer>().enabled = false;
        glowside2.GetComponent<SpriteRenderer>().enabled = false;
        glowside3.GetComponent<SpriteRenderer>().enabled = false;

        doublepoints.SetActive(true);

        // Camera.main is used here, while the rest of the class uses the maincamera field.
        Camera.main.GetComponent<CompleteCameraControllerTriangle>().shake = false;
        gameover = true;

        // Each saved total is the value loaded in Start plus this round's count, so totals saved
        // elsewhere during the round would be overwritten.
        PlayerPrefs.SetInt("greenhittotal", greenhittotal + greenhit);
        PlayerPrefs.SetInt("bluehittotal", bluehittotal + bluehit);
        PlayerPrefs.SetInt("purplehittotal", purplehittotal + purplehit);
        PlayerPrefs.SetInt("yellowhittotal", yellowhittotal + yellowhit);
        // Ten joltz per lap are added to the saved balance; for example, 7 laps adds 70.
        joltz = laps * 10;
        newjoltz = oldjoltz + joltz;
        LapAmount.text = "Laps : " + laps;
        PlayerPrefs.SetInt("myjoltz", newjoltz);
        PlayerPrefs.SetInt("colourshit", colourshit + colourshitnew);
        PlayerPrefs.SetInt("totaljumps", totaljumps);

        TotalScoreNew = score + TotalScore;
        PlayerPrefs.SetInt("TriangleTotal", TotalScoreNew);

        // The best score is only updated by a strictly higher score.
        if (score > BestScore)
        {
            PlayerPrefs.SetInt("TriangleBest", score);
        }
        if (score > highestscoreever)
        {
            PlayerPrefs.SetInt("highestscoreever", score);
        }
        if (score > BestScore)
        {
            PlayerPrefs.SetInt("TriangleBest", score);
        }
    }
}
