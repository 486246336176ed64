using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ArabicSupport;
using SmartLocalization;

/// <summary>
/// Runs one timed shooting round: localizes the pause and end menus, sets up weapon, camera
/// controls and HUD, scrolls two endless shelves of randomly chosen scoring objects in opposite
/// directions, and counts down before and during play. Awake must run before Start, which relies on
/// the labels and colliders it prepares. Update drives the shelves, the countdown, the round timer
/// and the end sequence. hitObject and addPoints feed the score shown on the HUD and saved as a
/// best score by endTheGame, while the pause, resume, audio and controls overrides switch time
/// scale, audio and camera input between play and menus.
/// </summary>
public class StartGame2 : StartGame {

	public Font normal;
	public Font thai;
	public Font hindi;

	/// <summary>
	/// Shared by Awake, Start and controlsPressed to fetch localized strings for the current
	/// language.
	/// </summary>
	LanguageManager lm;
	Renderer audioTex;
	/// <summary>
	/// Round length in seconds; the pre-game display shows seconds - 1, so 151 reads "2:30".
	/// </summary>
	float seconds = 151;
	static float upper = 1000;
	bool lowerPistol = true;
	/// <summary>
	/// Countdown steps; the first decrement (to 4) shows nothing, so the visible sequence is 3, 2,
	/// 1, GO! before play begins at -1.
	/// </summary>
	int count = 5;
	float counter = upper;

	ArrayList prefabs10;
	ArrayList prefabs20;
	ArrayList prefabs50;
	ArrayList prefabs80;
	ArrayList prefabs100;
	ArrayList prefabs150;
	/// <summary>
	/// Two copies per shelf row: the 1 copy scrolls in front and the 2 copy trails one shelf width
	/// behind it.
	/// </summary>
	GameObject shelfA1, shelfA2, shelfB1, shelfB2;

	public GameObject shelfA, shelfB, scored;

	GameObject[] lights;

	bool gameEnd = false;
	float gameEndCounter = 0;

	float startcounter = 0;
	bool started = false;
	public GameObject[] prefabs;
	GameObject shootbutton, GUICamera;
	bool audioOn, gyroscopeOn;
	GameObject newscore;
	TextMesh controls, youscored;
	GUITexture pausebutton, crosshair;
	GUIText points, countdown, time;
	int totalpoints;
	GameObject gui, endGame, pauseGame;
	bool ak47;

	/// <summary>
	/// If the pause menu is up when focus changes, audio is forced back to paused.
	/// </summary>
	public void OnApplicationFocus(){
		if (pauseGame != null && pauseGame.activeInHierarchy) {
			AudioListener.pause = true;
		}
	}
		
	void Awake(){
		lm = LanguageManager.Instance;
		lm.ChangeLanguage(PlayerPrefs.GetString("language"));
		// Each row holds a localization key, the name of the menu TextMesh object and its default
		// scale; the controls row shows whichever input mode is active.
		string gyro = "Gyroscope"; if(PlayerPrefs.GetInt("gyroscopeOn") != 1) gyro = "Joystick"; string[,] list = new string[7,3]{ {"Resume", "resume", "0.01"}, {"Paused", "paused", "0.015"}, {"Menu", "quit2", "0.01"}, {gyro, "controls", "0.01"}, {"Audio", "audioon", "0.01"}, {"Try Again", "tryagain", "0.01"}, {"Menu", "quit", "0.01"} };
		Font font = normal; if(PlayerPrefs.GetString("language").Equals("th")) font = thai; else if(PlayerPrefs.GetString("language").Equals("hi")) font = hindi;
		// Row i also indexes the sizes table below, so the order of rows must stay as it is.
		for(int i = 0; i < 7; i++){
			
			string text = lm.GetTextValue(list[i,0]);
			// Arabic and Persian text goes through ArabicFixer before display.
			if(PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa")) text = ArabicFixer.Fix(text);

			GameObject go = GameObject.Find(list[i,1]);


			bool noFont = false;
			string[] noFonts = {"en", "es", "it", "fr", "de", "nl", "da", "no", "sv", "fi", "et"};
			for(int j = 0; j < noFonts.Length; j++) if(noFonts[j].Equals(PlayerPrefs.GetString("language"))) noFont = true;

			// Languages outside the noFonts list get the Thai, Hindi or normal font and its
			// material.
			if(!noFont){
				go.GetComponent<TextMesh>().font = font;
				go.GetComponent<TextMesh>().GetComponent<Renderer>().material = font.material;
			}
			go.GetComponent<TextMesh>().text = text;

			float num = float.Parse(list[i,2]);
			string[,] sizes = new string[7,3]{ {"ja", "4", "0.0075"}, {"ja", "5", "0.007"}, {"ru", "1", "0.012"}, {"ms", "1", "0.012"}, {"da", "1", "0.01"}, {"no", "1", "0.01"}, {"sl", "1", "0.012"} };
			// Overrides the scale for a language and row pair; for example with "ja", row 4
			// ("audioon") becomes 0.0075 instead of 0.01.
			for(int j = 0; j < 7; j++) if(PlayerPrefs.GetString("language").Equals(sizes[j,0]) && i == int.Parse(sizes[j,1])) num = float.Parse(sizes[j,2]);

			go.transform.localScale = new Vector3(num,num,0);

		}

		// Six of the seven labels are buttons; "paused" is text only and is left out.
		GameObject[] boxes = { GameObject.Find("resume"), GameObject.Find("quit2"), GameObject.Find("controls"), GameObject.Find("audioon"), GameObject.Find("tryagain"), GameObject.Find("quit") };

		for(int i = 0; i < boxes.Length; i++){
			// A freshly added BoxCollider is sized to the object's current bounds, so the
			// clickable area follows the new text and scale.
			Destroy(boxes[i].GetComponent<BoxCollider>());
			boxes[i].AddComponent<BoxCollider>();
		}

	}

	void Start () {

		prefabs10 = new ArrayList(); 
		prefabs20 = new ArrayList();
		prefabs50 = new ArrayList();
		prefabs80 = new ArrayList();
		prefabs100 = new ArrayList();
		prefabs150 = new ArrayList();

		// Prefabs are sorted into bins by their TableObject value; a value other than 10, 20, 50,
		// 80, 100 or 150 lands in no bin and never spawns.
		for(int i = 0; i < prefabs.Length; i++){
			if(prefabs[i].GetComponent<TableObject>().value == 10) prefabs10.Add(prefabs[i]);
			else if(prefabs[i].GetComponent<TableObject>().value == 20) prefabs20.Add(prefabs[i]);
			else if(prefabs[i].GetComponent<TableObject>().value == 50) prefabs50.Add(prefabs[i]);
			else if(prefabs[i].GetComponent<TableObject>().value == 80) prefabs80.Add(prefabs[i]);
			else if(prefabs[i].GetComponent<TableObject>().value == 100) prefabs100.Add(prefabs[i]);
			else if(prefabs[i].GetComponent<TableObject>().value == 150) prefabs150.Add(prefabs[i]);
		}

		// The first shelf copies start at the origin and hold no spawned objects.
		shelfA1 = (GameObject)Instantiate(shelfA, new Vector3(), new Quaternion());
		shelfB1 = (GameObject)Instantiate(shelfB, new Vector3(), new Quaternion());

		// Only the chosen weapon stays active and gets its Player component enabled.
		if(PlayerPrefs.GetString("weapon").Equals("ak47")){
			ak47 = true;
			GameObject.Find("revolver").SetActive(false);
			GameObject.Find("ak47").GetComponent<Player>().enabled = true;
		} else {
			GameObject.Find("ak47").SetActive(false);
			GameObject.Find("revolver").GetComponent<Player>().enabled = true;
		}

		audioTex = GameObject.Find("audioonTex").GetComponent<Renderer>();
		lights = new GameObject[] { GameObject.Find("DirectionalBlue"), GameObject.Find("DirectionalGreen"), GameObject.Find("DirectionalRed"), GameObject.Find("DirectionalYellow") };

		GUICamera = GameObject.Find("GUI Camera");
		shootbutton = GameObject.Find("shootbutton");

		if(!PlayerPrefs.HasKey("audioOn")) PlayerPrefs.SetInt("audioOn", 1);

		audioOn = (PlayerPrefs.GetInt("audioOn") == 1);
		gyroscopeOn = (PlayerPrefs.GetInt("gyroscopeOn") == 1);

		// Joystick mode disables gyro look and sets a fixed starting rotation; gyro mode drops the
		// joystick and its GUI camera.
		if(!gyroscopeOn){
			GameObject.Find("Main Camera").GetComponent<Gyro2>().enabled = false;
			GameObject.Find("Main Camera").transform.rotation = new Quaternion(0,41.08456f, 0, 1);
		} else {
			GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = false;
			GUICamera.SetActive(false);
		}

		controls = GameObject.Find("controls").GetComponent<TextMesh>();

		if(audioOn) audioTex.material = ticked;
		else {
			audioTex.material = unticked;
			AudioListener.volume = 0;
		}

		if(gyroscopeOn) controls.text = lm.GetTextValue("Gyroscope");
		else controls.text = lm.GetTextValue("Joystick");
		if(PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa")) controls.text = ArabicFixer.Fix(controls.text);

		pausebutton = GameObject.Find("pausebutton").GetComponent<GUITexture>();
		// The pause button is a square 7.5% of screen width, for example 75 px on a 1000 px wide
		// screen, near the top centre.
		pausebutton.pixelInset = new Rect(-Screen.width*.075f/2,Screen.height/2 - Screen.width*.075f - Screen.height*.005f, Screen.width*.075f, Screen.width*.075f);
		endGame = GameObject.Find("endGame");
		pauseGame = GameObject.Find("pauseGame");
	
		crosshair = GameObject.Find("crosshair").GetComponent<GUITexture>();
		// The crosshair is a centred square 10% of screen height, hidden until play starts.
		crosshair.pixelInset = new Rect(-Screen.height*0.1f/2,-Screen.height*0.1f/2, Screen.height*0.1f, Screen.height*0.1f);
		crosshair.enabled = false;

		points = GameObject.Find("points").GetComponent<GUIText>();
		points.fontSize = (int)(Screen.width*0.1f);
		points.pixelOffset = new Vector2(0 - Screen.width/2 + points.fontSize*.15f, Screen.height/2 - points.fontSize*.15f);
		points.enabled = false;

		time = GameObject.Find("time").GetComponent<GUIText>();
		time.fontSize = (int)(Screen.width*0.1f);
		time.pixelOffset = new Vector2(Screen.width - time.fontSize*5.25f, Screen.height/2 - time.fontSize*.25f);
		time.enabled = false;

		countdown = GameObject.Find("countdown").GetComponent<GUIText>();
		countdown.fontSize = (int)(Screen.width*0.15f);
		countdown.pixelOffset = new Vector2(0,countdown.fontSize*.4f);
		countdown.enabled = false;

		gui = GameObject.Find("gui");
		newscore = GameObject.Find("newscore");

		endGame.SetActive(false);
		pauseGame.SetActive(false);

		// MouseLook stays on only in the editor.
		if(!Application.isEditor) GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
	}

	public override void hitObject(GameObject g){
		GameObject score = (GameObject)Instantiate(scored, new Vector3(g.transform.position.x, g.transform.position.y + 1.5f, g.transform.position.z), g.transform.rotation);
		score.GetComponent<TextMesh>().color = Color.yellow;
		score.GetComponent<TextMesh>().text = g.GetComponent<TableObject>().value.ToString();
		// Moving the object to Ignore Raycast means later shots pass through it, so each object
		// scores once.
		g.layer = LayerMask.NameToLayer("Ignore Raycast");
		addPoints(g.GetComponent<TableObject>().value);
	}

	public override bool getGyro(){
		return gyroscopeOn;
	}

	void addPoints(int p){
		// Stopping running tweens first keeps rapid hits from stacking fades.
		iTween.Stop(points.gameObject);
		totalpoints += p;
		// The label fades out over 0.1 s and back in after 0.2 s; changePoints swaps the text at
		// 0.15 s, while it is invisible.
		iTween.FadeTo(points.gameObject, iTween.Hash("alpha", 0, "time", .1f, "easetype", iTween.EaseType.linear) );
		iTween.FadeTo(points.gameObject, iTween.Hash("alpha", 1, "delay", .2f, "time", .1f, "easetype", iTween.EaseType.linear) );

		StartCoroutine(changePoints());
	}

	IEnumerator changePoints(){
		yield return new WaitForSeconds(.15f);
		points.text = totalpoints.ToString();
		if(totalpoints < 0) points.color = Color.red;
		else points.color = Color.yellow;
	}

	/// <summary>
	/// Freezes time, shows the final score and turns off every camera input and touch control.
	/// </summary>
	public void endTheGame (){
		endGame.SetActive(true);
		Time.timeScale = 0;
		gui.SetActive(false);
		GameObject.Find("youscored").GetComponent<TextMesh>().text = totalpoints.ToString();

		GameObject.Find("Main Camera").GetComponent<Gyro2>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = false;
		GUICamera.SetActive(false);
		shootbutton.SetActive(false);

		// The stored best score is replaced when this round ties or beats it; otherwise the "new
		// score" marker is hidden.
		if(PlayerPrefs.GetInt("points2") > totalpoints){
			newscore.gameObject.SetActive(false);
		} else {
			PlayerPrefs.SetInt("points2", totalpoints);
		}

		// The marker is also hidden for any language other than English.
		if(!PlayerPrefs.GetString("language").Equals("en")) newscore.gameObject.SetActive(false);
	}

	public override void resumePressed(){
		pauseGame.SetActive(false);
		Time.timeScale = 1;
		gui.SetActive(true);
		AudioListener.pause = false;

		if(gyroscopeOn){
			GameObject.Find("Main Camera").GetComponent<Gyro2>().enabled = true;
		} else {
			// Clears camera roll before handing control back to the joystick.
			GameObject.Find("Main Camera").transform.eulerAngles = new Vector3(GameObject.Find("Main Camera").transform.eulerAngles.x, GameObject.Find("Main Camera").transform.eulerAngles.y, 0);
			GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = true;
			GUICamera.SetActive(true);
			shootbutton.SetActive(true);
		}

		if(Application.isEditor) GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = true;
		// Volume returns to 1 only if audio is switched on; pauseTheGame set it to 0.
		if(audioOn) AudioListener.volume = 1;
	}

	public override void audioPressed(){
		// Toggles the setting, the tick texture and the saved preference.
		audioOn = !audioOn;

		if(audioOn) {
			audioTex.material = ticked;
			PlayerPrefs.SetInt("audioOn", 1);
		} else {
			audioTex.material = unticked;
			PlayerPrefs.SetInt("audioOn", 0);
		}

	}

	public override void controlsPressed(){

		// Toggles the saved input mode and the label; Start reads the preference to choose the
		// camera input.
		gyroscopeOn = !gyroscopeOn;

		if(gyroscopeOn){
			controls.text = lm.GetTextValue("Gyroscope");
			PlayerPrefs.SetInt("gyroscopeOn", 1);
		} else {
			controls.text = lm.GetTextValue("Joystick");
			PlayerPrefs.SetInt("gyroscopeOn", 0);
		}
		if(PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa")) controls.text = ArabicFixer.Fix(controls.text);

	}

	/// <summary>
	/// Fills spawn points "Spawn1" through "Spawn" + x on the given shelf, each with a random
	/// prefab from a weighted value bin.
	/// </summary>
	void loadShelf(GameObject theshelf, int x){
		for(int i = 1; i < x + 1; i++){
			// Random.Range with ints excludes the maximum, so j is 1 to 24.
			int j = Random.Range(1, 25);
			ArrayList al = null;
			
			// Weights out of 24 are 8 for value 10, 6 for 20, 4 for 50, 3 for 80, 2 for 100 and 1
			// for 150.
			if(j > 0 && j < 9) al = prefabs10;
			else if(j > 8 && j < 15) al = prefabs20;
			else if(j > 14 && j < 19) al = prefabs50;
			else if(j > 18 && j < 22) al = prefabs80;
			else if(j == 22 || j == 23) al = prefabs100;
			else if(j == 24) al = prefabs150;
			
			GameObject go = (GameObject)Instantiate((GameObject)al[Random.Range(0,al.Count)], theshelf.transform.FindChild("Spawn" + i.ToString()).position, new Quaternion());
			// Spawned objects are shrunk to 75% of their prefab scale.
			float num = go.transform.localScale.x*.75f;

			go.transform.localScale = new Vector3(num, num, num);
			go.GetComponent<TableObject>().setSpawn(theshelf.transform.FindChild("Spawn" + i.ToString()));
			go.SetActive(false);
			go.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update() {

		// Shelves move 2 units per second, shelf A toward +x and shelf B toward -x.
		float speed = 2;

		if(shelfA1 != null){
			shelfA1.transform.position += new Vector3(Time.deltaTime*speed, 0,0);
		}

		if(shelfA2 != null){
			shelfA2.transform.position += new Vector3(Time.deltaTime*speed, 0,0);
			// Once the trailing copy passes x 0.5 it takes over the front, the old front is
			// destroyed, and a new copy is placed one renderer width behind and filled with 28
			// objects.
			if(shelfA2.transform.position.x > 0.5f){
				Destroy(shelfA1);
				shelfA1 = shelfA2;
				shelfA2 = (GameObject)Instantiate(shelfA, new Vector3(-shelfA.GetComponent<Renderer>().bounds.size.x + shelfA1.transform.position.x,0,0), new Quaternion());
				loadShelf(shelfA2, 28);
			}
		} else {
			// Before a second copy exists, it is created as soon as the first one passes 0.5,
			// which is after 0.25 s from the origin.
			if(shelfA1.transform.position.x > 0.5f){
				shelfA2 = (GameObject)Instantiate(shelfA, new Vector3(-shelfA.GetComponent<Renderer>().bounds.size.x + shelfA1.transform.position.x,0,0), new Quaternion());
				loadShelf(shelfA2, 28);
			}
		}

		if(shelfB1 != null){
			shelfB1.transform.position -= new Vector3(Time.deltaTime*speed, 0,0);
		}
		if(shelfB2 != null){
			shelfB2.transform.position -= new Vector3(Time.deltaTime*speed, 0,0);
			// Mirror of shelf A toward -x, with 14 objects per new copy.
			if(shelfB2.transform.position.x < -0.5f){
				Destroy(shelfB1);
				shelfB1 = shelfB2;
				shelfB2 = (GameObject)Instantiate(shelfB, new Vector3(shelfB.GetComponent<Renderer>().bounds.size.x + shelfB1.transform.position.x, 0, 0), new Quaternion());
				loadShelf(shelfB2, 14);
			}
		} else {
			if(shelfB1.transform.position.x < -0.5f){
				shelfB2 = (GameObject)Instantiate(shelfB, new Vector3(shelfB.GetComponent<Renderer>().bounds.size.x + shelfB1.transform.position.x, 0, 0), new Quaternion());
				loadShelf(shelfB2, 14);
			}
		}


		if(gameEnd){ // GAMEEND

			gameEndCounter += Time.deltaTime;

			// lowerPistol makes the fade and weapon finish run once; clearing it also stops the
			// timer branch from setting gameEnd again.
			if(lowerPistol){
				iTween.FadeTo(gui, iTween.Hash("alpha", 0, "time", .5f, "easetype", iTween.EaseType.linear) );
				GameObject.Find(PlayerPrefs.GetString("weapon")).GetComponent<Player>().SetFinished();
				lowerPistol = false;
			}

			if(gameEndCounter > 2.5f) {
				endTheGame();
				gameEnd = false;
			}
		}

		for(int i = 0; i < lights.Length; i++){
			// The four coloured lights spin at 50 degrees per second.
			lights[i].transform.localEulerAngles -= new Vector3(0, Time.deltaTime*50, 0);
		}

		if(!started){
			
			startcounter += Time.deltaTime;
			
			// Each second of unscaled-by-menu game time advances the countdown one step.
			if(startcounter > 1){
				
				startcounter = 0;
				count--;
				if(count < 4){
					if(count == 0){
						
						if(PlayerPrefs.GetInt("musicOn") == 1){
							// Music starts at GO! only when the musicOn preference is 1.
							GetComponent<AudioSource>().Play();
						}
						
						countdown.text = "GO!";

						GameObject.Find(PlayerPrefs.GetString("weapon")).GetComponent<Player>().setStarted();
					} else if(count == -1){
						
						// Shows the starting time one second below the field, matching the value
						// after the first tick, for example 150 gives "2:30".
						int mins = (int)((seconds - 1)/60);
						time.text = mins.ToString() + ":" + ((int)((seconds - 1) - mins*60)).ToString("00");
						time.enabled = true;
						points.enabled = true;
						crosshair.enabled = true;
						countdown.enabled = false;
						started = true;
					} else {
						countdown.enabled = true;
						countdown.text = count.ToString();
					}
				}
			}
		} else {
			// The timer stops at the first frame below zero, and the end screen follows once,
			// after 2.5 seconds.
			if(seconds < 0){
				if(lowerPistol) gameEnd = true;
			} else {
				seconds -= Time.deltaTime;
				int sec = (int)(seconds / 60);
				time.text = sec.ToString() + ":" + ((int)(seconds - sec*60)).ToString("00");			}

		}
		
	}

	/// <summary>
	/// Freezes time, mutes and pauses audio, shows the pause menu and turns off all camera input
	/// and touch controls.
	/// </summary>
	public override void pauseTheGame(){
		pauseGame.SetActive(true);
		Time.timeScale = 0;
		gui.SetActive(false);
		AudioListener.pause = true;
		AudioListener.volume = 0;

		GameObject.Find("Main Camera").GetComponent<Gyro2>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = false;
		GUICamera.SetActive(false);
		shootbutton.SetActive(false);

		controls.color = Color.white;

	}
}
