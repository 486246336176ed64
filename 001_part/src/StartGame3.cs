/*
 * Runs one timed round of a shooting game: it localizes and sizes the pause and end menus, counts
 * down, then drops random scoring objects from ten spawn points until a 150-second clock runs out.
 * Update is the driver, moving through countdown, play, a 2.5-second wind-down and the end screen,
 * while also swinging four coloured lights. hitObject and addPoints keep the running score, and
 * endTheGame saves it as a best score. The pause, resume, audio and controls handlers share the
 * camera-mode and audio flags, which are also saved to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartGame3 : StartGame
{
    /// <summary>
    /// Filled in Start from the objects named SpawnPoint1 to SpawnPoint10, so index 0 is
    /// SpawnPoint1; SpawnObject picks an index from 0 to 9.
    /// </summary>
    private Transform[] spawnPoints;

    public Font normal;
    public Font thai;
    public Font hindi;

    SmartLocalization.LanguageManager lm;

    private Renderer audioTex;

    /// <summary>
    /// One bucket per TableObject value, filled in Start; SpawnObject picks a bucket by weighted
    /// chance and then a prefab within it.
    /// </summary>
    private ArrayList prefabs10;
    private ArrayList prefabs20;
    private ArrayList prefabs50;
    private ArrayList prefabs80;
    private ArrayList prefabs100;
    private ArrayList prefabs150;

    public GameObject scored;

    /// <summary>
    /// These four arrays run in parallel, one entry per light, in the order red, green, yellow,
    /// blue.
    /// </summary>
    private GameObject[] lights;
    private bool[] lightsUp;
    private float[] lightsUpTimeOut;
    private float[] lightsOnTimeOut;
    private bool gameEnd;
    private float gameEndCounter;

    /// <summary>
    /// Round length in seconds. The timer first shows seconds minus one (2:30), and the round ends
    /// once the value drops below zero.
    /// </summary>
    private float seconds = 151;
    /// <summary>
    /// Stays true until the first frame of the wind-down, so the fade and the weapon's SetFinished
    /// run only once and the end sequence is not started again.
    /// </summary>
    private bool lowerPistol = true;

    /// <summary>
    /// Countdown step, lowered once per second; 4 shows nothing, 3 to 1 show digits, 0 shows GO!
    /// and -1 starts play.
    /// </summary>
    private int count = 5;
    private float counter = upper;
    private float startcounter;
    private bool started;
    private static float upper = 1000;
    public GameObject[] prefabs;
    /// <summary>
    /// The last three spawn indices, newest first. The -1 starting values match no real index, so
    /// the first spawns are not restricted.
    /// </summary>
    private int[] lastSpawnPos = {-1, -1, -1};
    GameObject shootbutton;
    GameObject GUICamera;
    private bool audioOn;
    private bool gyroscopeOn;
    private GameObject newscore;
    private TextMesh controls;
    private TextMesh youscored;
    private GUITexture pausebutton;
    private GUITexture crosshair;
    private GUIText points;
    private GUIText countdown;
    private GUIText time;
    private int totalpoints = 0;
    private GameObject gui;
    private GameObject endGame;
    private GameObject pauseGame;
    private bool ak47 = false;


    //spawn

    private float spawnTimeOut = 1;

    /// <summary>
    /// If focus changes while the pause menu is open, audio is paused again, so a paused game stays
    /// silent when the player comes back to it.
    /// </summary>
    public void OnApplicationFocus()
    {
        if (pauseGame != null && pauseGame.activeInHierarchy)
        {
            AudioListener.pause = true;
        }
    }

    private void SpawnObject()
    {


        // The integer Range excludes its upper bound, giving 1 to 24. The chances are 8/24 for
        // value 10, 6 for 20, 4 for 50, 3 for 80, 2 for 100 and 1 for 150.
        long rand = Random.Range(1, 25);

        ArrayList l = null;

        if (rand > 0 && rand < 9)
        {
            l = prefabs10;
        } else if (rand > 8 && rand < 15)
        {
            l = prefabs20;
        } else if (rand > 14 && rand < 19)
        {
            l = prefabs50;
        } else if (rand > 18 && rand < 22)
        {
            l = prefabs80;
        } else if (rand == 22 || rand == 23)
        {
            l = prefabs100;
        } else if (rand == 24)
        {
            l = prefabs150;
        }

        long pos = Random.Range(0, 10);
        // Draws again until the index differs from the last three spawns, so at most three of the
        // ten points are ever excluded and the loop always ends.
        while (pos == lastSpawnPos[0] || pos == lastSpawnPos[1] || pos == lastSpawnPos[2])
        {
            pos = Random.Range(0, 10);
        }

        GameObject g =
        (GameObject)Instantiate((GameObject)l[
            Random.Range(0, l.Count)],
            spawnPoints[pos].position,
            new Quaternion());

        // Frees the rigidbody and pushes it upward with an impulse scaled by its mass, so every
        // object gets the same launch speed. The random torque makes it tumble.
        g.GetComponent<TableObject>().freefall = true;
        g.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        g.GetComponent<Rigidbody>().AddForce(Vector3.up * 15 * g.GetComponent<Rigidbody>().mass, ForceMode.Impulse);
        Vector3 randRot = new Vector3(Random.Range(-2.0f, 2.0f), Random.Range(-2.0f, 2.0f), Random.Range(-2.0f, 2.0f));
        g.GetComponent<Rigidbody>().AddTorque(-transform.forward * randRot.z + transform.up * randRot.y, ForceMode.Impulse);
        // Shifts the history so the oldest entry drops out and the new index goes in front.
        lastSpawnPos[2] = lastSpawnPos[1];
        lastSpawnPos[1] = lastSpawnPos[0];
        lastSpawnPos[0] = (int)pos;
    }

    private void Awake()
    {
        lm = SmartLocalization.LanguageManager.Instance;
        // The language code read from PlayerPrefs selects the localization and also drives every
        // font, text shaping and size choice below.
        lm.ChangeLanguage(PlayerPrefs.GetString("language"));

        string gyroOrController = "Gyroscope";
        if (PlayerPrefs.GetInt("gyroscopeOn") != 1)
        {
            gyroOrController = "Joystick";
        }

        // Each row holds a localization key, the name of a scene TextMesh and its default scale.
        // The "Paused" row is a label only and is missing from the button list below.
        string[,] names =
        {
            { "Resume", "resume", "0.01"},
            { "Paused", "paused", "0.015" },
            { "Menu", "quit2", "0.01" },
            { gyroOrController, "controls", "0.01" },
            { "Audio", "audioon", "0.01" },
            { "Try Again", "tryagain", "0.01" },
            { "Menu", "quit", "0.01" }
        };

        Font specialFont = normal;
        if (PlayerPrefs.GetString("language").Equals("th"))
        {
            specialFont = thai;
        } else if (PlayerPrefs.GetString("language").Equals("hi"))
        {
            specialFont = hindi;
        }

        for (int j = 0; j < 7; ++j)
        {
            string textname = lm.GetTextValue(names[j, 0]);

            // Arabic and Persian strings go through ArabicFixer to shape and order the letters
            // before they are put in a TextMesh.
            if (PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa"))
            {
                textname = ArabicSupport.ArabicFixer.Fix(textname);
            }


            GameObject str = GameObject.Find(names[j, 1]);

            bool isEnglishsh = false;
            // Languages on this list keep the scene's own font. Any other language gets
            // specialFont, which stays the normal font unless the language is Thai or Hindi.
            string[] langs = { "en", "es", "it", "fr", "de", "nl", "da", "no", "sv", "fi", "et" };
            for (int i = 0; i < langs.Length; ++i)
            {
                if (langs[i].Equals(PlayerPrefs.GetString("language")))
                {
                    isEnglishsh = true;
                }
            }

            if (!isEnglishsh)
            {
                str.GetComponent<TextMesh>().font = specialFont;
                str.GetComponent<TextMesh>().GetComponent<Renderer>().material = specialFont.material;
            }

            str.GetComponent<TextMesh>().text = textname;

            float size = float.Parse(names[j, 2]);

            // Per-language scale overrides given as language, row index in names, and scale. For
            // example, Japanese with j == 4 (the Audio row) uses 0.0075 in place of 0.01.
            string[,] ex =
            {
                { "ja", "4", "0.0075" },
                { "ja", "5", "0.007" },
                { "ru", "1", "0.012" },
                { "ms", "1", "0.012" },
                { "da", "1", "0.01" },
                { "no", "1", "0.01" },
                { "sl", "1", "0.012" }
            };

            for (int i = 0; i < 7; ++i)
            {
                if (PlayerPrefs.GetString("language").Equals(ex[i, 0]) && j == int.Parse(ex[i, 1]))
                {
                    size = float.Parse(ex[i, 2]);
                }
            }

            // A zero z scale is harmless because the text is flat.
            str.transform.localScale = new Vector3(size, size, 0);
        }

        GameObject[] buttons =
        {
            GameObject.Find("resume"),
            GameObject.Find("quit2"),
            GameObject.Find("controls"),
            GameObject.Find("audioon"),
            GameObject.Find("tryagain"),
            GameObject.Find("quit")
        };

        // Each button's collider is replaced by a fresh BoxCollider, which Unity fits to the
        // renderer bounds of the new localized text, so the clickable area matches the translated
        // label.
        for (int i = 0; i < buttons.Length; ++i)
        {
            Destroy(buttons[i].GetComponent<BoxCollider>());
            buttons[i].AddComponent<BoxCollider>();
        }

    }

    // Use this for initialization
    void Start()
    {
        prefabs10 = new ArrayList();
        prefabs20 = new ArrayList();
        prefabs50 = new ArrayList();
        prefabs80 = new ArrayList();
        prefabs100 = new ArrayList();
        prefabs150 = new ArrayList();

        // Prefabs whose value is not one of the six bucket values are never spawned.
        for (int i = 0; i < prefabs.Length; ++i)
        {
            if (prefabs[i].GetComponent<TableObject>().value == 10)
            {
                prefabs10.Add(prefabs[i]);
            } else if (prefabs[i].GetComponent<TableObject>().value == 20)
            {
                prefabs20.Add(prefabs[i]);
            } else if (prefabs[i].GetComponent<TableObject>().value == 50)
            {
                prefabs50.Add(prefabs[i]);
            } else if (prefabs[i].GetComponent<TableObject>().value == 80)
            {
                prefabs80.Add(prefabs[i]);
            } else if (prefabs[i].GetComponent<TableObject>().value == 100)
            {
                prefabs100.Add(prefabs[i]);
            } else if (prefabs[i].GetComponent<TableObject>().value == 150)
            {
                prefabs150.Add(prefabs[i]);
            }
        }

        spawnPoints = new Transform[10];
        for (int i = 0; i < 10; ++i)
        {
            spawnPoints[i] = GameObject.Find("SpawnPoint" + (i + 1)).transform;
        }

        // Exactly one weapon object stays active and gets its Player enabled. Update and
        // endTheGame later look it up by the same "weapon" string.
        if (PlayerPrefs.GetString("weapon").Equals("ak47"))
        {
            ak47 = true;
            GameObject.Find("revolver").SetActive(false);
            GameObject.Find("ak47").GetComponent<Player>().enabled = true;
        } else
        {
            GameObject.Find("ak47").SetActive(false);
            GameObject.Find("revolver").GetComponent<Player>().enabled = true;
        }

        audioTex = GameObject.Find("audioonTex").GetComponent<Renderer>();

        lights = new
            GameObject[] { GameObject.Find("DirectionalRed"), GameObject.Find("DirectionalGreen"), GameObject.Find("DirectionalYellow"), GameObject.Find("DirectionalBlue") };
        // The lights start out of phase: two swing up and two down, and lights 1 and 3 start
        // switched off.
        lightsUp = new bool[] { false, true, true, false };
        lightsUpTimeOut = new float[] {
        Random.Range(1.0f, 5.0f), Random.Range(1.0f, 5.0f), Random.Range(1.0f, 5.0f), Random.Range(1.0f, 5.0f) };
        lightsOnTimeOut = new float[] {
        Random.Range(0.5f, 2.0f), Random.Range(0.5f, 2.0f), Random.Range(0.5f, 2.0f), Random.Range(0.5f, 2.0f) };

        lights[1].GetComponent<Light>().enabled = false;
        lights[3].GetComponent<Light>().enabled = false;

        GUICamera = GameObject.Find("GUI Camera");
        shootbutton = GameObject.Find("shootbutton");

        // A missing audio preference defaults to on.
        if (!(PlayerPrefs.HasKey("audioOn")))
        {
            PlayerPrefs.SetInt("audioOn", 1);
        }
        audioOn = PlayerPrefs.GetInt("audioOn") == 1;
        gyroscopeOn = PlayerPrefs.GetInt("gyroscopeOn") == 1;

        // Only one camera controller runs. Joystick mode starts from a fixed rotation, and
        // gyroscope mode hides the on-screen GUI camera that holds the joystick controls.
        if (!gyroscopeOn)
        {
            GameObject.Find("Main Camera").GetComponent<Gyro2>().enabled = false;
            GameObject.Find("Main Camera").transform.rotation = new Quaternion(0, 41.08456f, 0, 1);
        } else
        {
            GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = false;
            GUICamera.SetActive(false);
        }

        controls = GameObject.Find("controls").GetComponent<TextMesh>();
        if (audioOn)
        {
            audioTex.material = ticked;
        } else
        {
            audioTex.material = unticked;
            AudioListener.volume = 0f;
        }
        if (gyroscopeOn)
        {
            controls.text = lm.GetTextValue("Gyroscope");
        } else
        {
            controls.text = lm.GetTextValue("Joystick");
        }
        if (PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa"))
        {
            controls.text = ArabicSupport.ArabicFixer.Fix(controls.text);
        }

        pausebutton = GameObject.Find("pausebutton").GetComponent<GUITexture>();
        // A square pause button 7.5% of the screen width wide, centred horizontally near the top.
        // On a 1000x600 screen it is 75 px, x = -37.5, y = 300 - 75 - 3 = 222.
        pausebutton.pixelInset = new Rect(-Screen.width * 0.075f / 2f, Screen.height / 2 - Screen.width * 0.075f - Screen.height * 0.005f, Screen.width * 0.075f, Screen.width * 0.075f);

        endGame = GameObject.Find("endGame");
        pauseGame = GameObject.Find("pauseGame");

        crosshair = GameObject.Find("crosshair").GetComponent<GUITexture>();


        // A square crosshair 10% of the screen height, centred on the screen. It stays hidden
        // until play starts.
        crosshair.pixelInset = new Rect(-Screen.height * 0.1f / 2f, -Screen.height * 0.1f / 2f, Screen.height * 0.1f, Screen.height * 0.1f);

        crosshair.enabled = false;

        points = GameObject.Find("points").GetComponent<GUIText>();

        points.fontSize = (int)(Screen.width * 0.1f);

        // Font sizes scale with screen width. The points text is pinned near the top-left corner,
        // with an inset of 15% of its font size.
        points.pixelOffset = new Vector2(0 - Screen.width / 2 + points.fontSize * 0.15f, Screen.height / 2 - points.fontSize * 0.15f);
        points.enabled = false;

        time = GameObject.Find("time").GetComponent<GUIText>();

        time.fontSize = (int)(Screen.width * 0.1f);

        time.pixelOffset = new Vector2(Screen.width - time.fontSize * 5.25f, Screen.height / 2 - time.fontSize * 0.25f);
        time.enabled = false;

        countdown = GameObject.Find("countdown").GetComponent<GUIText>();

        countdown.fontSize = (int)(Screen.width * 0.15f);

        countdown.pixelOffset = new Vector2(0, countdown.fontSize * 0.4f);
        countdown.enabled = false;

        gui = GameObject.Find("gui");
        newscore = GameObject.Find("newscore");

        // Both menus are found while still active and then hidden. GameObject.Find cannot locate
        // inactive objects, which is why the lookups come first.
        endGame.SetActive(false);
        pauseGame.SetActive(false);

        // MouseLook steers the camera only when running in the editor.
        if (!Application.isEditor)
        {
            GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
        }
    }

    public override void hitObject(GameObject g)
    {
        GameObject scoreObject = (GameObject)Instantiate(scored, new Vector3(g.transform.position.x, g.transform.position.y + 1.5f, g.transform.position.z), Quaternion.LookRotation(Vector3.forward));
        // Lower-value objects score more: value 10 gives (170-10)/2 = 80 points, and value 150
        // gives 10.
        int scoreToAdd = (170 - g.GetComponent<TableObject>().value) / 2;
        scoreObject.GetComponent<TextMesh>().color = Color.yellow;
        scoreObject.GetComponent<TextMesh>().text = scoreToAdd.ToString();

        // Moving the hit object to Ignore Raycast keeps raycasts with the default layer mask from
        // hitting it again.
        g.layer = LayerMask.NameToLayer("Ignore Raycast");
        addPoints(scoreToAdd);
    }

    public override bool getGyro()
    {
        return gyroscopeOn;
    }

    void addPoints(int p)
    {
        // Stops any running fade first, so fast hits do not stack tweens.
        iTween.Stop(points.gameObject);
        totalpoints += p;
        // The score fades out over 0.1 s and back in after a 0.2 s delay. changePoints swaps the
        // text at 0.15 s, while the score is invisible.
        iTween.FadeTo(points.gameObject, iTween.Hash("alpha", 0, "time", 0.1f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(points.gameObject, iTween.Hash("alpha", 1, "delay", 0.2f, "time", 0.1f, "easetype", iTween.EaseType.linear));
        StartCoroutine(changePoints());
    }

    IEnumerator changePoints()
    {
        yield return new WaitForSeconds(0.15f);
        points.text = totalpoints.ToString();
        if (totalpoints < 0)
        {
            points.color = Color.red;
        } else
        {
            points.color = Color.yellow;
        }
    }

    public void endTheGame()
    {
        endGame.SetActive(true);

        // A timeScale of 0 freezes physics, spawning and the clock. The cameras and on-screen
        // controls are also turned off, so nothing moves behind the end screen.
        Time.timeScale = 0;
        gui.SetActive(false);

        GameObject.Find("youscored").GetComponent<TextMesh>().text = totalpoints.ToString();

        GameObject.Find("Main Camera").GetComponent<Gyro2>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = false;
        GUICamera.SetActive(false);
        shootbutton.SetActive(false);

        // A score equal to the stored best still counts as a new best and is saved. A lower score
        // hides the new-best label.
        if (PlayerPrefs.GetInt("points3") > totalpoints)
        {
            newscore.gameObject.SetActive(false);
        } else
        {
            PlayerPrefs.SetInt("points3", totalpoints);
        }

        // The new-best label is hidden for every language other than English, even when the score
        // was saved.
        if (!PlayerPrefs.GetString("language").Equals("en"))
        {
            newscore.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes pauseTheGame. Only the camera controller for the current gyroscopeOn value is
    /// enabled, so a controls change made while paused takes effect here.
    /// </summary>
    public override void resumePressed()
    {

        pauseGame.SetActive(false);

        Time.timeScale = 1f;
        gui.SetActive(true);

        AudioListener.pause = false;
        if (gyroscopeOn)
        {
            GameObject.Find("Main Camera").GetComponent<Gyro2>().enabled = true;
        } else
        {
            // Clears the camera's roll before the joystick takes over again.
            GameObject.Find("Main Camera").transform.eulerAngles = new Vector3(GameObject.Find("Main Camera").transform.eulerAngles.x, GameObject.Find("Main Camera").transform.eulerAngles.y, 0);
            GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = true;
            GUICamera.SetActive(true);
            shootbutton.SetActive(true);
        }

        if (Application.isEditor)
        {
            GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = true;
        }

        // Volume returns only if audio is on. audioPressed changes just the flag, so a choice made
        // in the pause menu is applied here.
        if (audioOn)
        {
            AudioListener.volume = 1f;
        }
    }

    public override void audioPressed()
    {
        audioOn = !audioOn;
        if (audioOn)
        {
            audioTex.material = ticked;
            PlayerPrefs.SetInt("audioOn", 1);
        } else
        {
            audioTex.material = unticked;
            PlayerPrefs.SetInt("audioOn", 0);
        }
    }

    /// <summary>
    /// The new mode is saved and shown at once, but the camera switch waits for resumePressed.
    /// </summary>
    public override void controlsPressed()
    {
        gyroscopeOn = !gyroscopeOn;
        if (gyroscopeOn)
        {
            controls.text = lm.GetTextValue("Gyroscope");
            PlayerPrefs.SetInt("gyroscopeOn", 1);
        } else
        {
            controls.text = lm.GetTextValue("Joystick");
            PlayerPrefs.SetInt("gyroscopeOn", 0);
        }
        if (PlayerPrefs.GetString("language").Equals("ar") || PlayerPrefs.GetString("language").Equals("fa"))
        {
            controls.text = ArabicSupport.ArabicFixer.Fix(controls.text);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameEnd)
        {

            gameEndCounter += Time.deltaTime;

            // First wind-down frame: the HUD fades out and the weapon is told the round has
            // finished. After 2.5 s the end screen opens.
            if (lowerPistol)
            {
                iTween.FadeTo(gui, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                GameObject.Find(PlayerPrefs.GetString("weapon")).GetComponent<Player>().SetFinished();
                lowerPistol = false;
            }

            if (gameEndCounter > 2.5f)
            {
                endTheGame();
                gameEnd = false;
            }

        } else
        {

            if (started)
            {
                // Spawning runs only during play. Each time the random 1 to 4 second timer runs
                // out, 1 to 3 objects spawn, because the integer Range excludes 4.
                if ((spawnTimeOut -= Time.deltaTime) < 0)
                {
                    spawnTimeOut = Random.Range(1f, 4f);

                    long i = Random.Range(1, 4);
                    for (int j = 0; j < i; ++j)
                    {
                        SpawnObject();
                    }
                }
            }
        }

        for (int i = 0; i < 4; ++i)
        {
            // Each light tilts at 20 degrees per second and turns back above 66 or below 36
            // degrees on x. Independent random timers flip its direction (every 1 to 5 s) and
            // switch it on or off (every 0.5 to 2 s).
            if (lightsUp[i])
            {
                lights[i].transform.localEulerAngles += new Vector3(Time.deltaTime * 20, 0);
                if (lights[i].transform.localEulerAngles.x > 66)
                {
                    lightsUp[i] = false;
                }
            } else
            {
                lights[i].transform.localEulerAngles -= new Vector3(Time.deltaTime * 20, 0);
                if (lights[i].transform.localEulerAngles.x < 36)
                {
                    lightsUp[i] = true;
                }
            }

            if ((lightsUpTimeOut[i] -= Time.deltaTime) < 0)
            {
                lightsUpTimeOut[i] = Random.Range(1.0f, 5.0f);
                lightsUp[i] = !lightsUp[i];
            }

            if ((lightsOnTimeOut[i] -= Time.deltaTime) < 0)
            {
                lightsOnTimeOut[i] = Random.Range(0.5f, 2.0f);
                lights[i].GetComponent<Light>().enabled = !lights[i].GetComponent<Light>().enabled;
            }
        }

        if (!started)
        {
            // Counts whole seconds before play. Starting from 5, the first tick only lowers the
            // count to 4, which adds a blank second before "3" appears.
            if ((startcounter += Time.deltaTime) > 1f)
            {
                startcounter = 0;
                count--;
                if (count < 4)
                {
                    if (count == 0)
                    {

                        if (PlayerPrefs.GetInt("musicOn") == 1)
                        {
                            GetComponent<AudioSource>().Play();
                        }
                        countdown.text = "GO!";

                        GameObject.Find(PlayerPrefs.GetString("weapon")).GetComponent<Player>().setStarted();

                    } else if (count == -1)
                    {
                        // With seconds at 151, this shows 150 s as 2:30 before the clock starts
                        // running.
                        int minutes2 = (int)((seconds - 1) / 60);
                        time.text = minutes2 + ":" + ((int)(seconds - 1 - minutes2 * 60)).ToString("00");

                        time.enabled = true;
                        points.enabled = true;
                        crosshair.enabled = true;
                        countdown.enabled = false;


                        started = true;
                    } else
                    {
                        countdown.enabled = true;
                        countdown.text = "" + count;
                    }
                }
            }
        } else if (seconds < 0)
        {
            // Once seconds goes negative the end sequence starts on the next frame, once only, so
            // the end screen is not opened again every frame.
            if (lowerPistol)
            {
                gameEnd = true;
            }
        } else
        {
            seconds -= Time.deltaTime;


            // For example, seconds = 89.7 gives minutes = 1 and a remainder of 29, so the timer
            // shows 1:29.
            int minutes = (int)(seconds / 60);
            time.text = minutes + ":" + ((int)(seconds - minutes * 60)).ToString("00");
        }
    }

    /// <summary>
    /// Besides freezing time, the pause turns off all three camera controllers. resumePressed turns
    /// back on only the one for the current mode.
    /// </summary>
    public override void pauseTheGame()
    {
        pauseGame.SetActive(true);

        Time.timeScale = 0;

        gui.SetActive(false);

        // Audio is both paused and muted. resumePressed unpauses it but restores volume only if
        // audio is on.
        AudioListener.pause = true;
        AudioListener.volume = 0f;

        GameObject.Find("Main Camera").GetComponent<Gyro2>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled = false;
        GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled = false;
        GUICamera.SetActive(false);
        shootbutton.SetActive(false);

        controls.color = Color.white;
    }
}
