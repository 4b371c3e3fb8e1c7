/*
 * Runs one round of a tap game in which the r2b2 object is carried along waypoints by a
 * WaypointMover, and each tap jumps it between an outer and an inner lane. Trigger contacts with
 * coloured gates, lap markers and side zones drive the score, a shield count of lit bolts, and
 * sound, haptic and glow effects. Start loads saved totals from PlayerPrefs and counts the
 * session. Update waits for the start button's intro flag, enables movement and taps after two
 * short delays, and recolours r2b2 and the track every four seconds. A gate whose name differs
 * from r2b2's current material costs a bolt or ends the round, and GameOver adds this round's
 * counts to the saved totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;
public class constantForceSquare : MonoBehaviour
{
	public GameObject r2b2;
	public Rigidbody2D rb;
	public float jumpHeight = 5f;
	bool canJump;
	public int score;
	public int TotalScore;
	public int AvgScore;
	public int BestScore;
	public int GamesPlayed;
	public int GamesPlayedNew;
	public int TotalScoreNew;

	public Text ScoreText;
	public GameObject[] level1;
	public Vector2 middleOfTheCircle, jumpDirection = new Vector2(0f, 1f);
	public List<GameObject> SpikeList;
	public Material[] balls;
	public float colorTimer = 0;
	public string ballColor;
	public Material ballTexture;
	public Material[] circleColor;
	public GameObject insideLine;
	public GameObject insideLine2;
	public GameObject insideLine3;
	public GameObject insideLine4;
	public GameObject outsideLine;
	public GameObject outsideLine2;
	public GameObject outsideLine3;
	public GameObject outsideLine4;
	public GameObject[] bolt;
	public Material boltOn;
	public Material boltOff;
	/// <summary>
	/// Number of lit bolt icons, from 0 to 3. Green gates raise it, wrong-colour hits lower it, and
	/// a wrong-colour hit at 0 ends the round. bolt needs at least three entries, which are lit
	/// from index 2 down to 0.
	/// </summary>
	public int boltCounter = 0;
	public GameObject activeSpikes;
	public int laps;
	WaypointMover waypointMover;
	/// <summary>
	/// Lane flags: exactly one is true after Start, and each accepted tap swaps them. The current
	/// pair decides which jump and which waypoint change the next tap makes.
	/// </summary>
	bool inside = false,outside=false;
	/// <summary>
	/// Offset added to this object's position when a tap jumps r2b2. OnTriggerStay2D overwrites
	/// both values with the current side zone's numbers.
	/// </summary>
	public float jumpforceY = 4;
	public float jumpforceX = 4;
	bool left = false, right = false, bottom = false, top = false;
	public int oldjoltz,joltz,newjoltz;
	private int gamesplayed, newgamesplayed, highestlapnew, averagelapnew, totaljumps, totaljumpsnew, colourshit, colourshitnew, greenhit, greenhittotal, bluehit, bluehittotal, purplehit, purplehittotal, yellowhit, yellowhittotal, highestscoreever;
	public Text LapAmount;
	public GameObject doublepoints;
	public int RandomRoll;
	public bool gameover=false;
	bool gamestart = false;
	public GameObject cirlceCanvas, gameoverCanvas, startbutton,maincamera, glowside, glowside1, glowside2, glowside3, LapPopUp;
	Animator glowside1anim, glowside2anim, glowside3anim, glowside4anim;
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
	public bool canClick;
	public Animator animtimer;
	public GameObject linetimer;
	string vTag = "video";
	// Use this for initialization
	void Start()
	{
		canClick = false;
		playmusiconetime = false;
		cirlceCanvas.SetActive(false);
		gameoverCanvas.SetActive(false);
		// PlayerPrefs.GetInt returns 0 for a key that was never saved, so on a first run every
		// loaded total starts at zero.
		colourshit = PlayerPrefs.GetInt("colourshit");
		totaljumps = PlayerPrefs.GetInt("totaljumps");
		oldjoltz = PlayerPrefs.GetInt("myjoltz");
		colourshit = PlayerPrefs.GetInt("colourshit");
		greenhittotal= PlayerPrefs.GetInt("greenhittotal");
		bluehittotal= PlayerPrefs.GetInt("bluehittotal");
		purplehittotal = PlayerPrefs.GetInt("purplehittotal");
		yellowhittotal= PlayerPrefs.GetInt("yellowhittotal");
		highestscoreever= PlayerPrefs.GetInt("highestscoreever");


		 // The game count is raised as soon as the scene starts, not at game over. GamesPlayed
		 // keeps the value from before this increment, and GameOver's ad check uses that value.
		 GamesPlayed = PlayerPrefs.GetInt("SquareGamesPlayed");
		 GamesPlayedNew = GamesPlayed + 1;
		PlayerPrefs.SetInt("SquareGamesPlayed", GamesPlayedNew);


		 BestScore = PlayerPrefs.GetInt("SquareBest");
		 TotalScore = PlayerPrefs.GetInt("SquareTotal");
		float horizon = Input.GetAxis("Horizontal");
		jumpDirection.x = horizon;

		outside = true;
		inside = false;
		waypointMover = gameObject.GetComponent<WaypointMover>();
		ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
		ScoreText.material = ballTexture;
		ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;
		balls = Resources.LoadAll<Material>("BallMaterials");
		circleColor = Resources.LoadAll<Material>("circle");
		SpikeList = new List<GameObject>();

		level1 = Resources.LoadAll<GameObject>("square");

		middleOfTheCircle = new Vector2(0f, 0f);
		score = 0;
		// Movement stays off until Update sees gamestart.
		waypointMover.enabled = false;

		glowside1anim = glowside.GetComponent<Animator>();
		glowside2anim = glowside1.GetComponent<Animator>();
		glowside3anim = glowside2.GetComponent<Animator>();
		glowside4anim = glowside3.GetComponent<Animator>();

	    }



    // Update is called once per frame
    void Update()
	{
        // While the start button's intro flag is set, both canvases are shown and FinishingIntro
        // sets gamestart 0.4 s later. colorTimer advances only inside this branch, so the colour
        // cycle runs only while that flag stays true.
        if (startbutton.GetComponent<startthelevel>().gameintro == true)
        {
			backgroundmusic.Stop();
			StartCoroutine(FinishingIntro());
			gameoverCanvas.SetActive(true);
			cirlceCanvas.SetActive(true);

			r2b2.GetComponent<TrailRenderer>().material = ballTexture;



			ScoreText.text = "" + score;

			colorTimer = colorTimer + Time.deltaTime;


		}
		// canClick becomes true 0.35 s after this branch begins running, so taps are refused for a
		// short time after gamestart.
		if (gamestart==true)
        {
			StartCoroutine(preventspamming());
			waypointMover.enabled = true;
			r2b2.GetComponent<TrailRenderer>().material = ballTexture;
			ScoreText.text = "" + score;
		
		}
		// playmusiconetime makes the soundtrack start once, on the first frame that gamestart is
		// true.
		if (playmusiconetime==false)
        {
            if (gamestart==true)
            {
				JoltzSoundTrack.Play();
				playmusiconetime = true;
            }
        }
		// Integer Random.Range(0, 4) returns 0 to 3, so circleColor needs at least four materials,
		// and the pick may equal the current colour. The new material is read back from r2b2's
		// renderer and copied to every track piece, the score text and the timer line. Gates are
		// later matched against this material by name.
		if (colorTimer >= 4)
		{
			animtimer.Play("timer", 0, 0.0f);
			r2b2.GetComponent<SpriteRenderer>().material = circleColor[Random.Range(0, 4)];
			colorTimer = 0;
			ballColor = r2b2.GetComponent<SpriteRenderer>().material.name;

			ballTexture = r2b2.GetComponent<SpriteRenderer>().material;
			insideLine.GetComponent<SpriteRenderer>().material = ballTexture;
			insideLine2.GetComponent<SpriteRenderer>().material = ballTexture;
			insideLine3.GetComponent<SpriteRenderer>().material = ballTexture;
			insideLine4.GetComponent<SpriteRenderer>().material = ballTexture;
			outsideLine.GetComponent<SpriteRenderer>().material = ballTexture;
			outsideLine2.GetComponent<SpriteRenderer>().material = ballTexture;
			outsideLine3.GetComponent<SpriteRenderer>().material = ballTexture;
			outsideLine4.GetComponent<SpriteRenderer>().material = ballTexture;
			glowside.GetComponent<SpriteRenderer>().material = ballTexture;
			glowside1.GetComponent<SpriteRenderer>().material = ballTexture;
			glowside2.GetComponent<SpriteRenderer>().material = ballTexture;
			glowside3.GetComponent<SpriteRenderer>().material = ballTexture;
			ScoreText.material = ballTexture;
			linetimer.GetComponent<SpriteRenderer>().material = ballTexture;
			colorTimer = 0;
		}

		// Taps count only while the game has started, is not over, and the spam delay has passed.
		// The else-if matters: the first branch flips outside to false and inside to true, so a
		// plain second if would jump r2b2 straight back in the same frame.
		if (Input.GetMouseButtonDown(0) && outside == true && gamestart==true && canClick==true && gameover==false)
		{
			MoveRight.Play();
			maincamera.GetComponent<CompleteCameraControllerTriangle>().shake = true;
			MMVibrationManager.Haptic(HapticTypes.LightImpact);
			totaljumps = totaljumps + 1;

			outside = false;
			inside = true;
			waypointMover.changeTheWaypoints("clockwise");
			// The jump lands at this object's position plus the side offset. For example, in a
			// "left" zone the offset is (0.37, 0), so the outward tap places r2b2 0.37 to the
			// right, and the inward tap below subtracts the same offset.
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
	/// gamestart and the camera controller are switched on 0.4 s after this coroutine starts.
	/// </summary>
	IEnumerator FinishingIntro()
    {
		yield return new WaitForSeconds(0.4f);
		gamestart=true;
		maincamera.GetComponent<CompleteCameraControllerTriangle>().enabled=true;
	}

	IEnumerator preventspamming()
	{

		yield return new WaitForSeconds(0.35f);
		canClick = true;
	}

	/// <summary>
	/// Runs on each physics step while r2b2 overlaps a zone, and the zone's tag sets the jump
	/// offset. In a "nothing" zone the offset is zero, so taps there still swap lanes and waypoints
	/// but do not move r2b2. Any other tag leaves the last offset in place.
	/// </summary>
	void OnTriggerStay2D(Collider2D col)
	{

		if (col.gameObject.tag == "left")
		{
			jumpforceX = 0.37f;
			jumpforceY = 0f;
		}

		else if (col.gameObject.tag == "right")
		{
			jumpforceX = -0.4f;
			jumpforceY = 0f;

		}

		else if (col.gameObject.tag == "bottom")
		{
			jumpforceX = 0f;
			jumpforceY = 0.35f;

		}
		else if (col.gameObject.tag == "nothing")
		{
			jumpforceX = 0f;
			jumpforceY = 0f;
		}
		else if (col.gameObject.tag == "top")
		{
			jumpforceX = 0f;
			jumpforceY = -0.4f;

		}
	}
	/// <summary>
	/// Branch order matters: a Finish trigger whose name differs from r2b2's current material is a
	/// wrong-colour hit, and it is checked before the matching-colour cases. Unity gives an
	/// instanced renderer material the suffix " (Instance)", so gate names are compared with
	/// strings such as "yellow (Instance)". A matching Finish trigger with any other name does
	/// nothing.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{

		if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name != col.name)
		{
			maincamera.GetComponent<CompleteCameraControllerTriangle>().shake = true;
			// Trace starting from boltCounter 2: a wrong hit turns bolt[1] off and leaves 1. The
			// next turns bolt[2] off and leaves 0, and the one after that ends the round.
			if (boltCounter == 0)
			{ 
			
				audiohit.Play();
				MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
				// Hiding r2b2 and disabling its collider stops any further triggers before
				// GameOver runs.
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

				// The ball's collider is off for 0.5 seconds so the same obstacle cannot trigger
				// again while the ball is still inside it. The yellow coroutine turns it back on.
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

      else  if (col.gameObject.tag == "lap")
	    {

			score = score + 1;
			ScoreText.text = "" + score;
			laps = laps + 1;
			// LapIncrease is called only when this lap brings score to a value from 1 through 5;
			// later laps do not call it.
			if (score < 6)
			{
				waypointMover.LapIncrease("New Lap");
			}




			// Random.Range(0, 5) picks prefab 0 to 4, so the square folder must hold at least five
			// prefabs. Once a second spawn is in the list, the older one is destroyed, so at most
			// one spawned layout stays alive.
			SpikeList.Add(Instantiate(level1[Random.Range(0, 5)], new Vector2(0, 0), Quaternion.identity));
            if (SpikeList.Count >= 2)
            {

				Destroy(SpikeList[0]);
				
				SpikeList.RemoveAt(0);

			}






		}
		else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "yellow (Instance)" )
		{



			// A matching yellow gate reverses the waypoint direction and uses the same 0.5 s
			// collider pause as a lost bolt.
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
		else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "blue (Instance)")
		{
			// A matching blue gate scores like a lap marker, raising both score and laps. It
			// spawns no new layout, does not call LapIncrease, and shows the lap pop-up for 0.5 s.
			// The collider is not paused.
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
			ScoreText.text = "" + score;

			laps = laps + 1;




		}
		else if (col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer>().material.name == col.name && col.name == "purple (Instance)")
		{
			
			// Pitch 0.7 lasts for the one second that the purple coroutine waits.
			JoltzSoundTrack.GetComponent<AudioSource>().pitch=0.7f;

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

			// Green lights one more bolt, filling bolt[2], then bolt[1], then bolt[0]. At
			// boltCounter 3 no branch runs, so the collider is not paused and the colour and green
			// counts are not raised.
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
    IEnumerator blue(float time)
    {
    
		LapPopUp.SetActive(true);
		yield return new WaitForSeconds(time);
		LapPopUp.SetActive(false);
	}
	IEnumerator yellow(float time)
	{
	
		yield return new WaitForSeconds(time);
		r2b2.GetComponent<CircleCollider2D>().enabled = true;
	}
	/// <summary>
	/// Slows the mover, waits, then restores soundtrack pitch 1 and normal movement, in that order.
	/// </summary>
	IEnumerator purple(float time)
	{
		waypointMover.slowDownTime("back");
		 yield return new WaitForSeconds(time);

		JoltzSoundTrack.GetComponent<AudioSource>().pitch = 1f;
		waypointMover.normalTime("forward");
	}
	/// <summary>
	/// This also counts a colour hit, so only a green gate calls it.
	/// </summary>
	IEnumerator green(float time)
	{
		colourshitnew = colourshitnew + 1;
		greenhit = greenhit + 1;
		yield return new WaitForSeconds(time);
		r2b2.GetComponent<CircleCollider2D>().enabled = true;
	}
	/// <summary>
	/// Called only from a wrong-colour hit while no bolts are lit. Each saved total is written as
	/// the loaded value plus this round's count.
	/// </summary>
	public void GameOver()
	{
		LapPopUp.SetActive(false);

		if (Tapdaq.AdManager.IsVideoReady(vTag))
		{
			// An ad plays only when one is ready and the pre-increment game count is a multiple of
			// 3. Stored counts of 0, 3 or 6 show it; 1, 2 or 4 do not.
			if (GamesPlayed % 3 == 0)
			{
				Tapdaq.AdManager.ShowVideo(vTag);
			}

		}
		linetimer.GetComponent<SpriteRenderer>().enabled = false;
		audiodeath.Play();
		JoltzSoundTrack.Stop();

		glowside.GetComponent<SpriteRenderer>().enabled = false;
		glowside1.GetComponent<SpriteRenderer>().enabled = false;
		glowside2.GetComponent<SpriteRenderer>().enabled = false;
		glowside3.GetComponent<SpriteRenderer>().enabled = false;

		// The integer range gives 0, 1 or 2.
		RandomRoll = Random.Range(0, 3);
		doublepoints.SetActive(true);

		Camera.main.GetComponent<CompleteCameraControllerTriangle>().shake = false;
		gameover = true;
		PlayerPrefs.SetInt("greenhittotal", greenhittotal + greenhit);
		PlayerPrefs.SetInt("bluehittotal", bluehittotal + bluehit);
		PlayerPrefs.SetInt("purplehittotal", purplehittotal + purplehit);
		PlayerPrefs.SetInt("yellowhittotal", yellowhittotal + yellowhit);

		// Each lap is worth 10. A round with 7 laps, counting lap markers plus blue gates, adds 70
		// to the saved myjoltz.
		joltz = laps * 10;

		newjoltz = oldjoltz + joltz;

		LapAmount.text = "Laps : " + laps;


		PlayerPrefs.SetInt("myjoltz", newjoltz);
		PlayerPrefs.SetInt("colourshit", colourshit + colourshitnew);
		// Taps add directly to the loaded totaljumps, so it is saved as it is. The colour and hit
		// counts are instead summed with their loaded totals here.
		PlayerPrefs.SetInt("totaljumps", totaljumps);
		 TotalScoreNew = score + TotalScore;
		PlayerPrefs.SetInt("SquareTotal", TotalScoreNew);








	
		// SquareBest and highestscoreever are separate keys. Each is overwritten only when this
		// round's score is strictly higher, so a tie keeps the old value.
		if (score > BestScore)
		{
			PlayerPrefs.SetInt("SquareBest", score);
		}
		if (score > highestscoreever)
		{
			PlayerPrefs.SetInt("highestscoreever", score);
		}
		if (score > BestScore)
		{
			PlayerPrefs.SetInt("SquareBest", score);
		}
	}
}
