/*
 * Controls the player's gun in a shooting game. Start picks the revolver or AK-47 model from the
 * weapon preference, sets its resting pose and sizes the on-screen fire button. setStarted raises
 * the gun and turns firing on when the raise ends, and SetFinished lowers it and turns firing off.
 * Update reads the mouse or the fire button and calls Fire, which for the revolver waits until the
 * cylinder and hammer have turned. Fire kicks the gun back, casts a ray from the screen centre and
 * spawns impact effects, and its tween chains into Back and then ResetGun.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    public GameObject woodHole;
    public GameObject roofHole;
    public GameObject metalHole;
    public GameObject wallHole;
    public GameObject woodImpact;
    public GameObject metalImpact;
    public GameObject concreteImpact;
    public GameObject brickImpact;
    public GameObject glassImpact;
    public GameObject ceramicImpact;
    public GameObject genericImpact;
    /// <summary>
    /// Set only when the raise tween in setStarted finishes, and cleared by SetFinished; Update
    /// fires only while it is true.
    /// </summary>
    private bool started;
    private GameObject cylinder;
    private GameObject hammer;
    private GameObject revolver;
    private GameObject muzzle;
    public LayerMask mask;
    /// <summary>
    /// Model pose recorded in SetStarted2; ResetGun snaps the model back to it after each shot.
    /// </summary>
    private Vector3 localrevolverpos;
    private Vector3 localrevolverrot;
    private GUITexture button;
    private GUITexture buttonback;
    private GameObject shootbutton;
    private StartGame game;
    /// <summary>
    /// Chosen once in Start from the weapon preference; it switches between one shot per press and
    /// firing while the input is held.
    /// </summary>
    private bool ak47 = false;
    public AudioClip shootSound;
    public AudioClip loadSound;
    private GameObject instanceBullet;
    private int currentID;
    /// <summary>
    /// Seconds since the last revolver shot; starting at 0.25 lets the first shot through at once,
    /// and Fire sets it to 0 to begin the cooldown in Update.
    /// </summary>
    private float counter = 0.25f;
    /// <summary>
    /// AK-47 fire gate, cleared when a shot starts and set again by ResetGun, so the fire rate
    /// follows the recoil chain: 0.025 s in Fire plus 0.02 s in Back is 0.045 s, about 22 shots per
    /// second.
    /// </summary>
    private bool gunReset = true;

    void Start() {
        if(PlayerPrefs.GetString("weapon").Equals("ak47")) {
            ak47 = true;
        }
        if(ak47)
            revolver = GameObject.Find("ak47").gameObject;
        else
            revolver = GameObject.Find("revolver").gameObject;
        // Offsets added once to the model's rest pose: the revolver tilts 36 degrees and drops
        // 0.2, the AK-47 tilts 26 degrees and drops 0.05.
        float orx = 36f;
        float opy = -0.2f;
        if(ak47) {
            orx = 26f;
            opy = -0.05f;
        }
        revolver.transform.localEulerAngles += new Vector3(orx,0.0f,0.0f);
        revolver.transform.localPosition += new Vector3(0.0f,opy,0.0f);
        muzzle = transform.FindChild("muzzle").gameObject;
        muzzle.SetActive(false);
        // Only the revolver has a cylinder and hammer; for the AK-47 both stay null, and each use
        // of them is guarded by an !ak47 check.
        if(!ak47) {
            cylinder = revolver.transform.FindChild("Cylinder").gameObject;
            hammer = revolver.transform.FindChild("hammer").gameObject;
        }
        button = GameObject.Find("button").GetComponent<GUITexture>();
        buttonback = GameObject.Find("buttonback").GetComponent<GUITexture>();
        // Square button whose side is a quarter of the screen height, offset from the texture's
        // anchor: on a 1920x1080 screen w is 270 and the inset is x 622.5, y -405, 270 by 270.
        float w = Screen.height*0.25f;
        button.pixelInset = new Rect((Screen.width/2)-(w*1.25f),-((Screen.height/2)-(w*0.5f)),w,w);
        buttonback.pixelInset = button.pixelInset;
        game = GameObject.Find("room").GetComponent<StartGame>();
        shootbutton = GameObject.Find("shootbutton");
        // In gyro mode the on-screen button is hidden, and Update reads the mouse instead.
        if(game.getGyro())
            shootbutton.SetActive(false);
    }

    private void Back() {
        float ti = 0.1f;
        float depth = 0.3f;
        float dep = 0.025f;
        if(ak47) {
            ti = 0.02f;
            depth /= 2;
            dep /= 2;
        }
        // Returns the gun by the same amount Fire pushed it, then calls ResetGun; the tilt
        // recovers in half the time of the slide.
        iTween.MoveBy(gameObject,iTween.Hash("z",depth,"time",ti,"oncomplete","ResetGun","easetype",iTween.EaseType.linear));
        iTween.RotateBy(gameObject,iTween.Hash("x",dep,"time",ti/2,"easetype",iTween.EaseType.linear));
        muzzle.SetActive(false);
    }

    private void Fire() {
        float ti = 0.05f;
        float depth = -0.3f;
        float dep = -0.025f;
        if(ak47) {
            ti = 0.025f;
            depth /= 2;
            dep /= 2;
        }
        muzzle.SetActive(true);
        // oncomplete chains to Back, and Back chains to ResetGun, which makes up the whole recoil
        // cycle.
        iTween.MoveBy(gameObject,iTween.Hash("z",depth,"time",ti,"oncomplete","Back","easetype",iTween.EaseType.linear));
        iTween.RotateBy(gameObject,iTween.Hash("x",dep,"time",ti,"easetype",iTween.EaseType.linear));
        counter = 0f;
        GetComponent<AudioSource>().PlayOneShot(shootSound);
        // Aims from the centre of the screen, so the shot follows the camera and not the gun
        // model; hits beyond 15 units or outside mask are ignored.
        Ray theRay = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        RaycastHit target;
        if(Physics.Raycast(theRay,out target,15f,mask.value)) {
            TableObject tab = target.transform.gameObject.GetComponent<TableObject>();
            if(tab != null) {
                Vector3 hitPoint = Vector3.zero;
                // hitPoint is a fixed vector per scene index rather than the ray's hit point;
                // scenes other than 1, 3 and 4 pass a zero vector.
                if(Application.loadedLevel==1)
                    hitPoint = new Vector3(0f,1f,2f);
                else if(Application.loadedLevel==3)
                    hitPoint = new Vector3(0f,0.5f,0.5f);
                else if(Application.loadedLevel==4)
                    hitPoint = new Vector3(0f,0f,0.2f);
                int points = tab.hit(hitPoint);
                game.hitObject(target.transform.gameObject);
                string objName = target.transform.name;
                // The effect is chosen by name prefix and falls back to genericImpact; checks run
                // in order, so cup( and cup2, or teapot( and teapot2, pick different tints.
                GameObject sound = genericImpact;
                if(objName.StartsWith("bin") || objName.StartsWith("can") || objName.StartsWith("pot") || objName.StartsWith("toaster") || objName.StartsWith("watering")) {
                    sound = metalImpact;
                } else if(objName.StartsWith("Barrel")) {
                    sound = woodImpact;
                } else if(objName.StartsWith("bottle")) {
                    // The tint is set on the referenced effect object before it is instantiated,
                    // so the copy inherits it and the tint stays until another hit changes it.
                    glassImpact.GetComponent<ParticleSystem>().startColor = new Color(0.5f,1f,0.5f);
                    sound = glassImpact;
                } else if(objName.StartsWith("beer")) {
                    glassImpact.GetComponent<ParticleSystem>().startColor = new Color(1f,0.6f,0.3f);
                    sound = glassImpact;
                } else if(objName.StartsWith("cup(")) {
                    ceramicImpact.GetComponent<ParticleSystem>().startColor = new Color(1f,0.5f,0.5f);
                    sound = ceramicImpact;
                } else if(objName.StartsWith("cup2")) {
                    ceramicImpact.GetComponent<ParticleSystem>().startColor = new Color(0.4f,1f,0.4f);
                    sound = ceramicImpact;
                } else if(objName.StartsWith("teapot(")) {
                    ceramicImpact.GetComponent<ParticleSystem>().startColor = new Color(1f,1f,0.4f);
                    sound = ceramicImpact;
                } else if(objName.StartsWith("teapot2")) {
                    ceramicImpact.GetComponent<ParticleSystem>().startColor = new Color(0.6f,0.6f,1f);
                    sound = ceramicImpact;
                } else if(objName.StartsWith("teapot3")) {
                    ceramicImpact.GetComponent<ParticleSystem>().startColor = new Color(1f,0.75f,1f);
                    sound = ceramicImpact;
                } else if(objName.StartsWith("vase1(")) {
                    ceramicImpact.GetComponent<ParticleSystem>().startColor = new Color(1f,1f,1f);
                    sound = ceramicImpact;
                } else if(objName.StartsWith("vase1_2")) {
                    ceramicImpact.GetComponent<ParticleSystem>().startColor = new Color(0.6f,0.6f,1f);
                    sound = ceramicImpact;
                } else if(objName.StartsWith("vase2(")) {
                    ceramicImpact.GetComponent<ParticleSystem>().startColor = new Color(0.75f,0.75f,1f);
                    sound = ceramicImpact;
                } else if(objName.StartsWith("vase2_2")) {
                    ceramicImpact.GetComponent<ParticleSystem>().startColor = new Color(1f,1f,0.3f);
                    sound = ceramicImpact;
                }

                // The effect faces along the surface normal, gets a random pitch between 0.9 and
                // 1.1 so repeated hits sound different, and is destroyed after 1 s.
                GameObject fx = (GameObject)Instantiate(sound,target.point,Quaternion.LookRotation(target.normal));
                fx.GetComponent<AudioSource>().pitch = Random.Range(0.9f,1.1f);
                Destroy(fx,1f);
            } else {
                string objName = target.transform.name;
                GameObject snd = null;
                GameObject fx = null;
                // Surfaces that are not TableObjects get a bullet-hole decal plus a matching
                // impact sound; most names must match exactly, and shelves match by prefix.
                if(objName.Equals("floor") || objName.Equals("toptable") || objName.StartsWith("room2shelf")) {
                    fx = woodHole;
                    snd = woodImpact;
                } else if(objName.Equals("roof")) {
                    snd = concreteImpact;
                    fx = roofHole;
                } else if(objName.Equals("room") || objName.Equals("roomwall")) {
                    snd = brickImpact;
                    fx = wallHole;
                } else if(objName.Equals("bottomtable")) {
                    fx = metalHole;
                    snd = metalImpact;
                }

                // Raising the decal 0.005 along the normal keeps it just above the surface; it
                // lasts 5 s.
                GameObject instancefx = (GameObject)Instantiate(fx,target.point+(target.normal*0.005f),Quaternion.LookRotation(target.normal));
                Destroy(instancefx,5f);
                // Holes on the table top and on shelves become children of the hit object, so they
                // move with it.
                if(objName.Equals("toptable") || objName.StartsWith("room2shelf"))
                    instancefx.transform.parent = target.transform;

                GameObject sound = (GameObject)Instantiate(snd,target.point,Quaternion.LookRotation(target.normal));
                sound.GetComponent<AudioSource>().pitch = Random.Range(0.9f,1.1f);
                Destroy(sound,1f);
            }
        }
    }

    private void SetStarted2() {
        started = true;
        // Records the model's local pose, which already holds the offsets added in Start, for
        // ResetGun to restore after each shot.
        localrevolverpos = revolver.transform.localPosition;
        localrevolverrot = revolver.transform.localEulerAngles;
    }

    public void setStarted() {
        GetComponent<AudioSource>().PlayOneShot(loadSound);
        // dep is the rotation and rot the upward move; the AK-47 uses smaller amounts.
        float dep = -0.1f;
        float rot = 0.2f;
        if(ak47) {
            dep = -0.0722222250f;
            rot = 0.05f;
        }
        iTween.RotateBy(gameObject,iTween.Hash("x",dep,"time",1f,"easetype",iTween.EaseType.linear));
        // Firing stays off until this move ends and SetStarted2 sets started.
        iTween.MoveBy(gameObject,iTween.Hash("y",rot,"time",1f,"oncomplete","SetStarted2","easetype",iTween.EaseType.linear));
    }

    /// <summary>
    /// Exact reverse of setStarted; started is cleared at once so no shot fires while or after lowering.
    /// </summary>
    public void SetFinished() {
        float dep = 0.1f;
        float rot = -0.2f;
        if(ak47) {
            dep = 0.0722222250f;
            rot =  -0.05f;
        }
        started = false;
        iTween.RotateBy(gameObject,iTween.Hash("x",dep,"time",1f,"easetype",iTween.EaseType.linear));
        iTween.MoveBy(gameObject,iTween.Hash("y",rot,"time",1f,"easetype",iTween.EaseType.linear));
    }

    private void ResetGun() {
        if(!ak47)
            hammer.transform.localEulerAngles = new Vector3(270f,hammer.transform.localEulerAngles.y,hammer.transform.localEulerAngles.z);
        revolver.transform.localPosition = localrevolverpos;
        revolver.transform.localEulerAngles = localrevolverrot;
        gunReset = true;
    }

    /// <summary>
    /// Draws the 10-unit ray in cyan and, on a hit, draws yellow up to the hit point and logs the
    /// object's name; unlike Fire, it ignores mask.
    /// </summary>
    private void drawDebugRay(Ray ray) {
        Debug.DrawRay(ray.origin, ray.direction * 10f, Color.cyan);

        RaycastHit rayhit;
        if (Physics.Raycast(ray, out rayhit, 10f)) {
            Debug.DrawRay(ray.origin, ray.direction * rayhit.distance, Color.yellow);
            Debug.Log("hit = " + rayhit.transform.gameObject.name);
        }
    }

    void Update() {
        // Revolver cooldown: for 0.25 s after a shot, input is ignored and the button backing is
        // dimmed to alpha 0.1. The AK-47 skips this and relies on gunReset.
        if(counter<0.25f && !ak47) {
            counter +=Time.deltaTime;
            buttonback.color = new Color(buttonback.color.r,buttonback.color.g,buttonback.color.b,0.1f);
        } else {
            buttonback.color = new Color(buttonback.color.r,buttonback.color.g,buttonback.color.b,1f);
            bool shoot = false;
            if(game.getGyro()) {
                // The revolver fires once per press; the AK-47 fires on every frame the button is
                // held, limited by gunReset.
                if(!ak47)
                    shoot = Input.GetMouseButtonDown(0);
                else
                    shoot = Input.GetKey("mouse 0");
            } else if(shootbutton.activeInHierarchy) {
                // A touch on the button counts: for the revolver it must have just begun, for the
                // AK-47 it must be held still, because a moving finger has the Moved phase and
                // does not fire.
                foreach(Touch toucher in Input.touches) {
                    TouchPhase phase;
                    if(!ak47)
                        phase = TouchPhase.Began;
                    else
                        phase = TouchPhase.Stationary;
                    if(toucher.phase==phase && button.HitTest(toucher.position)) {
                        shoot = true;
                    }
                }
            }
            // No shot while timeScale is 0 or before the raise has finished.
            if(shoot && Time.timeScale!=0f && started) {
                if(!ak47) {
                    // Turns the cylinder an eighth of a revolution and flicks the hammer back and
                    // forward; Fire runs only when the return ends, 0.04 s delay plus 0.03 s,
                    // which is 0.07 s after the press.
                    iTween.RotateBy(cylinder,iTween.Hash("z",0.125f,"time",0.06f,"easetype",iTween.EaseType.linear));
                    iTween.RotateBy(hammer,iTween.Hash("x",-0.15f,"time",0.03f,"easetype",iTween.EaseType.linear));
                    iTween.RotateBy(hammer,iTween.Hash("x",0.15f,"delay",0.04f,"time",0.03f,"onCompleteTarget",this.gameObject,"oncomplete","Fire","easetype",iTween.EaseType.linear));
                } else if(gunReset) {
                    gunReset = false;
                    Fire();
                }
            }
        }
    }
}
