/*
 * Runs one round of a shooting game. After a countdown, it keeps picking a random spawned table
 * object as the target, shows a snapshot of it, and lowers that target's point value over time
 * until the player hits something. Awake localizes and scales the pause and end menu labels. Start
 * spawns the prefabs at distinct random spawn points and lays out the GUI textures from the screen
 * size. Update runs the countdown, target selection, timer bar, lights and end-of-round sequence,
 * while hitObject scores each hit. Pausing and ending freeze Time.timeScale and disable the camera
 * controllers, and resumePressed re-enables the one matching the gyroscope setting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StartGame1 : StartGame
{

	
	public Font normal;
	public Font thai;
	public Font hindi;
	SmartLocalization.LanguageManager lm;

	/// <summary>
	/// Starts at the 0.25-second threshold, so the first light change comes on the first frame of
	/// play.
	/// </summary>
	private float lightCounter = 0.25f;
	private int lightColorCounter;
	/// <summary>
	/// Filled in Start from the scene objects "Point light1" to "Point light16", and changeLights
	/// cycles over its length.
	/// </summary>
	private Light[] surroundinglights= new Light[16];
	private Renderer audioTex;
	public GameObject scored;
	/// <summary>
	/// Points the current target is worth right now: set to upper when a target is chosen, lowered
	/// linearly to 0 over countdowntime seconds, and set to -1000 for a wrong hit.
	/// </summary>
	private float currentPoints;
	private float countdowntimeCounter;
	public int countdowntime;
	/// <summary>
	/// Holds the display back size during layout in Start, then the inner bar width that Update
	/// scales by elapsed time.
	/// </summary>
	private float barwidth;
	private GameObject lights;

	private bool gameEnd;
	private float gameEndCounter;
	/// <summary>
	/// Makes the fade-out and SetFinished in the end sequence run only once.
	/// </summary>
	private bool lowerPistol=true;
	/// <summary>
	/// Static so the counter initializer below can read it.
	/// </summary>
	private static float upper =1000;
	private float counter = upper;

	public void OnApplicationFocus()
	{
		// This also runs before Start has set pauseGame, when no menu can be open.
		if (pauseGame != null && pauseGame.activeInHierarchy){
			// Runs on any focus change while the pause menu is open, and resumePressed is what
			// clears the pause.
			AudioListener.pause = true;
		}
	}


	private GUITexture bar;
	private GUITexture baroverlay;


	private GameObject displayModel;
	private GUITexture display;
	private GUITexture displayback;
	private bool takephoto;
	private Camera secondcamera;
	private RenderTexture rt;
	private Texture2D screenShot;

	/// <summary>
	/// Targets still in play: hitObject removes every object that is hit, and Update picks each new
	/// target from what remains.
	/// </summary>
	private ArrayList tableobjects;

	private float startcounter = 0;
	private bool started = false;
	public GameObject[] prefabs;

	//game object holding table
	GameObject toptable;
	GameObject shootbutton;
	GameObject GUICamera;		




	bool audioOn;
	bool gyroscopeOn;
	GameObject newscore;
	TextMesh controls;
	TextMesh youscored;
	GUITexture pausebutton;
	GUITexture crosshair;
	GUIText points;
	GUIText countdown;
	private int totalpoints;
	/// <summary>
	/// Starts true so the first frame after the countdown chooses a target.
	/// </summary>
	private bool newObject = true;

	private GameObject chosen;
	private GameObject gui;
	private GameObject endGame;
	private GameObject pauseGame;

	private float displaysize;
	/// <summary>
	/// Update lowers this once per second: 4 shows nothing, 3 to 1 are shown, 0 shows "GO!" and -1
	/// starts play.
	/// </summary>
	private int count = 5;


	private bool ak47;



	void Awake()
	{
		lm = SmartLocalization.LanguageManager.Instance;
		// The stored language code also picks fonts, text shaping and label sizes below.
		lm.ChangeLanguage(PlayerPrefs.GetString("language"));

		String hold = "Gyroscope";
		if (PlayerPrefs.GetInt("gyroscopeOn") != 1) {
			hold = "Joystick";
		}


		// Each row is a localization key, the scene object that shows it and its base scale, and
		// the loop below expects exactly these seven rows.
		string[,] txts = { {"Resume","resume","0.01"}, {"Paused","paused","0.015"} ,
			{"Menu","quit2","0.01"} , {hold,"controls","0.01"}, {"Audio","audioon","0.01"}, 
			{"Try Again","tryagain","0.01"} ,{"Menu","quit","0.01"} };


		Font hold1 = normal;
		if (PlayerPrefs.GetString("language").Equals ("th")) {
			hold1 = thai;
		} else if (PlayerPrefs.GetString("language").Equals ("hi")) {
			hold1 = hindi;
		}

		for (int i = 0; i < 7; i++) {
			string hold2 = lm.GetTextValue(txts[i,0]);

			// Arabic and Persian text is reshaped before it is shown.
			if (PlayerPrefs.GetString ("language").Equals ("ar") || PlayerPrefs.GetString ("language").Equals ("fa")) {
				hold2 = ArabicSupport.ArabicFixer.Fix(hold2);
			}
			GameObject go = GameObject.Find (txts [i, 1]);


			bool roman = false;
			string[] rom = {"en", "es", "it", "fr", "de", "nl", "da", "no", "sv", "fi", "et"};
			for (int j =0; j < rom.Length; j++) {
				if (rom[j].Equals (PlayerPrefs.GetString ("language"))) {
					roman = true;
				}
			}

			// Languages outside this list get hold1, which is the Thai or Hindi font where those
			// apply and the normal font otherwise.
			if (!roman) {
				go.GetComponent<TextMesh> ().font = hold1;
				go.GetComponent<TextMesh> ().GetComponent<Renderer> ().material = hold1.material;
			}
			go.GetComponent<TextMesh> ().text = hold2;


			float size = float.Parse(txts[i,2]);
			// Overrides keyed by language and row index: for "ja", row 4 ("Audio") is scaled at
			// 0.0075 instead of 0.01.
			string[,] sizes = {{"ja","4","0.0075"},{"ja","5","0.007"},
				{"ru","1","0.012"},{"ms","1","0.012"},
				{"da","1","0.01"},{"no","1","0.01"},{"sl","1","0.012"}};
			for (int p = 0; p < 7; p++) {
				if (PlayerPrefs.GetString("language").Equals(sizes[p,0]) && i == int.Parse(sizes[p,1])) {
					size = float.Parse(sizes[p,2]);
				}
			}

			go.transform.localScale = new Vector3(size,size,0f);
		}




		// A freshly added BoxCollider sizes itself to the current renderer bounds, so swapping
		// colliders fits the click areas to the localized text; "paused" is left out of this list.
		GameObject[] yolo = { GameObject.Find ("resume"), GameObject.Find ("quit2"),
			GameObject.Find ("controls"), GameObject.Find ("audioon"), 
			GameObject.Find ("tryagain"), GameObject.Find ("quit")};
		for (int i = 0; i < yolo.Length ; i++) {
			Destroy (yolo [i].GetComponent<BoxCollider> ());
			yolo [i].AddComponent<BoxCollider> ();
		}

	}


	// Use this for initialization
	void Start ()
	{

		for (int i = 0; i < surroundinglights.Length; i++) {
			surroundinglights[i] = GameObject.Find("Point light" + (i+1).ToString ()).GetComponent<Light>();
		}

		// Only the chosen weapon's Player is enabled, and Update later finds the weapon again by
		// this stored name.
		if (PlayerPrefs.GetString ("weapon").Equals ("ak47")) {
			ak47 = true;
			GameObject.Find ("revolver").SetActive (false);
			GameObject.Find ("ak47").GetComponent<Player> ().enabled = true;
		} else {
			GameObject.Find ("ak47").SetActive (false);
			GameObject.Find ("revolver").GetComponent<Player> ().enabled = true;
		}

		audioTex = GameObject.Find ("audioonTex").GetComponent<Renderer> ();
		secondcamera = GameObject.Find ("Camera").GetComponent<Camera>();
		lights = GameObject.Find ("lights");


		//instantiate the objects
		ArrayList handler = new ArrayList ();
		tableobjects = new ArrayList();
		// Seeding with -1 makes the loop below draw at least once; Range(1, 33) yields spawn
		// numbers 1 to 32, so no two prefabs share a spawn and at most 32 prefabs can be placed.
		handler.Add (-1);
		for (int i = 0; i < prefabs.Length; i++) {
			//find a random spawn that hasnt been chosen before
			int chosen = -1;
			while (handler.Contains(chosen)) {
				chosen = UnityEngine.Random.Range (1, 33);
			}
			handler.Add (chosen);

			//get transforms to spawn at
			GameObject gg = GameObject.Find ("Spawn" + chosen);

			GameObject ggg = (GameObject)Instantiate (prefabs [i], 
				gg.transform.position, gg.transform.rotation);
			// Gives the object the transform it was spawned at.
			ggg.GetComponent<TableObject> ().setSpawn (gg.transform);

			//pre instantiate this object
			ggg.SetActive (false);
			ggg.SetActive (true);

			tableobjects.Add (ggg);
		}


		toptable = GameObject.Find ("toptable");
		GUICamera = GameObject.Find ("GUI Camera");

		shootbutton = GameObject.Find ("shootbutton");




		//check if audio is on
		if (!PlayerPrefs.HasKey("audioOn")) {
			// Audio defaults to on the first time.
			PlayerPrefs.SetInt ("audioOn", 1);
		}
		audioOn = PlayerPrefs.GetInt ("audioOn") == 1;

		//get the curren setting for gyro or not
		gyroscopeOn = (PlayerPrefs.GetInt ("gyroscopeOn") == 1);
		// Joystick mode turns off the gyro script and sets a fixed starting view, while gyro mode
		// turns off the joystick script and hides the GUI camera.
		if (!gyroscopeOn) {
			GameObject.Find ("Main Camera").GetComponent<Gyro2> ().enabled = false;
			GameObject.Find ("Main Camera").transform.rotation = new Quaternion (0f,  41.08456f,
				0f, 1f);
		} else {
			GameObject.Find ("Main Camera").GetComponent<JoystickCamera> ().enabled = false;
			GUICamera.SetActive (false);
		}
		controls = GameObject.Find ("controls").GetComponent<TextMesh>();


		if (audioOn) {
			audioTex.material = ticked;
		} else {
			audioTex.material = unticked;
			// After this, audio volume is only changed by pauseTheGame (to 0) and resumePressed
			// (to 1 when audioOn), so an audio toggle in the pause menu takes effect on resume.
			AudioListener.volume = 0;
		}
	
			


		pausebutton = GameObject.Find ("pausebutton").GetComponent<GUITexture> ();
		// Insets are offsets from the texture's transform position. At 1920x1080 this is a
		// 144-pixel square at x -72, y 390.6.
		pausebutton.pixelInset = new Rect (0 - (Screen.width * 0.075f / 2), Screen.height / 2 - (Screen.width * 0.075f) - 
			(Screen.height * 0.005f) , Screen.width * 0.075f, Screen.width * 0.075f);

		endGame = GameObject.Find ("endGame");
		pauseGame = GameObject.Find ("pauseGame");

		//crosshair
		crosshair = GameObject.Find ("crosshair").GetComponent<GUITexture> ();
		// A square 10% of the screen height, centered on the texture's position.
		crosshair.pixelInset = new Rect (0 - (Screen.height * 0.1f / 2), 0 - (Screen.height * 0.1f / 2) , Screen.height * 0.1f, Screen.height * 0.1f);
		crosshair.enabled = false;

		//display
		displaysize = Screen.height * 0.25f;
		display = GameObject.Find ("display").GetComponent<GUITexture> ();
		// At 1080 pixels high the display is 270 pixels square, at x 960 - 337.5 = 622.5 and y 540
		// - 337.5 = 202.5 on a 1920-wide screen.
		display.pixelInset = new Rect (Screen.width/2 - (displaysize * 1.25f), Screen.height / 2 - (displaysize * 1.25f), displaysize, displaysize);


		//displayback
		float displaybackSize = displaysize * 1.275f;
		displayback = GameObject.Find ("displayback").GetComponent<GUITexture> ();
		// The back is 1.275 times the display and is centered on it: at 270 pixels it is 344.25,
		// offset by 37.125 on each side.
		displayback.pixelInset = new Rect (display.pixelInset.x - (displaybackSize - displaysize)/2, display.pixelInset.y - (displaybackSize - displaysize)/2,
			displaybackSize, displaybackSize);


		//disable the display and displayback
		display.enabled = false;
		displayback.enabled = false;


		//text bar inside baroverlay texture
		barwidth = displaybackSize;
		baroverlay = GameObject.Find ("baroverlay").GetComponent<GUITexture> ();
		// The overlay is as wide as the display back and a fifth of that high, placed a quarter of
		// that width below it.
		baroverlay.pixelInset = new Rect (displayback.pixelInset.x, displayback.pixelInset.y - (barwidth/4),barwidth, barwidth/5);
		baroverlay.enabled = false;

		bar = GameObject.Find ("bar").GetComponent<GUITexture> ();
		// The bar is inset by 10% of the overlay height on every side, and its full inner width
		// becomes barwidth.
		float margin = ((baroverlay.pixelInset.height) * 0.1f);
		bar.pixelInset = new Rect(baroverlay.pixelInset.x + margin, baroverlay.pixelInset.y + margin, 
			baroverlay.pixelInset.width - (margin*2), baroverlay.pixelInset.height - (margin*2));
		bar.enabled = false;
		barwidth = bar.pixelInset.width;


		points = GameObject.Find ("points").GetComponent<GUIText> ();
		points.fontSize = (int)(Screen.width * 0.1f);
		// Font is 10% of screen width, placed near the top-left corner.
		points.pixelOffset = new Vector2 (0 - (Screen.width / 2) + ((float)points.fontSize * 0.15f),
			Screen.height / 2 - ((float)points.fontSize * 0.15f));
		points.enabled = false;

		countdown = GameObject.Find ("countdown").GetComponent<GUIText>();
		countdown.fontSize = (int)(Screen.width * 0.15f);
		countdown.pixelOffset = new Vector2 (0f,((float)countdown.fontSize * 0.4f));
		countdown.enabled = false;

		gui = GameObject.Find("gui");
		newscore= GameObject.Find("newscore");

		//display disable
		endGame.SetActive (false);
		pauseGame.SetActive (false);

		if (!Application.isEditor) {
			// Mouse look is kept only when running in the editor.
			GameObject.Find ("Main Camera").GetComponent<MouseLook> ().enabled = false;
		}

	}


	/// <summary>
	/// Spawns floating score text 1.5 units above the hit object, then takes the object out of play
	/// and off raycasts so it cannot score twice.
	/// </summary>
	public override void hitObject(GameObject g) {
		GameObject hold = (GameObject)Instantiate (scored,
			new Vector3 (g.transform.position.x, g.transform.position.y + 1.5f, g.transform.position.z),
			g.transform.rotation);
		tableobjects.Remove (g);
		g.layer = LayerMask.NameToLayer ("Ignore Raycast");

		if (g == chosen) {
			// A correct hit adds the truncated points and either ends the round when no targets
			// remain or asks Update for a new target.
			addPoints ((int)currentPoints);
			hold.GetComponent<TextMesh> ().color =  Color.yellow;
			hold.GetComponent<TextMesh> ().text = ((int)currentPoints).ToString();
			if (tableobjects.Count == 0) {
				gameEnd = true;
			} else {
				newObject = true;
			}
		} else {
			// A wrong hit maxes out the timer and fills the bar, so Update holds currentPoints at
			// 0 for the rest of this target, and the object hit is no longer selectable.
			countdowntimeCounter = countdowntime;
			currentPoints = -1000;
			addPoints ((int)currentPoints);
			hold.GetComponent<TextMesh> ().color =  Color.red;
			hold.GetComponent<TextMesh> ().text = ((int)currentPoints).ToString();
			bar.pixelInset = new Rect (bar.pixelInset.x, bar.pixelInset.y, barwidth, bar.pixelInset.height);
		}
	}

	public override bool getGyro() {
		return gyroscopeOn;
	}

	void OnGUI()
	{
	}


	private void addPoints(int p) {
		// Stopping the running tweens keeps the fades from stacking on quick hits. The text fades
		// out over 0.1 s and back in after a 0.2 s delay, while changePoints swaps the text at
		// 0.15 s, when it is hidden.
		iTween.Stop(points.gameObject);
		totalpoints += p;

		iTween.FadeTo(points.gameObject,iTween.Hash("alpha",0,"time",0.1f,"easetype",iTween.EaseType.linear));
		iTween.FadeTo(points.gameObject,iTween.Hash("alpha",1, "delay",0.2f,"time",0.1f,"easetype",iTween.EaseType.linear));

		StartCoroutine (changePoints ());
	}

	private IEnumerator changePoints() {
		yield return new WaitForSeconds (0.15f);

		points.text = totalpoints.ToString ();
		// Negative totals show red, zero or more show yellow.
		if (totalpoints < 0) {
			points.color = Color.red;
		} else {
			points.color = Color.yellow;
		}
	}



	public void endTheGame ()
	{
		endGame.SetActive (true);
		// Freezing Time.timeScale also stops Update's deltaTime-driven timers.
		Time.timeScale = 0f;
		gui.SetActive (false);
		GameObject.Find("youscored").GetComponent<TextMesh>().text = totalpoints.ToString ();
		GameObject.Find ("Main Camera").GetComponent<Gyro2> ().enabled = false;
		GameObject.Find ("Main Camera").GetComponent<MouseLook> ().enabled = false;
		GameObject.Find ("Main Camera").GetComponent<JoystickCamera> ().enabled = false;



		GUICamera.SetActive (false);
		shootbutton.SetActive (false);

		// A score equal to the stored "points1" best counts as new. PlayerPrefs returns 0 for a
		// missing key, so a negative first score hides the new-score label.
		if (PlayerPrefs.GetInt ("points1") > totalpoints) {
			newscore.gameObject.SetActive(false);
		} else {
			PlayerPrefs.SetInt ("points1", totalpoints);
		}

		// The new-score label is shown only for English.
		if (!PlayerPrefs.GetString ("language").Equals ("en")) {
			newscore.gameObject.SetActive(false);
		}
	}


	public override void resumePressed() {
		pauseGame.SetActive (false);

		Time.timeScale = 1f;
		gui.SetActive (true);
		AudioListener.pause = false;

		// pauseTheGame disabled all three camera controllers, so enabling only the one that
		// matches gyroscopeOn is what applies a controls switch made while paused.
		if (gyroscopeOn) {
			GameObject.Find ("Main Camera").GetComponent<Gyro2> ().enabled = true;
		} else {
			// Roll is zeroed before joystick control resumes.
			GameObject.Find ("Main Camera").transform.eulerAngles = new Vector3(GameObject.Find ("Main Camera").transform.eulerAngles.x,
				GameObject.Find ("Main Camera").transform.eulerAngles.y, 0);
			GameObject.Find ("Main Camera").GetComponent<JoystickCamera> ().enabled = true;
			GUICamera.SetActive (true);
			shootbutton.SetActive (true);
		}


		if (Application.isEditor) {
			GameObject.Find ("Main Camera").GetComponent<MouseLook> ().enabled = true;
		}

		if (audioOn) {
			AudioListener.volume = 1f;
		}

	}

	public override void audioPressed() {
		// This changes only the checkbox material and the saved setting; the volume follows on
		// resume.
		audioOn = !audioOn;
		if (audioOn) {
			audioTex.material = ticked;
			PlayerPrefs.SetInt ("audioOn", 1);
		} else {
			audioTex.material = unticked;
			PlayerPrefs.SetInt ("audioOn", 0);
		}

	}

	public override void controlsPressed() {
		// This changes only the saved setting and the label; the camera scripts are swapped in
		// resumePressed.
		gyroscopeOn = !gyroscopeOn;
		string hold = string.Empty;
		if (gyroscopeOn) {
			hold = lm.GetTextValue ("Gyroscope");
			PlayerPrefs.SetInt ("gyroscopeOn", 1);
		} else {
			hold = lm.GetTextValue ("Joystick");
			PlayerPrefs.SetInt ("gyroscopeOn", 0);
		}
		if (PlayerPrefs.GetString ("language").Equals ("ar") || PlayerPrefs.GetString ("language").Equals ("fa")) {
			hold = ArabicSupport.ArabicFixer.Fix(hold);
		}
		controls.text = hold;
	}

	private void changeLights() {
		// Moves the lit position one step around the ring, wrapping after the last light.
		if (++lightColorCounter > surroundinglights.Length - 1) {
			lightColorCounter = 0;
		}

		// The green and red lights sit 5 and 10 places ahead: with the counter at 13 they are
		// lights 2 and 7.
		int num2 = (lightColorCounter+5) % surroundinglights.Length;
		int num3 = (num2+5) % surroundinglights.Length;

		Color white = Color.white;

		for (int i = 0; i < surroundinglights.Length; i++) {
			if (i == lightColorCounter) {
				surroundinglights[i].color = Color.cyan;
				surroundinglights[i].intensity = 2f;
			} else if (i == num2) {
				surroundinglights[i].color = Color.green;
				surroundinglights[i].intensity = 2f;
			} else if (i == num3) {
				surroundinglights[i].color = Color.red;
				surroundinglights[i].intensity = 2f;
			} else {
				surroundinglights[i].intensity = 1f;
				surroundinglights[i].color = white;
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{


		// The end sequence waits 0.5 s, fades the GUI and lowers the weapon once, then calls
		// endTheGame after 2.5 s in total.
		if (gameEnd) {
			if (gameEndCounter < 0.5f) {
				gameEndCounter += Time.deltaTime;
			} else {
				gameEndCounter += Time.deltaTime;
				if (lowerPistol) {
					iTween.FadeTo (gui, iTween.Hash("alpha", 0,"time", 0.5f, "easetype", iTween.EaseType.linear));
					GameObject.Find(PlayerPrefs.GetString("weapon")).GetComponent<Player> ().SetFinished ();
					lowerPistol = false;
				}

				if (gameEndCounter > 2.5f) {
					endTheGame ();
					gameEnd = false;
				}

			}
		}

		// The table turns 6 degrees per second and the lights turn -50 degrees per second, both
		// driven by scaled time.
		toptable.transform.Rotate (Vector3.up * Time.deltaTime * 6f);
		lights.transform.eulerAngles -= new Vector3 (0, 50 * Time.deltaTime, 0);

		if (!started) {
			startcounter += Time.deltaTime;
			// count goes to 4 after one second, so "GO!" appears at about five seconds and play
			// starts at about six.
			if (startcounter > 1f) {
				startcounter = 0f;
				count--;

				if (count < 4) {
					if (count == 0) {
						if (PlayerPrefs.GetInt ("musicOn") == 1) {
							GetComponent<AudioSource> ().Play ();
						}
						countdown.text = "GO!";
						GameObject.Find (PlayerPrefs.GetString ("weapon")).GetComponent<Player> ().setStarted ();
					} else if (count == -1) {
						points.enabled = true;
						crosshair.enabled = true;
						countdown.enabled = false;
						started = true;
					} else {
						countdown.enabled = true;
						countdown.text = count.ToString ();
					}
				}
			}
		} else {


			if (newObject) {
				//choose a random object in tableobjects
				chosen = (GameObject)tableobjects [UnityEngine.Random.Range (0, tableobjects.Count)];
				newObject = false;
				if (displayModel != null) {
					Destroy (displayModel);
				}
				displayModel = (GameObject)Instantiate (chosen, GameObject.Find ("spawncamera").transform.position, new Quaternion ());
				displayModel.GetComponent<TableObject> ().enabled = false;
				displayModel.GetComponent<Rigidbody> ().useGravity = false;
				displayModel.transform.localScale = new Vector3 (0.5f,0.5f,0.5f);

				Renderer displayRend;
				// Models without a root renderer use their first child renderer for sizing.
				if (displayModel.GetComponent<Renderer> () == null) {
					displayRend = displayModel.GetComponentInChildren<Renderer> ();
				} else {
					displayRend = displayModel.GetComponent<Renderer> ();
				}
				//adjust model position depending on size
				float modelSize,yval,zval;
				// modelSize is the larger of height and width. The camera height follows model
				// height and its distance follows modelSize, relative to a 0.8443508 reference. At
				// that size y is 0.4132652 and z is 1.695514, and a model 0.1 smaller moves the
				// camera 0.042 lower and 0.175 closer.
				modelSize = displayRend.bounds.size.y;
				if (displayRend.bounds.size.x > modelSize) {
					modelSize = displayRend.bounds.size.x;
				}
				float starty = 0.4132652f;
				float startsize = 0.8443508f;
				yval = starty - (((startsize - displayRend.bounds.size.y) * 1/1f) * 0.42f);
				zval = 1.695514f - (((startsize - modelSize) * 1/1f) * 1.75f);


				//set second camera position
				secondcamera.transform.localPosition = new Vector3 (secondcamera.transform.localPosition.x, yval, zval);
				// LateUpdate sees this and takes the snapshot after the camera has moved.
				takephoto = true;

				//reset bar

				bar.pixelInset = new Rect (bar.pixelInset.x, bar.pixelInset.y, 0, bar.pixelInset.height);
				countdowntimeCounter = 0f;

				//set currentpoints on the model
				currentPoints = upper;

				//reenable bar
				bar.enabled = true;
				baroverlay.enabled = true;
				display.enabled = true;
				displayback.enabled = true;

			} else {

				//change lights
				lightCounter += Time.deltaTime;
				if (lightCounter > 0.25f) {
					lightCounter = 0f;
					changeLights ();

				}
				//update bar depending on countdown
				if (countdowntimeCounter < countdowntime) {
					countdowntimeCounter += Time.deltaTime;
					bar.pixelInset = new Rect (bar.pixelInset.x, bar.pixelInset.y, (countdowntimeCounter / (float)countdowntime) * barwidth, bar.pixelInset.height);
					currentPoints = (1f - (countdowntimeCounter / (float)countdowntime)) * upper;
				} else {
					currentPoints = 0f;
				}
			}
			}
	}

	public override void pauseTheGame() {

		pauseGame.SetActive (true);
		// Unlike endTheGame, pausing also mutes and pauses audio.
		Time.timeScale = 0f;
		gui.SetActive (false);
		AudioListener.pause = true;
		AudioListener.volume = 0f;

		GameObject.Find ("Main Camera").GetComponent<Gyro2> ().enabled = false;
		GameObject.Find ("Main Camera").GetComponent<MouseLook> ().enabled = false;
		GameObject.Find ("Main Camera").GetComponent<JoystickCamera> ().enabled = false;

		GUICamera.SetActive (false);
		shootbutton.SetActive (false);

		// The controls label is set to white each time the pause menu opens.
		controls.color = Color.white;
	}

	//after the second camera renders
	IEnumerator methodName() {
		// Waiting for the end of the frame lets the second camera's new position take effect
		// first.
		yield return new WaitForEndOfFrame ();
		// The render texture and the snapshot are made once and reused for each new target.
		if (rt == null) {
			// The render texture is 10% taller than the square read back from its lower-left
			// corner.
			rt = new RenderTexture ((int)displaysize, (int)(displaysize*1.1f), 24);
			screenShot = new Texture2D ((int)displaysize, (int)(displaysize), TextureFormat.RGB24, false);
		}
		GameObject.Find ("Camera").GetComponent<Camera> ().targetTexture = rt;
		GameObject.Find ("Camera").GetComponent<Camera> ().Render ();
		RenderTexture.active = rt;
		screenShot.ReadPixels (new Rect (0f,0f,(int)displaysize,(int)displaysize), 0, 0);
		screenShot.Apply ();


		GameObject.Find ("display").GetComponent<GUITexture> ().texture = screenShot;
		RenderTexture.active = null;
		// Main camera rendering is run again after the active render texture is cleared.
		Camera.main.Render ();

	}

	void LateUpdate() {
		if (takephoto) {
			StartCoroutine (methodName ());

			// Clearing the flag means one snapshot coroutine runs per new target.
			takephoto = false;
		}
	}
}
