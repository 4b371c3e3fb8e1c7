/*
 * Moves an object around a circle, cycles the ball's colour, reacts to coloured gates and lap
 * markers, and saves running statistics to PlayerPrefs when the run ends. Start loads the stored
 * totals and the material and prefab sets from Resources. Update waits for the start button's
 * startthelevel.gameintro flag, then runs FinishingIntro, which sets gamestart after 0.4 seconds.
 * From then on, Update advances the orbit angle, recolours the ball every four seconds, and flips
 * the orbit radius on each tap. OnTriggerEnter2D changes speed, direction, score and the bolt
 * shield count. When an unshielded hit happens it calls GameOver, which adds this run's counts to
 * the stored ones.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;

public class constantForceScript : MonoBehaviour
{


    public GameObject r2b2;

    public Rigidbody2D rb;
    
    /// <summary>
    /// Captured from the transform in Start; the orbit offset is added to it, so the circle is
    /// centred where the object began, not at middleOfTheCircle.
    /// </summary>
    private Vector2 _centre;
    /// <summary>
    /// Radians. Sin feeds x and Cos feeds y, so angle 0 is straight above the centre and a growing
    /// angle moves clockwise.
    /// </summary>
    private float _angle;
    /// <summary>
    /// Radians per second, and its sign is the direction of travel. At 0.5 one full lap takes about
    /// 2π/0.5 ≈ 12.6 seconds.
    /// </summary>
    private float RotateSpeed = 0.5f;

    /// <summary>
    /// Switches between 6.2 (outer track) and 5.7 (inner track) on each tap.
    /// </summary>
    float Radius = 6.2f;
    bool canJump = false;

    /// <summary>
    /// After Start, exactly one of these two flags is true; each tap swaps them and picks which
    /// radius comes next.
    /// </summary>
    bool touchingOutside;
    bool touchingInside;

    //move right when touch plane and touch again move left
    public int score;
    public int TotalScore = 0;
    public int AvgScore = 0;
    public int BestScore = 0;
    public int GamesPlayed = 0;
    public int GamesPlayedNew = 0;
    public int TotalScoreNew;
    public Text ScoreText;


    public GameObject[] level1;

    public Vector2 middleOfTheCircle;

    public List<GameObject> SpikeList = new List<GameObject>();



    int colorMode = 0;
    public Material[] balls;
    private bool oneTime = true;
    public float colorTimer;

    public string ballColor;
    public Material ballTexture;
    public Material[] circleColor;
    public GameObject insideLine;
    public GameObject outsideLine;

    bool infinite = false;
    public GameObject[] bolt;
    public Material boltOn;
    public Material boltOff;


    /// <summary>
    /// Shield charges from 0 to 3. A green gate adds one and a wrongly coloured gate removes one.
    /// Charge 1 is shown by bolt[2], charge 2 by bolt[1] and charge 3 by bolt[0].
    /// </summary>
    public int boltCounter;
    public GameObject activeSpikes;
    public int laps;
    bool roundStart = false;


    /// <summary>
    /// oldjoltz is the stored balance, joltz is this run's earnings and newjoltz is their sum,
    /// which GameOver saves.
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




    public bool gameover;
    public Text LapAmount;
    public GameObject doublepoints;
    public int RandomRoll;
    bool gamestart;
    bool gameintro;

    public GameObject cirlceCanvas;
    public GameObject gameoverCanvas;
    public GameObject startbutton;
    public GameObject maincamera;
    public GameObject retrybutton;

    public GameObject glowside;
    public GameObject glowside1;
    public GameObject glowside2;
    public GameObject glowside3;
    Animator glowside1anim;
    Animator glowside2anim;
    Animator glowside3anim;
    Animator glowside4anim;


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
    public GameObject line;
    public GameObject LapPopUp;
    

    string vTag = "video";

    // start the game

    void Start()
    {

        playmusiconetime = false;
        cirlceCanvas.SetActive(false);
        gameoverCanvas.SetActive(false);


        colourshit = PlayerPrefs.GetInt("colourshit");
        totaljumps = PlayerPrefs.GetInt("totaljumps");
     
      
        // The joltz balance is read once here, and GameOver writes back this value plus the run's
        // earnings.
        oldjoltz = PlayerPrefs.GetInt("myjoltz");

        colourshit = PlayerPrefs.GetInt("colourshit");
        greenhittotal = PlayerPrefs.GetInt("greenhittotal");
        bluehittotal = PlayerPrefs.GetInt("bluehittotal");
        purplehittotal = PlayerPrefs.GetInt("purplehittotal");
        yellowhittotal = PlayerPrefs.GetInt("yellowhittotal");

        // The games-played count is raised and saved as soon as the scene starts, so a run counts
        // even if it is never played. GamesPlayed keeps the value from before the increase, and
        // GameOver uses it to decide when to show ads.
        GamesPlayed = PlayerPrefs.GetInt("CircleGamesPlayed");
        GamesPlayedNew = GamesPlayed + 1;
        PlayerPrefs.SetInt("CircleGamesPlayed", GamesPlayedNew);

        BestScore = PlayerPrefs.GetInt("CircleBest");
        TotalScore = PlayerPrefs.GetInt("CircleTotal");
        highestscoreever = PlayerPrefs.GetInt("highestscoreever");

        // SpriteRenderer.material returns the renderer's own material instance. Its name is what
        // gets compared against gate object names in OnTriggerEnter2D.
        ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
        ScoreText.material = ballTexture;
        ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;
        balls = Resources.LoadAll<Material>("BallMaterials");
        // Update picks circleColor[Random.Range(0, 4)], so this folder must hold at least four
        // materials.
        circleColor = Resources.LoadAll<Material>("circle");
        SpikeList = new List<GameObject>();


        // Each lap spawns level1[Random.Range(0, 5)], so at least five prefabs must load from this
        // folder.
        level1 = Resources.LoadAll<GameObject>("sphere");

        middleOfTheCircle = new Vector2(0, 0);
        touchingOutside = true;

        score = 0;
        _centre = transform.position;
        glowside1anim = glowside.GetComponent<Animator>();
        glowside2anim = glowside1.GetComponent<Animator>();
        glowside3anim = glowside2.GetComponent<Animator>();
        glowside4anim = glowside3.GetComponent<Animator>();
    }

    void Update()
    {

        // Checks the other component's flag on every frame. The position and the colour timer are
        // updated only while this flag is true.
        if (startbutton.GetComponent<startthelevel>().gameintro == true)
        {

            backgroundmusic.Stop();
            gameoverCanvas.SetActive(true);
            cirlceCanvas.SetActive(true);
            StartCoroutine(FinishingIntro());
            // The angle 0 case worked through: offset is (0, Radius), so with Radius 6.2 the
            // object sits 6.2 units above _centre.
            Vector2 offset = new Vector2(Mathf.Sin(_angle), Mathf.Cos(_angle)) * Radius;
            transform.position = _centre + offset;

            colorTimer += Time.deltaTime;
        }
       
     


        // The angle only advances after FinishingIntro has set gamestart. Before that the object
        // stays at its starting spot on the circle.
        if (gamestart)
        {

            r2b2.GetComponent<TrailRenderer>().material = ballTexture;
            ScoreText.text = "" + score;
            _angle += RotateSpeed * Time.deltaTime;
        }
 


        // playmusiconetime starts false in Start, so the soundtrack begins once on the first frame
        // of play and is not restarted later.
        if(playmusiconetime == false && gamestart== true)
        {
            JoltzSoundTrack.Play();
            playmusiconetime = true;
        }

 

        // Fires once colorTimer reaches 4 seconds. Random.Range(0, 4) with int arguments excludes
        // the upper bound, so it picks index 0 to 3, and it may pick the current colour again.
        if (colorTimer >= 4)
        {
     
            // Restarts the timer animation at normalised time 0 so it starts over together with
            // the colour change.
            animtimer.Play("timer", 0, 0);
            r2b2.GetComponent<SpriteRenderer>().material = circleColor[Random.Range(0, 4)];
            ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;
            // The lines, glows, score text and trail all take the new material, so the on-screen
            // colour always matches the name used in gate checks.
            ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
            insideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            outsideLine.GetComponent<SpriteRenderer>().material = ballTexture;
            //glowing lines
            glowside.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside1.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside2.GetComponent<SpriteRenderer>().material = ballTexture;
            glowside3.GetComponent<SpriteRenderer>().material = ballTexture;


            //score colour
            ScoreText.material = ballTexture;


            line.GetComponent<SpriteRenderer>().material = ballTexture;
            colorTimer = 0;
          
          
        }


        // Taps only count after the intro and before game over. Each one swaps between the two
        // radii and adds one to the lifetime jump count.
        if (Input.GetMouseButtonDown(0) && gamestart == true && gameover == false)
            {

            //first time ball touched outside
            if (touchingOutside == true)
            {

                MoveRight.Play();
                maincamera.GetComponent<CompleteCameraController>().shake = true;
                MMVibrationManager.Haptic(HapticTypes.LightImpact);
                totaljumps = totaljumps + 1;
                Radius = 5.7f;
                touchingInside = true;
                touchingOutside = false;

            }
            else if (touchingInside == true)
            {
                MoveLeft.Play();
                maincamera.GetComponent<CompleteCameraController>().shake = true;
                MMVibrationManager.Haptic(HapticTypes.LightImpact);
                totaljumps = totaljumps + 1;
                
                Radius = 6.2f;
                touchingInside = false;
                touchingOutside = true;
            }

            }


     
           
        


    }




    /// <summary>
    /// Adds a 0.4-second delay between the intro flag and the start of play, and enables the camera
    /// controller at that moment.
    /// </summary>
    IEnumerator FinishingIntro()
    {
        yield return new WaitForSeconds(0.4f);

        gamestart = true;
        maincamera.GetComponent<CompleteCameraController>().enabled = true;


    }

    /// <summary>
    /// Branch order matters. A Finish gate whose name differs from the ball's material is caught
    /// first as a hit, and the last branch handles only matching gates.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name != col.name)
        {

                // With no charge the run ends. With charges, one is spent: its bolt icon is
                // switched off, and the collider is turned off for 0.5 seconds by yellow so the
                // same gate is not hit twice.
                if (boltCounter == 0)
                {
                    maincamera.GetComponent<CompleteCameraController>().shake = true;
                    audiohit.Play();
                    MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
                    // Hides the ball and disables its collider, so nothing more is triggered after
                    // the run ends.
                    r2b2.GetComponent<TrailRenderer>().enabled = false;
                    r2b2.GetComponent<SpriteRenderer>().enabled = false;
                    r2b2.GetComponent<CircleCollider2D>().enabled = false;
                    this.GameOver();
                  
                }
                else if (boltCounter == 1)
                {
                    maincamera.GetComponent<CompleteCameraController>().shake = true;
                    audiohit.Play();
                    MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                    bolt[2].GetComponent<SpriteRenderer>().material = boltOff;
                    r2b2.GetComponent<CircleCollider2D>().enabled = false;
                    StartCoroutine(yellow(0.5f));
                    boltCounter = 0;


                }
                else if (boltCounter == 2)
                {
                    maincamera.GetComponent<CompleteCameraController>().shake = true;
                    audiohit.Play();
                    MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                    bolt[1].GetComponent<SpriteRenderer>().material = boltOff;
                    r2b2.GetComponent<CircleCollider2D>().enabled = false;
                    StartCoroutine(yellow(0.5f));

                    boltCounter = 1;

                }
                else if (boltCounter == 3)
                {
                    maincamera.GetComponent<CompleteCameraController>().shake = true;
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

            //speed up

            if (Mathf.Sign(RotateSpeed) == 1 && score < 10)
            {
                Debug.Log("speed up");
                RotateSpeed += 0.1f;



            }
            else if (Mathf.Sign(RotateSpeed) == -1 && score < 10)
            {
                Debug.Log("speed up");
                RotateSpeed -= 0.1f;
       

            }
            else if (Mathf.Sign(RotateSpeed) == 1 && score > 30)
            {
                Debug.Log("speed up");
                RotateSpeed += 0.1f;
            

            }
            else if (Mathf.Sign(RotateSpeed) == -1 && score > 30)
            {
                Debug.Log("speed up");
                RotateSpeed -= 0.1f;
     

            }

            // score and laps rise together. Blue gates add one more to each.
            score = score + 1;
            ScoreText.text = score + "";





            laps = laps + 1;

            // Spawns a random layout at the world origin. Once two exist, the older one is
            // destroyed, so only the newest layout stays in the scene.
            SpikeList.Add(Instantiate(level1[Random.Range(0, 5)], middleOfTheCircle, Quaternion.identity));

            if (SpikeList.Count >= 2)
            {
                Destroy(SpikeList[0]);
                SpikeList.RemoveAt(0);


             

            }

           
        }
        else if (col.gameObject.tag == "Finish")
        {

            if (r2b2.GetComponent<SpriteRenderer>().material.name == col.name)
            {

                // Gate objects are told apart by their exact name string, which must match the
                // material instance name held by the ball.
                if (col.name == "yellow (Instance)")
                {

                    audioyellow.Play();
                    

                    //go back
                    if (Mathf.Sign(RotateSpeed) == 1)
                    {

                        // Reversing keeps the speed the same and flips the direction, for example
                        // 0.8 becomes -0.8.
                        RotateSpeed = -Mathf.Abs(RotateSpeed);

                    }
                    else if (Mathf.Sign(RotateSpeed) == -1)
                    {
                        RotateSpeed = Mathf.Abs(RotateSpeed);


                    }

                   


                    MMVibrationManager.Haptic(HapticTypes.Success);
                    glowside1anim.Play("glow", -1, 0f);
                    glowside2anim.Play("glow", -1, 0f);
                    glowside3anim.Play("glow", -1, 0f);
                    glowside4anim.Play("glow", -1, 0f);

                    //statistics
                    colourshitnew = colourshitnew + 1;

                    yellowhit = yellowhit + 1;



                    // Disables the collider for 0.5 seconds so the gate just passed is not counted
                    // again.
                    r2b2.GetComponent<CircleCollider2D>().enabled = false;
                    StartCoroutine(yellow(0.5f));

                }
                else if (col.name == "blue (Instance)")
                {
                    audioblue.Play();
                    StartCoroutine(blue(0.5f));





                    MMVibrationManager.Haptic(HapticTypes.Success);
                    glowside1anim.Play("glow", -1, 0f);
                    glowside2anim.Play("glow", -1, 0f);
                    glowside3anim.Play("glow", -1, 0f);
                    glowside4anim.Play("glow", -1, 0f);
                
                    //statistcis
                    colourshitnew = colourshitnew + 1;
                    bluehit = bluehit + 1;
                    //double points
                    score = score + 1;


                    ScoreText.text = score + "";
                    laps = laps + 1;
             

                }
                else if (col.name == "purple (Instance)")
                {
             
                    // Lowers the music pitch until the purple coroutine sets it back to 1 one
                    // second later.
                    JoltzSoundTrack.GetComponent<AudioSource>().pitch = .7f;


                    MMVibrationManager.Haptic(HapticTypes.Success);
                    glowside1anim.Play("glow", -1, 0f);
                    glowside2anim.Play("glow", -1, 0f);
                    glowside3anim.Play("glow", -1, 0f);
                    glowside4anim.Play("glow", -1, 0f);

                    //stats
                    purplehit = purplehit + 1;
                    colourshitnew = colourshitnew + 1;

                    //slow down
                    RotateSpeed -= 0.01f;
                   


                    Debug.Log("purple");
                    StartCoroutine(purple(1));



                }
                else if (col.name == "green (Instance)")
                {

                    audiogreen.Play();
                

                    MMVibrationManager.Haptic(HapticTypes.Success);
                    glowside1anim.Play("glow", -1, 0f);
                    glowside2anim.Play("glow", -1, 0f);
                    glowside3anim.Play("glow", -1, 0f);
                    glowside4anim.Play("glow", -1, 0f);

                    // A green gate adds a charge only at 0, 1 or 2. At 3 no branch runs, so the
                    // collider stays on and green is not started, which also means this hit is not
                    // counted in the statistics.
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


        }









    }
    /// <summary>
    /// Re-enables the collider after a yellow reversal or a lost shield so the gate just passed is
    /// not hit again.
    /// </summary>
    IEnumerator yellow(float time)
    {


        yield return new WaitForSeconds(time);
        r2b2.GetComponent<CircleCollider2D>().enabled = true;


    }

    /// <summary>
    /// Shows the lap pop-up for the given number of seconds. GameOver also hides it in case the run
    /// ends during that time.
    /// </summary>
    IEnumerator blue(float time)
    {


        LapPopUp.SetActive(true);

        yield return new WaitForSeconds(time);

        LapPopUp.SetActive(false);


    }

    /// <summary>
    /// Divides the speed by 1.5 at once, keeping the direction. After the wait, it adds 0.2 back in
    /// the current direction and restores the music pitch.
    /// </summary>
    IEnumerator purple(float time)
    {


        if (Mathf.Sign(RotateSpeed) == 1)
        {

            RotateSpeed = RotateSpeed / 1.5f;



        }
        else if (Mathf.Sign(RotateSpeed) == -1)
        {

            RotateSpeed = RotateSpeed / 1.5f;




        }



        yield return new WaitForSeconds(time);
        JoltzSoundTrack.GetComponent<AudioSource>().pitch = 1;
        if (Mathf.Sign(RotateSpeed) == 1)
        {

            RotateSpeed += 0.2f;



        }
        else if (Mathf.Sign(RotateSpeed) == -1)
        {

            RotateSpeed -= 0.2f;




        }





    }

    /// <summary>
    /// Counts the green hit as soon as it starts, then turns the collider back on after the delay.
    /// </summary>
    IEnumerator green(float time)
    {

        //stats
        colourshitnew = colourshitnew + 1;


        greenhit = greenhit + 1;




        yield return new WaitForSeconds(time);
        r2b2.GetComponent<CircleCollider2D>().enabled = true;


    }

    /// <summary>
    /// A video ad is shown only when one is ready and the pre-increment GamesPlayed is divisible by
    /// 3 (0, 3, 6, and so on).
    /// </summary>
    public void GameOver()
    {
        LapPopUp.SetActive(false);
        //lets implement ad for every 3rd game
     


        if (Tapdaq.AdManager.IsVideoReady(vTag) == true && GamesPlayed%3 == 0 )
        {
            Tapdaq.AdManager.ShowVideo(vTag);

        }
     

        audiodeath.Play();
        JoltzSoundTrack.Stop();
        line.GetComponent<SpriteRenderer>().enabled = false;
        glowside.GetComponent<SpriteRenderer>().enabled = false;
        glowside1.GetComponent<SpriteRenderer>().enabled = false;
        glowside2.GetComponent<SpriteRenderer>().enabled = false;
        glowside3.GetComponent<SpriteRenderer>().enabled = false;
        doublepoints.SetActive(true);
        LapAmount.text = "Laps : " + laps;
        gameover = true;

        // Each stored colour total becomes the value loaded in Start plus this run's count.
        PlayerPrefs.SetInt("greenhittotal", greenhittotal+greenhit);
        PlayerPrefs.SetInt("bluehittotal", bluehittotal + bluehit);
        PlayerPrefs.SetInt("purplehittotal", purplehittotal + purplehit);
        PlayerPrefs.SetInt("yellowhittotal", yellowhittotal + yellowhit);


        // Pays 10 joltz per lap, so 12 laps earn 120.
        joltz = laps*10;
        newjoltz = oldjoltz + joltz;

        PlayerPrefs.SetInt("myjoltz", newjoltz);
        Debug.Log( newjoltz);


        PlayerPrefs.SetInt("colourshit", colourshit+colourshitnew);
        // totaljumps was loaded in Start and increased in place, so it already holds the lifetime
        // total.
        PlayerPrefs.SetInt("totaljumps",totaljumps);
        TotalScoreNew = score + TotalScore;
        PlayerPrefs.SetInt("CircleTotal", TotalScoreNew);
        // Both records are written only when this run's score beats them. Otherwise the stored
        // values are left as they are.
        if (score > highestscoreever)
        {
            PlayerPrefs.SetInt("highestscoreever", score);
        }

        if (score > BestScore)
        {
            PlayerPrefs.SetInt("CircleBest", score);
        }

    

    }



}
