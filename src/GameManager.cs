/*
 * Runs one driving level. Start reads the vehicle index from LevelManager, moves that vehicle to
 * the start point, destroys the other vehicles and aims the main camera at it. Update runs the
 * countdown, reloads the scene if the vehicle body drops too low, and detects a finished park. The
 * input methods forward driving commands to the vehicle body by SendMessage and drop them once
 * time is up, the level is completed, the car has crashed or settings are open. Spot triggers keep
 * a count of overlapped parking spots through parkingSpotEnter and parkingSpotExit. Start must run
 * before any other method, because root is null until it does.
 */
using UnityEngine;

[System.Serializable]
public class GameManager : MonoBehaviour {

    public Transform[] vehicles;
    public Transform startPoint;
    public int levelTime = 60;

    private int selectedVehicleIndex;
    private Transform root;
    /// <summary>
    /// Number of spot triggers the body is inside. It has no bounds, and the level completes only
    /// when it is exactly 2.
    /// </summary>
    private int parkingSpots;
    private bool crashed;
    private bool levelCompleted;
    private int timeLeft;
    /// <summary>
    /// Moved forward while settings are open, so that paused time is not counted against the timer.
    /// </summary>
    private float startTime;
    private bool timeIsUp;
    private int levelBestTime;
    private bool settingsActive;
    private float bannerPauseTime; 
    private bool bannerPaused;
    /// <summary>
    /// 0 is the chase view with the mirrors hidden and 1 is the front view with the mirrors shown.
    /// Any other value is only stored and passed to the camera.
    /// </summary>
    private int camType;

    public virtual int getCamType()
    {
        return camType;
    }

    /// <summary>
    /// Walks only the direct children of root, matching them by name, then tells the camera to
    /// reset its angles for modes 0 and 1.
    /// </summary>
    public virtual void setCamType(int type) {
        camType = type;
        if (camType == 0)
        {
            foreach(Transform child in root)
            {
                if (child.gameObject.name == "CameraTarget")
                {
                    child.transform.localPosition = new Vector3(0, 3.5f, 0.5f);
                    Camera.main.fov = 65;
                }
                else if (child.gameObject.name == "RearMirror")
                {
                    child.renderer.enabled = false;
                }
                else if (child.gameObject.name == "RearMirrorLeft")
                {
                    child.renderer.enabled = false;
                }
                else if (child.gameObject.name == "RearMirrorRight")
                {
                    child.renderer.enabled = false;
                }
            }
            Camera.main.SendMessage("resetCameraAngles", SendMessageOptions.DontRequireReceiver);
        }
        else if (camType == 1)
        {
            // Its world height is sent to the camera so the front view sits at that height.
            Transform frontCamPosition = root.FindChild("FrontCamPos");
            foreach (Transform child in root)
            {
                if (child.gameObject.name == "CameraTarget")
                {
                    child.transform.localPosition = new Vector3(0, -0.6f, 15.2f);
                    Camera.main.fov = 75;
                }
                else if (child.gameObject.name == "RearMirror")
                {
                    child.renderer.enabled = true;
                }
                else if (child.gameObject.name == "RearMirrorLeft")
                {
                    child.renderer.enabled = true;
                }
                else if (child.gameObject.name == "RearMirrorRight")
                {
                    child.renderer.enabled = true;
                }
            }
            Camera.main.SendMessage("setFrontCamHeight", frontCamPosition.transform.position.y, SendMessageOptions.DontRequireReceiver);
            Camera.main.SendMessage("resetCameraAngles", SendMessageOptions.DontRequireReceiver);
        }
        // Sent for every type value, including values that neither branch handles.
        Camera.main.SendMessage("setCamType", camType, SendMessageOptions.DontRequireReceiver);
    }

    public virtual int getLevelTime()
    {
        return levelTime;
    }

    public virtual int getTimeLeft()
    {
        return timeLeft;
    }

    public virtual bool isTimeisUp()
    {
        return timeIsUp;
    }

    public virtual bool isFreeDriving()
    {
        return Application.loadedLevelName.Equals("FreeDriving");
    }

    public virtual bool isLevelCompleted()
    {
        return levelCompleted;
    }

    public virtual bool isCrashed()
    {
        return crashed;
    }

    public virtual bool isSettingsActive()
    {
        return settingsActive;
    }

    public virtual void setSettingsActive(bool active)
    {
        settingsActive = active;
    }

    public virtual void parkingSpotEnter()
    {
        parkingSpots++;
    }

    public virtual void parkingSpotExit()
    {
        parkingSpots--;
    }

    public virtual void crash()
    {
        // Crashing has no effect in the FreeDriving scene, so there the timer and inputs keep
        // running.
        if (Application.loadedLevelName.Equals("FreeDriving"))
        {
            return;
        }
        if (root.rigidbody != null)
        {
            root.rigidbody.freezeRotation = true;
        }
        crashed = true;
        setBrake(true);
    }

    public virtual void setSteer(float fangle)
    {
        if (timeIsUp || levelCompleted || crashed || settingsActive)
        {
            return;
        }
        root.SendMessage("setSteer", fangle, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void setBrake(bool bBrake)
    {
        if (timeIsUp || levelCompleted || crashed || settingsActive)
        {
            return;
        }
        root.SendMessage("setBrake", bBrake, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Unlike the other inputs, a blocked throttle sends a brake instead of nothing, so the car is
    /// held still after the level ends.
    /// </summary>
    public virtual void setAccel(float accel) {
        if (timeIsUp || levelCompleted || crashed || settingsActive)
        {
            root.SendMessage("setBrake", true, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            root.SendMessage("setAccel", accel, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void gearUp()
    {
        if (timeIsUp || levelCompleted || crashed || settingsActive)
        {
            return;
        }
        root.SendMessage("gearUp", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void gearDown()
    {
        if (timeIsUp || levelCompleted || crashed || settingsActive)
        {
            return;
        }
        root.SendMessage("gearDown", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void gearForward()
    {
        // Settings being open does not block this, so the driving direction can change while
        // paused.
        if (timeIsUp || levelCompleted || crashed)
        {
            return;
        }
        root.SendMessage("setGearForward", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void gearBackward()
    {
        if (timeIsUp || levelCompleted || crashed)
        {
            return;
        }
        root.SendMessage("setGearBackward", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Start()
    {
        // The key uses the scene build index minus 2. For example, scene 3 reads "levelbesttime1",
        // and the value defaults to 0 when the key is absent.
        levelBestTime = PlayerPrefs.GetInt("levelbesttime" + (Application.loadedLevel - 2).ToString(), 0);
        startTime = Time.time;
        camType = 0;
        // One extra second keeps the display honest under int truncation. With 60, the timer is 61
        // at Start, half a second in it shows (int)60.5 = 60, and it reaches 0 only after 60
        // seconds have passed.
        levelTime++;
        timeLeft = levelTime;
        parkingSpots = 0;
        crashed = false;
        levelCompleted = false;
        timeIsUp = false;
        settingsActive = false;
        bannerPauseTime = Time.time + 30;
        bannerPaused = true;
        selectedVehicleIndex = LevelManager.selectedVehicleIndex;
        // Reset first because the field is static, so a value set on an earlier scene load does
        // not carry over. It is then raised to 1.5 for vehicles 5 and 6.
        LevelManager.barrierDelay = 0;
        if (selectedVehicleIndex == 5 || selectedVehicleIndex == 6)
        {
            LevelManager.barrierDelay = 1.5f;
        }
        // Every driving message goes to this body child, so the selected index must exist in
        // vehicles.
        root = vehicles[selectedVehicleIndex].FindChild("body_main");
        foreach (Transform child in root)
        {
            if (child.gameObject.name == "CameraTarget")
            {
                ((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).target = child.transform;
                // Placement happens only inside the CameraTarget branch. Both the transform and
                // the rigidbody are set, and the rotation is taken from the start point's local
                // rotation.
                vehicles[selectedVehicleIndex].transform.position = startPoint.position;
                root.rigidbody.position = startPoint.position;
                root.rigidbody.rotation = startPoint.transform.localRotation;
            }
            else if (child.gameObject.name == "RearMirror")
            {
                child.renderer.enabled = false;
            }
            else if (child.gameObject.name == "RearMirrorLeft")
            {
                child.renderer.enabled = false;
            }
            else if (child.gameObject.name == "RearMirrorRight")
            {
                child.renderer.enabled = false;
            }
        }
        // Destroys every vehicle except the selected one.
        for (var i = 0; i < vehicles.Length; ++i)
        {
            if (i != selectedVehicleIndex )
            {
                Destroy(vehicles[i].gameObject);
            }
        }
        // Sets the camera target position and field of view for mode 0.
        setCamType(0);
    }

    public virtual void Update()
    {
        // A body below -0.2 in height reloads the current scene, restarting the level.
        if (root.transform.position.y < -0.2f)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        // Completion needs time left, exactly two overlapped spots and no crash, plus rotation
        // below 0.001.
        if (!(timeIsUp || parkingSpots != 2 || crashed))
        {
            if (!(root.rigidbody.angularVelocity.magnitude >= 0.001f))
            {
                levelCompleted = true;
                // Sent directly because setBrake refuses to act once levelCompleted is true.
                root.SendMessage("setBrake", true, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (!(crashed || levelCompleted || settingsActive || Application.loadedLevelName.Equals("FreeDriving")))
        {
            // The timer freezes on a crash, on completion, while settings are open and in
            // FreeDriving.
            timeLeft = (int)(levelTime - (Time.time - startTime));
            if (timeLeft <= 0)
            {
                timeLeft = 0;
                timeIsUp = true;
            }
        }
        if (settingsActive)
        {
            // Shifting startTime by each frame's duration keeps the elapsed time constant while
            // paused. When settings close, the countdown resumes from the value it showed.
            startTime += Time.deltaTime;
        }
    }
}
