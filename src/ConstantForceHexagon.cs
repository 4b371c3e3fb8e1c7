/*
 * Runs one round of a ball-on-a-hexagon game. Start loads saved counters from PlayerPrefs and
 * looks up components. Update holds play back until the intro ends, recolors the ball every four
 * seconds, and on each click moves the ball between the outside and inside track. The trigger
 * callbacks set the jump offset for the side being touched, count laps, swap spike layouts and
 * react to colored gates: a matching color gives that color's effect, while a mismatch spends a
 * stored bolt or ends the round. GameOver adds this round's counters to the saved totals, and
 * short coroutines undo timed effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tapdaq;
using MoreMountains.NiceVibrations;
public class ConstantForceHexagon : MonoBehaviour {

    public GameObject r2b2;
    public Rigidbody2D rb;
    private bool canJump;
    public int score;
    public int TotalScore;
    public int AvgScore;
    public int BestScore;
    public int GamesPlayed;
    public int GamesPlayedNew;
    public int TotalScoreNew;
    public Text ScoreText;
    public GameObject[] level1;
    /// <summary>
    /// Set to the origin in Start, which is also where lap layouts are spawned.
    /// </summary>
    public Vector2 middleOfTheCircle;
    public List<GameObject> SpikeList;
    public Material[] balls;
     /// <summary>
     /// Advances only in frames where the start button's gameintro flag is true; reaching 4 seconds
     /// triggers a recolor and resets it to zero.
     /// </summary>
     public float colorTimer;

    public string ballColor;

    public float jumpHeight = 5;
    public Vector2 jumpDirection = new Vector2(0, 1);
    public Material ballTexture;

    public Material [] circleColor;
    public GameObject insideLine;
    public GameObject insideLine2;
    public GameObject insideLine3;
    public GameObject insideLine4;
    public GameObject insideLine5;
    public GameObject outsideLine;
    public GameObject outsideLine2;
    public GameObject outsideLine3;
    public GameObject outsideLine4;
    public GameObject outsideLine5;

    public GameObject [] bolt;
    public Material boltOn;
    public Material boltOff;
    /// <summary>
    /// Number of lit bolts, from 0 to 3. Green gates light them in the order bolt[2], bolt[1],
    /// bolt[0], and mismatched gates switch them off in the reverse order; a mismatch at 0 ends the
    /// round.
    /// </summary>
    public int boltCounter;
    public GameObject activeSpikes;
    public int laps;

    WaypointMover waypointMover;
    /// <summary>
    /// Exactly one of inside and outside is true; it picks which click branch runs and so the
    /// direction of the next jump.
    /// </summary>
    private bool inside;
    private bool outside;

    /// <summary>
    /// Offset from this object's position at which a jump places the ball, kept current by
    /// OnTriggerStay2D.
    /// </summary>
    public float jumpforceY;
    public float jumpforceX;

    private bool left;
    private bool right;
    private bool bottom;
    private bool top;

    private string vTag = "video";

   
     /// <summary>
     /// oldjoltz is the saved balance, joltz is this round's earnings and newjoltz is their sum,
     /// written back in GameOver.
     /// </summary>
     public int oldjoltz;
     public int joltz;
    public int newjoltz;

     int gamesplayed;
    int newgamesplayed;

    int highestlapnew;
     int averagelapnew;
    int totaljumps;
    int totaljumpsnew;

    /// <summary>
    /// Each counter pair holds a saved total loaded in Start and this round's count, and the two
    /// are summed when the round ends.
    /// </summary>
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
    /// <summary>
    /// Set only in GameOver, to 0, 1 or 2, since the integer Random.Range excludes its upper bound.
    /// </summary>
    public int RandomRoll;
    public bool gameover;

    /// <summary>
    /// Set by FinishingIntro; until then clicks, the mover and the soundtrack stay off.
    /// </summary>
    private bool gamestart;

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
    /// Ensures the soundtrack's Play is called only once per round, not every frame.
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
    /// Stays false until 0.35 s after gamestart is first seen, so an early tap cannot jump.
    /// </summary>
    public bool canClick;

    public Animator animtimer;

    public GameObject line;
    public GameObject LapPopUp;
    // Use this for initialization
        void Start() {

        // Both canvases stay hidden until the intro flag shows them in Update.
        canClick = false;

        playmusiconetime = false;

        cirlceCanvas.SetActive(false);
        gameoverCanvas.SetActive(false);


        // A key that was never saved reads as 0, so a first-ever round starts every total from
        // zero.
        colourshit = PlayerPrefs.GetInt("colourshit");
        totaljumps = PlayerPrefs.GetInt("totaljumps");
        oldjoltz = PlayerPrefs.GetInt("myjoltz");
        colourshit = PlayerPrefs.GetInt("colourshit");
        greenhittotal = PlayerPrefs.GetInt("greenhittotal");
        bluehittotal = PlayerPrefs.GetInt("bluehittotal");
        purplehittotal = PlayerPrefs.GetInt("purplehittotal");
        yellowhittotal = PlayerPrefs.GetInt("yellowhittotal");
        highestscoreever = PlayerPrefs.GetInt("highestscoreever");

        // The games-played count is raised and saved when the round starts, so GamesPlayed holds
        // the count before this round; GameOver uses it to space out ads.
        GamesPlayed = PlayerPrefs.GetInt("HexagonGamesPlayed");
        GamesPlayedNew = GamesPlayed + 1;
        PlayerPrefs.SetInt("HexagonGamesPlayed", GamesPlayedNew);

        BestScore = PlayerPrefs.GetInt("HexagonBest");
        TotalScore = PlayerPrefs.GetInt("HexagonTotal");

        float h = Input.GetAxis("Horizontal");

        jumpDirection.x = h;

        outside = true;
        inside = false;

        // The mover stays disabled below until gamestart, so the ball does not move during the
        // intro.
        waypointMover = gameObject.GetComponent<WaypointMover>();

        ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
        ScoreText.material = ballTexture;

        // Gate matching compares the ball's material name with the gate's object name.
        ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;
        // circleColor supplies the materials picked by the recolor in Update.
        balls = Resources.LoadAll<Material>("BallMaterials");
        circleColor = Resources.LoadAll<Material>("circle");

        SpikeList = new List<GameObject>(); 
        // The lap trigger spawns level1 entries at indices 0 to 4, so the "hexagon" folder needs
        // at least five prefabs.
        level1 = Resources.LoadAll<GameObject>("hexagon");
        middleOfTheCircle = new Vector2(0, 0);
        score = 0;

        waypointMover.enabled = false;

        // The four side animators are cached so every matched gate can restart the same "glow"
        // clip.
        glowside1anim = glowside.GetComponent<Animator>();
        glowside2anim = glowside1.GetComponent<Animator>();
        glowside3anim = glowside2.GetComponent<Animator>();
        glowside4anim = glowside3.GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {


        // This runs every frame while gameintro is true, so a new FinishingIntro coroutine starts
        // each frame; gamestart becomes true 0.4 s after the first one.
        if (startbutton.GetComponent<startthelevel>().gameintro == true) {
            backgroundmusic.Stop();
            StartCoroutine(FinishingIntro());
            gameoverCanvas.SetActive(true);
            cirlceCanvas.SetActive(true);
            r2b2.GetComponent<TrailRenderer>().material = ballTexture;

            ScoreText.text = string.Empty + score;
            colorTimer += Time.deltaTime;
        }

        // In every frame after the start, a new preventspamming coroutine is started and the mover
        // re-enabled; the first of those coroutines sets canClick 0.35 s later.
        if (gamestart == true) {
            StartCoroutine(preventspamming());
            waypointMover.enabled = true;
            r2b2.GetComponent<TrailRenderer>().material = ballTexture;
            ScoreText.text = string.Empty + score;
        }

        if (playmusiconetime == false && gamestart == true) {
            JoltzSoundTrack.Play();
            playmusiconetime = true;
        }
        // The recolor picks circleColor index 0 to 3 and copies the ball's material to the lines,
        // glows, track line and score. Reading renderer.material gives a per-renderer copy that
        // Unity names with " (Instance)", which is the form the gate names in OnTriggerEnter2D are
        // compared against.
        if (colorTimer >= 4f)
        {
            r2b2.GetComponent<SpriteRenderer>().material = circleColor[Random.Range(0, 4)];
            colorTimer = 0;
            ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;
            ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
            insideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine2.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine3.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine4.GetComponent<SpriteRenderer>().material = ballTexture;
            insideLine5.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine2.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine3.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine4.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine5.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside1.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside2.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside3.GetComponent<SpriteRenderer>().material = ballTexture;
            line.GetComponent<SpriteRenderer>().material = ballTexture;
            ScoreText.material = ballTexture;
        }

        // The position is measured from this object, not the ball. For example, with this object
        // at x = 2 on a "left" side (jumpforceX = -0.35), the ball is placed at x = 1.65.
        if (Input.GetMouseButtonDown(0) && outside == true && gamestart == true && canClick == true && gameover == false)
        {

            MoveRight.Play();

         
                maincamera.GetComponent<CompleteCameraController>().shake = true;

                MMVibrationManager.Haptic(HapticTypes.LightImpact);

                totaljumps = totaljumps + 1;
                outside = false;
                inside = true;
                waypointMover.changeTheWaypoints(string.Empty);

                r2b2.transform.position = new Vector2(transform.position.x + jumpforceX, transform.position.y + jumpforceY);



        } else if (Input.GetMouseButtonDown(0) && inside == true && gamestart == true && canClick == true && gameover == false)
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
    /// Many copies may be started during the intro; each sets the same flags after 0.4 s, so the
    /// extra copies change nothing further.
    /// </summary>
    IEnumerator FinishingIntro()

    {
        
        yield return new WaitForSeconds(.4f);
        gamestart = true;
        maincamera.GetComponent<CompleteCameraController>().enabled = true;
    }

    IEnumerator preventspamming()
    {
        yield return new WaitForSeconds(.35f);
        canClick = true;
    }

    /// <summary>
    /// Runs each physics step while a side zone is overlapped. The straight sides use 0.35 sideways
    /// and the bottom uses 0.3 up, while the two diagonal sides use 0.25 on both axes; an unlisted
    /// tag leaves the last offset in place.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "left") {

            jumpforceX = -.35f;
            jumpforceY = 0f;

        } else if (col.gameObject.tag == "lefttop") {

            jumpforceX = -.25f;
            jumpforceY = -.25f;

        } else if (col.gameObject.tag == "bottom")
        {

            jumpforceX = 0f;
            jumpforceY = .3f;

        } else if (col.gameObject.tag == "righttop")
        {

            jumpforceX = .25f;
            jumpforceY = -.25f;

        } else if (col.gameObject.tag == "right")
        {

            jumpforceX = .35f;
            jumpforceY = 0f;

        }
    }

    /// <summary>
    /// The branches are checked in order: a gate with a mismatched color, then a lap line, then a
    /// gate whose name matches the ball color and one of four color names.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
       
        if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name != col.name)
        {
            maincamera.GetComponent<CompleteCameraController>().shake = true;
            // With no bolts left, the ball is hidden and its collider switched off before the
            // round ends, so no further triggers are handled for it.
            if (boltCounter == 0) {
                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
                r2b2.GetComponent<TrailRenderer>().enabled = false;
                r2b2.GetComponent<SpriteRenderer>().enabled = false;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;

                GameOver();

            } else if (boltCounter == 1) {

                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                bolt[2].GetComponent<SpriteRenderer>().material = boltOff;
                // The collider is turned off briefly so the same gate cannot hit again while the
                // ball is still overlapping it; yellow() turns it back on after the delay.
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(yellow(.5f));
                
                boltCounter = 0;

            } else if (boltCounter == 2) {

                audiohit.Play();
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                bolt[1].GetComponent<SpriteRenderer>().material = boltOff;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(yellow(.5f));
                boltCounter = 1;

            } else if (boltCounter == 3) {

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

           
            // The score is read before its increment, so LapIncrease is called only for the first
            // ten laps.
            if (score < 10) {
                waypointMover.LapIncrease("New Lap");

            }

            score++;
            

            ScoreText.text = score + string.Empty;
            
                laps++;
            

            // A random layout from indices 0 to 4 is spawned at the origin. Once the list holds
            // two, the older layout is destroyed, so only the newest layout stays in the scene.
            SpikeList.Add(Instantiate(level1[Random.Range(0, 5)], new Vector2(0, 0), Quaternion.identity));

            if (SpikeList.Count >= 2)
            {
                
                Destroy(SpikeList[0]);
                SpikeList.RemoveAt(0);



            }
        }

       
        else if ((col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name) && col.name == "yellow (Instance)")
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

            StartCoroutine(yellow(.5f));


        } else if ((col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name) && col.name == "blue (Instance)")
        {

            audioblue.Play();
            StartCoroutine(blue(.5f));
            MMVibrationManager.Haptic(HapticTypes.Success);

            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);

            colourshitnew = colourshitnew + 1;
            bluehit = bluehit + 1;

            score++;
            ScoreText.text = score + string.Empty;

            laps++;


        } else if ((col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name) && col.name == "purple (Instance)")

        {

           

            JoltzSoundTrack.GetComponent<AudioSource>().pitch = .7f;

            MMVibrationManager.Haptic(HapticTypes.Success);

            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);

            purplehit = purplehit + 1;
            colourshitnew = colourshitnew + 1;
            StartCoroutine(purple(1.0f));

        } else if ((col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name) && col.name == "green (Instance)")

        {

          
            audiogreen.Play();
            MMVibrationManager.Haptic(HapticTypes.Success);

            glowside1anim.Play("glow", -1, 0f);
            glowside2anim.Play("glow", -1, 0f);
            glowside3anim.Play("glow", -1, 0f);
            glowside4anim.Play("glow", -1, 0f);

            if (boltCounter == 0) {

                bolt[2].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                boltCounter = 1;
                StartCoroutine(green(.5f));

            } else if (boltCounter == 1) {

                bolt[1].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(green(.5f));
                boltCounter = 2;

            } else if (boltCounter == 2) {

                bolt[0].GetComponent<SpriteRenderer>().material = boltOn;
                r2b2.GetComponent<CircleCollider2D>().enabled = false;
                StartCoroutine(green(.5f));
                boltCounter = 3;
            }

        }



       

        
    }

    /// <summary>
    /// Turns the ball's collider back on after the delay; this is shared by matched yellow gates
    /// and spent bolts.
    /// </summary>
    IEnumerator yellow(float time)

    {
        yield return new WaitForSeconds(time);

        r2b2.GetComponent<CircleCollider2D>().enabled = true;
    }

    /// <summary>
    /// Shows the lap pop-up for the given time; GameOver also hides it in case the round ends while
    /// it is still showing.
    /// </summary>
    IEnumerator blue(float time)

    {
        LapPopUp.SetActive(true);
        yield return new WaitForSeconds(time);

        LapPopUp.SetActive(false);
    }

    /// <summary>
    /// Slows the mover, then after the delay restores the soundtrack pitch to 1 and the normal
    /// speed.
    /// </summary>
    IEnumerator purple(float time) {

        waypointMover.slowDownTime("back");
        yield return new WaitForSeconds(time);
        JoltzSoundTrack.GetComponent<AudioSource>().pitch = 1f;
        waypointMover.normalTime("forward");
    }

    /// <summary>
    /// The green counters go up before the wait, so a hit is counted even if the round ends during
    /// the delay.
    /// </summary>
    IEnumerator green(float time) {

        colourshitnew = colourshitnew + 1;
        greenhit = greenhit + 1;
        yield return new WaitForSeconds(time);

        r2b2.GetComponent<CircleCollider2D>().enabled = true;
    }

    /// <summary>
    /// Called from OnTriggerEnter2D when a mismatched gate is hit with no bolts left.
    /// </summary>
    public void GameOver()
    {
        LapPopUp.SetActive(false);
        // GamesPlayed is the count before this round, so an ad is offered in rounds where that
        // count is 0, 3, 6 and so on, and only if a video is ready.
        if (AdManager.IsVideoReady(vTag)&& GamesPlayed % 3 == 0){
            AdManager.ShowVideo(vTag);
        }

        audiodeath.Play();

        JoltzSoundTrack.Stop();

        glowside.GetComponent<SpriteRenderer>().enabled = false;
        glowside1.GetComponent<SpriteRenderer>().enabled = false;
        glowside2.GetComponent<SpriteRenderer>().enabled = false;
        glowside3.GetComponent<SpriteRenderer>().enabled = false;
        // Afterwards the double-points object is shown.
        RandomRoll = Random.Range(0, 3);
        doublepoints.SetActive(true);
        line.GetComponent<SpriteRenderer>().enabled = false;
        Camera.main.GetComponent<CompleteCameraController>().shake = false;
        gameover = true;


        // Each color's saved total gains this round's hits. The totals loaded in Start are not
        // updated here, so a second GameOver in the same round would write from the same base.
        PlayerPrefs.SetInt("greenhittotal", greenhittotal + greenhit);


        PlayerPrefs.SetInt("bluehittotal", bluehittotal + bluehit);


        PlayerPrefs.SetInt("purplehittotal", purplehittotal + purplehit);


        PlayerPrefs.SetInt("yellowhittotal", yellowhittotal + yellowhit);

        // Joltz are ten per lap, and blue gates count as laps. For example, 7 lap lines plus 2
        // blue gates give 9 laps and 90 joltz.
        joltz = laps * 10;
        LapAmount.text = "Laps : " + laps;
        newjoltz = oldjoltz + joltz;
        PlayerPrefs.SetInt("myjoltz", newjoltz);
        PlayerPrefs.SetInt("colourshit", colourshit + colourshitnew);
        // totaljumps was loaded from the saved value and raised on each jump, so it is written
        // back as it stands.
        PlayerPrefs.SetInt("totaljumps", totaljumps);

        TotalScoreNew = score + TotalScore;
        PlayerPrefs.SetInt("HexagonTotal", TotalScoreNew);



        // The best score is written only when beaten; an equal score leaves it unchanged.
        if (score > BestScore)
        {
            PlayerPrefs.SetInt("HexagonBest", score);
        }
        if (score > highestscoreever)
        {
            PlayerPrefs.SetInt("highestscoreever", score);
        }

        if (score > BestScore)
        {
            PlayerPrefs.SetInt("HexagoBest", score);
        }
    }

}
