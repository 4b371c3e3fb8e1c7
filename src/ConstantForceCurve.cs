/*
 * Runs one round of a lap game in which a WaypointMover carries the player around a circuit and
 * each tap jumps the ball between an outside and an inside track. Start loads lifetime stats from
 * PlayerPrefs and counts this game as played. Update waits for the start button's intro flag, then
 * turns on movement and input, recolours the ball and track every four seconds, and handles taps.
 * The trigger callbacks pick the jump offset from the side zone the object is in, and react to
 * laps and coloured gates. GameOver ends play and adds the round's results to the stored totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.NiceVibrations;
using UnityEngine.SceneManagement;
public class ConstantForceCurve : MonoBehaviour {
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
	public GameObject[] level1;
	public Vector2 middleOfTheCircle;
	public float jumpHeight =5f;
	public List<GameObject> SpikeList;
	public Material[] balls;
	public float colorTimer;
	public string ballColor;
	public Material ballTexture;
	public Material[] circleColor;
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
	public GameObject insideCube;
	public GameObject outsideCube;
	public GameObject[] bolt;
	public Material boltOn;
	public Material boltOff;
	/// <summary>
	/// Number of lit bolts, from 0 to 3. Green gates add one and mismatched gates take one away; a
	/// mismatch at 0 ends the game.
	/// </summary>
	public int boltCounter;
	public GameObject activeSpikes;
	/// <summary>
	/// Laps for this round. Counted by lap triggers and blue gates, and converted into joltz at
	/// GameOver.
	/// </summary>
	public int laps;
	WaypointMover waypointMover;
	/// <summary>
	/// Together with outside, records which track the ball is on. Each tap flips both, so exactly
	/// one of them is true after Start.
	/// </summary>
	bool inside;
	bool outside;
	/// <summary>
	/// Jump offsets, set by OnTriggerStay2D for the current side of the circuit and used by Update
	/// when placing r2b2.
	/// </summary>
	public float jumpforceY;
	public float jumpforceX;
	public Vector2 jumpDirection = new Vector2(0f,1f);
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

	string vTag = "video";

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
	/// <summary>
	/// Stays false until preventspamming has waited 0.35 s after gamestart, so a tap that arrives
	/// with the start does not also jump.
	/// </summary>
	public bool canClick;
	public Animator animtimer;
	public GameObject line;
	public GameObject LapPopUp;
void Start()
		{
		
			canClick = false;
			playmusiconetime = false;
			cirlceCanvas.SetActive (false);
			gameoverCanvas.SetActive (false);
			// Lifetime totals are read here and written back in GameOver with this round's counts
			// added. A key that was never saved reads as 0.
			colourshit = PlayerPrefs.GetInt ("colourshit");
			totaljumps = PlayerPrefs.GetInt ("totaljumps");
			oldjoltz=PlayerPrefs.GetInt("myjoltz");
			colourshit = PlayerPrefs.GetInt ("colourshit");
			greenhittotal = PlayerPrefs.GetInt ("greenhittotal");
			bluehittotal = PlayerPrefs.GetInt ("bluehittotal");
			purplehittotal = PlayerPrefs.GetInt ("purplehittotal");
			yellowhittotal = PlayerPrefs.GetInt ("yellowhittotal");
			highestscoreever = PlayerPrefs.GetInt ("highestscoreever");
			GamesPlayed = PlayerPrefs.GetInt ("CurveGamesPlayed");
			highestscoreever = PlayerPrefs.GetInt ("highestscoreever");

			// The played count is stored as soon as the scene starts, so a round counts even if it
			// never reaches GameOver. GamesPlayed keeps the earlier value, which GameOver uses to
			// decide on the ad.
			GamesPlayedNew = GamesPlayed + 1;
			PlayerPrefs.SetInt ("CurveGamesPlayed", GamesPlayedNew);

			BestScore = PlayerPrefs.GetInt ("CurveBest");
			TotalScore = PlayerPrefs.GetInt ("CurveTotal");
			float stickPos= Input.GetAxis ("Horizontal");
			jumpDirection.x = stickPos;

			outside = true;
			inside = false;


		waypointMover = gameObject.GetComponent<WaypointMover>();



			ballTexture = r2b2.GetComponent<SpriteRenderer> ().material;

			ScoreText.material = ballTexture;
			ballColor = r2b2.GetComponent<SpriteRenderer> ().material.name;

			balls = Resources.LoadAll<Material> ("BallMaterials");
			circleColor = Resources.LoadAll<Material> ("circle");
			SpikeList = new List<GameObject> ();

			// Spike layouts are loaded from the Resources "curve" folder. The lap handler picks
			// from indices 0 to 4, so the folder needs at least five prefabs.
			level1 = Resources.LoadAll<GameObject> ("curve") ;

			middleOfTheCircle = new Vector2 (0f, 0f);
			score = 0;
			// Movement stays off until Update sees gamestart.
			waypointMover.enabled = false;


		glowside1anim = glowside.GetComponent<Animator>();
			glowside2anim = glowside1.GetComponent<Animator>();
			glowside3anim = glowside2.GetComponent<Animator>();
			glowside4anim = glowside3.GetComponent<Animator>();
		}

	void Update () {

		// While the intro flag is set, this block runs every frame. It restarts FinishingIntro
		// each time, and it is the only place that advances colorTimer, so recolouring depends on
		// the flag staying true.
		if (startbutton.GetComponent<startthelevel> ().gameintro == true) {
			backgroundmusic.Stop ();
			StartCoroutine (FinishingIntro ());

			gameoverCanvas.SetActive (true);
			cirlceCanvas.SetActive (true);
			r2b2.GetComponent<TrailRenderer> ().material = ballTexture;
			ScoreText.text = "" + score;

			colorTimer += Time.deltaTime;

		}
		// This starts a fresh preventspamming coroutine every frame; each one only sets canClick
		// to true after its delay.
		if (gamestart == true) {
			StartCoroutine (preventspamming ());

			waypointMover.enabled = true;

			r2b2.GetComponent<TrailRenderer> ().material = ballTexture;

			ScoreText.text = "" + score;
		}
		if (playmusiconetime == false && gamestart == true) {
			JoltzSoundTrack.Play ();
			playmusiconetime = true;
		}
		// Every 4 s the ball takes a random circle material; integer Random.Range(0, 4) gives
		// indices 0 to 3. That same material is then copied to the lines, cubes, glow sprites and
		// score text, so the colour a gate is compared against is always the one shown on the
		// track.
		if (colorTimer >= 4f) {
			animtimer.Play ("timer", 0, 0f);
			r2b2.GetComponent<SpriteRenderer> ().material = circleColor [Random.Range (0, 4)];
			colorTimer = 0;
			// ballColor and ballTexture come from the renderer's material after it is assigned, so
			// they carry the same name that OnTriggerEnter2D compares against gate names.
			ballColor = r2b2.GetComponent<SpriteRenderer> ().material.name;
			ballTexture = r2b2.GetComponent<SpriteRenderer> ().material;
			insideLine.GetComponent<SpriteRenderer> ().material = ballTexture;
			insideLine2.GetComponent<SpriteRenderer> ().material = ballTexture;
			insideLine3.GetComponent<SpriteRenderer> ().material = ballTexture;
			insideLine4.GetComponent<SpriteRenderer> ().material = ballTexture;
			insideLine5.GetComponent<SpriteRenderer> ().material = ballTexture;
			outsideLine.GetComponent<SpriteRenderer> ().material = ballTexture;
			outsideLine2.GetComponent<SpriteRenderer> ().material = ballTexture;
			outsideLine3.GetComponent<SpriteRenderer> ().material = ballTexture;
			outsideLine4.GetComponent<SpriteRenderer> ().material = ballTexture;
			outsideLine5.GetComponent<SpriteRenderer> ().material = ballTexture;

			insideCube.GetComponent<SpriteRenderer> ().material = ballTexture;
			outsideCube.GetComponent<SpriteRenderer> ().material = ballTexture;
			line.GetComponent<SpriteRenderer> ().material = ballTexture;
			ScoreText.material = ballTexture;
			glowside.GetComponent<SpriteRenderer> ().material = ballTexture;
			glowside1.GetComponent<SpriteRenderer> ().material = ballTexture;
			glowside2.GetComponent<SpriteRenderer> ().material = ballTexture;
			glowside3.GetComponent<SpriteRenderer> ().material = ballTexture;
			ScoreText.material = ballTexture;
		}
		// A tap works only after the start delay and before game over. The if/else-if means one
		// tap moves at most one way: an outside tap switches the waypoints to the inner set, and
		// an inside tap switches them back.
		if (Input.GetMouseButtonDown (0) && outside == true && gamestart == true && canClick == true && gameover == false) {
			MoveRight.Play ();
			maincamera.GetComponent<CompleteCameraControllerTriangle> ().shake = true;

			MMVibrationManager.Haptic (HapticTypes.LightImpact);
			totaljumps = totaljumps + 1;
			outside = false;
			inside = true;
			waypointMover.changeTheWaypoints ("");
			// The ball is placed at this object's position plus the current offset. For example,
			// in a "left" zone (0.4, 0) a ball at (-3, 1) goes to (-2.6, 1).
			r2b2.transform.position = new Vector2 (this.transform.position.x + jumpforceX, this.transform.position.y + jumpforceY);


		}
		else if(Input.GetMouseButtonDown (0) && inside == true && gamestart == true && canClick == true && gameover == false) {
			MoveLeft.Play ();
			maincamera.GetComponent<CompleteCameraControllerTriangle> ().shake = true;
			MMVibrationManager.Haptic (HapticTypes.LightImpact);
			totaljumps = totaljumps + 1;
			// The same offset is subtracted here, mirroring the outward tap. A "bottom" zone puts
			// the ball 0.32 below this object.
			r2b2.transform.position = new Vector2 (this.transform.position.x - jumpforceX, this.transform.position.y - jumpforceY);
			outside = true;
			inside = false;
			waypointMover.changeTheWaypointsBack ("back");
		}
			
		}

	/// <summary>
	/// Runs every physics step while this object overlaps a side zone, so the offset always matches
	/// the current side. X offsets are 0.4 and Y offsets are 0.32. If two zones overlap, the later
	/// check in this order wins.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){

		if (col.gameObject.tag == "left") {
			jumpforceX = 0.4f;
			jumpforceY = 0f;
		}
		if (col.gameObject.tag == "right") {
			jumpforceX = -0.4f;
			jumpforceY = 0f;
		}
		if (col.gameObject.tag == "bottom") {
			jumpforceX = 0f;
			jumpforceY = 0.32f;
		}
		if (col.gameObject.tag == "top") {
			jumpforceX = 0f;
			jumpforceY = -0.32f;
		}
	}
		/// <summary>
		/// The 0.4 s delay leaves time for the intro to finish before play starts and the camera
		/// controller is turned on.
		/// </summary>
		IEnumerator FinishingIntro(){
		yield return new WaitForSeconds (0.4f);
		gamestart = true;
		maincamera.GetComponent<CompleteCameraControllerTriangle> ().enabled = true;
	}
		IEnumerator preventspamming(){
		yield return new WaitForSeconds (0.35f);
		canClick = true;

	}
	void OnTriggerEnter2D (Collider2D col){
		// A gate hurts only if its object name differs from the name of the ball's current
		// material. The matching branches below need names such as "yellow (Instance)".
		if(col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer> ().material.name != col.name){
			Camera.main.GetComponent<CompleteCameraControllerTriangle> ().shake = false;
			// With no bolts, the ball is hidden and its collider turned off before GameOver, so no
			// further triggers register.
			if (boltCounter == 0) {
				audiohit.Play ();
				MMVibrationManager.Haptic (HapticTypes.HeavyImpact);
				r2b2.GetComponent<TrailRenderer> ().enabled = false;
				r2b2.GetComponent<SpriteRenderer> ().enabled = false;
				r2b2.GetComponent<CircleCollider2D> ().enabled = false;

				GameOver ();


			} else if (boltCounter == 1) {
				// Each hit turns off the highest lit bolt (counter 1 is bolt[2], 3 is bolt[0]) and
				// disables the ball's collider for 0.5 s through yellow, so one gate cannot hit
				// twice.
				audiohit.Play ();
				MMVibrationManager.Haptic (HapticTypes.MediumImpact);
				bolt [2].GetComponent<SpriteRenderer> ().material = boltOff;
				r2b2.GetComponent<CircleCollider2D> ().enabled = false;
				StartCoroutine (yellow (0.5f));
				boltCounter = 0;


			} else if (boltCounter == 2) {
				audiohit.Play ();
				MMVibrationManager.Haptic (HapticTypes.MediumImpact);
				bolt [1].GetComponent<SpriteRenderer> ().material = boltOff;
				r2b2.GetComponent<CircleCollider2D> ().enabled = false;
				StartCoroutine (yellow (0.5f));
				boltCounter = 1;

			} else if (boltCounter == 3) {
				audiohit.Play ();
				MMVibrationManager.Haptic (HapticTypes.MediumImpact);
				bolt [0].GetComponent<SpriteRenderer> ().material = boltOff;
				r2b2.GetComponent<CircleCollider2D> ().enabled = false;
				StartCoroutine (yellow (0.5f));
				boltCounter = 2;




			}
		} else if(col.gameObject.tag == "lap"){
			// LapIncrease is called only on laps taken while the score is below 12. After that,
			// laps still score but no longer call it.
			if(score<12){
				
				waypointMover.LapIncrease ("New Lap");
			}

			score = score + 1;
			ScoreText.text = score + "";
			laps = laps + 1;
			// A random layout from indices 0 to 4 is spawned at the origin for each lap. Once the
			// list holds two, the oldest is destroyed, so only the newest layout stays alive.
			SpikeList.Add (Instantiate (level1 [Random.Range (0, 5)], new Vector2 (0, 0), Quaternion.identity));
			if (SpikeList.Count >= 2) {
				Destroy (SpikeList [0]);
				SpikeList.RemoveAt (0);
			}


		}
		else if(col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer> ().material.name == col.name && col.name =="yellow (Instance)"){
			audioyellow.Play ();
			glowside1anim.Play("glow",-1, 0f);		
            glowside2anim.Play("glow",-1, 0f);
            glowside3anim.Play("glow",-1, 0f);
            glowside4anim.Play("glow",-1, 0f);  
			MMVibrationManager.Haptic (HapticTypes.Success);
			colourshitnew = colourshitnew + 1;
			yellowhit = yellowhit + 1;
			waypointMover.ReverseDirection ();
			r2b2.GetComponent<CircleCollider2D> ().enabled = false;
			StartCoroutine (yellow (0.5f));
		}
		else if(col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer> ().material.name == col.name && col.name =="blue (Instance)"){
			audioblue.Play ();
			StartCoroutine (blue (0.5f));
			glowside1anim.Play("glow",-1, 0f);		
            glowside2anim.Play("glow",-1, 0f);
            glowside3anim.Play("glow",-1, 0f);
            glowside4anim.Play("glow",-1, 0f);
			MMVibrationManager.Haptic (HapticTypes.Success);
			colourshitnew = colourshitnew + 1;
			bluehit = bluehit + 1;
			score = score + 1;
			ScoreText.text = score + "";
					laps = laps + 1;

		}
		else if(col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer> ().material.name == col.name && col.name =="purple (Instance)"){
			JoltzSoundTrack.GetComponent<AudioSource> ().pitch = 0.7f;
			glowside1anim.Play("glow",-1, 0f);		
            glowside2anim.Play("glow",-1, 0f);
            glowside3anim.Play("glow",-1, 0f);
            glowside4anim.Play("glow",-1, 0f);  
			MMVibrationManager.Haptic (HapticTypes.Success);
			purplehit = purplehit + 1;
			colourshitnew = colourshitnew + 1;
			Debug.Log ("purple");
			StartCoroutine (purple (1f));

		}
		else if(col.gameObject.tag == "Finish" && r2b2.GetComponent<SpriteRenderer> ().material.name == col.name && col.name =="green (Instance)"){
			audiogreen.Play ();
			MMVibrationManager.Haptic (HapticTypes.Success);
				
				glowside1anim.Play("glow",-1, 0f);		
            glowside2anim.Play("glow",-1, 0f);
            glowside3anim.Play("glow",-1, 0f);
            glowside4anim.Play("glow",-1, 0f);  
			// A green gate lights the next bolt, from bolt[2] to bolt[0], and starts green, which
			// counts the hit and re-enables the collider. At three bolts none of these branches
			// runs, so only the glow and vibration happen and the hit is not counted.
			if (boltCounter == 0) {
				bolt [2].GetComponent<SpriteRenderer> ().material = boltOn;
				r2b2.GetComponent<CircleCollider2D> ().enabled = false;
				boltCounter = 1;
				StartCoroutine (green (0.5f));

			} else if (boltCounter == 1) {
				bolt [1].GetComponent<SpriteRenderer> ().material = boltOn;
				r2b2.GetComponent<CircleCollider2D> ().enabled = false;
				StartCoroutine (green (0.5f));
				boltCounter = 2;

			} else if (boltCounter == 2) {
				bolt [0].GetComponent<SpriteRenderer> ().material = boltOn;
				r2b2.GetComponent<CircleCollider2D> ().enabled = false;
				StartCoroutine (green (0.5f));
				boltCounter = 3;

			}


		}
		}
	/// <summary>
	/// Shows the pop-up only for the given time. Each blue gate starts its own copy.
	/// </summary>
	IEnumerator blue(float time){
		LapPopUp.SetActive (true);
		yield return new WaitForSeconds (time);
		LapPopUp.SetActive (false);


	}
	/// <summary>
	/// Re-enables the ball's collider after the given delay. Mismatch hits and yellow gates use it
	/// for their short grace period.
	/// </summary>
	IEnumerator yellow (float time){
		yield return new WaitForSeconds (time);
		r2b2.GetComponent<CircleCollider2D> ().enabled = true;
	}
	/// <summary>
	/// slowDownTime and normalTime are WaypointMover calls that take a string argument. The pitch
	/// is restored at the same moment as normal speed.
	/// </summary>
	IEnumerator purple (float time){
		waypointMover.slowDownTime ("back");
		yield return new WaitForSeconds (time);
		JoltzSoundTrack.GetComponent<AudioSource> ().pitch = 1f;
		waypointMover.normalTime ("forward");
	}
	IEnumerator green (float time){
		// This adds to the colour-hit counters every time it is called, so only a green gate calls it.
		colourshitnew = colourshitnew + 1;
		greenhit = greenhit + 1;
		yield return new WaitForSeconds (time);
		r2b2.GetComponent<CircleCollider2D> ().enabled = true;
	}

	/// <summary>
	/// Called from OnTriggerEnter2D when a mismatched gate is hit with no bolts. Setting gameover
	/// blocks further taps in Update.
	/// </summary>
	public void GameOver(){
        LapPopUp.SetActive(false);
		// GamesPlayed is the count from before this game, so the ad can play in games 1, 4, 7 and
		// so on, and only if a video is ready.
		if (Tapdaq.AdManager.IsVideoReady (vTag) && GamesPlayed % 3 == 0) {
			Tapdaq.AdManager.ShowVideo (vTag);
		}

		audiodeath.Play ();
		JoltzSoundTrack.Stop ();
		line.GetComponent<SpriteRenderer> ().enabled = false;
		glowside.GetComponent<SpriteRenderer> ().enabled = false;
		glowside1.GetComponent<SpriteRenderer> ().enabled = false;
		glowside2.GetComponent<SpriteRenderer> ().enabled = false;
		glowside3.GetComponent<SpriteRenderer> ().enabled = false;

		LapAmount.text = "Laps : " + laps;
		doublepoints.SetActive (true);
		Camera.main.GetComponent<CompleteCameraControllerTriangle> ().shake = false;
		gameover = true;
		PlayerPrefs.SetInt ("greenhittotal", greenhittotal + greenhit);
		PlayerPrefs.SetInt ("bluehittotal", bluehittotal + bluehit);
		PlayerPrefs.SetInt ("purplehittotal", purplehittotal + purplehit);
		PlayerPrefs.SetInt ("yellowhittotal", yellowhittotal + yellowhit);
		// Each lap is worth 10 joltz. For example, 7 laps add 70 to the stored "myjoltz" total.
		joltz=laps*10;
		newjoltz=oldjoltz+joltz;
		PlayerPrefs.SetInt("myjoltz",newjoltz);
		PlayerPrefs.SetInt ("colourshit", colourshit + colourshitnew);
		PlayerPrefs.SetInt ("totaljumps", totaljumps);
		// The best score is updated only if this round beats it. The running total always grows by
		// this round's score.
		TotalScoreNew = score + TotalScore;
		PlayerPrefs.SetInt ("CurveTotal", TotalScoreNew);
		if (score > BestScore) {
			PlayerPrefs.SetInt ("CurveBest", score);
		}
		if (score > highestscoreever) {
			PlayerPrefs.SetInt ("highestscoreever", score);
		}
		if (score > BestScore) {
			PlayerPrefs.SetInt ("CurveBest", score);
		}
	}
}
