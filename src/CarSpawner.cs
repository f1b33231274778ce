/*
 * Activates the player's saved car from a fixed pool of car objects and gives it the shared
 * skidmarks, touch-button textures, reflection cubemap and tire grip. In bot mode it also
 * activates random unused cars as AI opponents at the start points. Each frame it updates the
 * speed label and camera distance, and records the last upright pose. It respawns the car at that
 * pose after it stays tilted for over four seconds or falls below a height. When the arcade
 * counter reaches its target, it ranks the player against the bots and pays a reward into saved
 * currency. It then offers a rewarded video that credits the same reward a second time.
 */
using System;

using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using CodeStage.AntiCheat.ObscuredTypes;

public class CarSpawner : MonoBehaviour, IRewardedVideoAdListener {
	public GameObject[] cars;
	public Cubemap cubemap;
	
	/// <summary>
	/// Index into cars for the player's car, read once in Start and used every frame.
	/// </summary>
	ObscuredInt selectedCar;
	/// <summary>
	/// Last pose recorded while the car was nearly level; Respawn restores it.
	/// </summary>
	Vector3 resetPosition;
	Quaternion resetQuaternion;
	/// <summary>
	/// Seconds spent tilted past the roll-over threshold; reset whenever the car is level or
	/// respawned.
	/// </summary>
	float time;
	/// <summary>
	/// Countdown from 3 set by Respawn that drives the blinking of the Car layer.
	/// </summary>
	float blinkTime;
	public float fallBelow;
    
	public UILabel speedLabel;
    bool showSpeed;

    public Skidmarks setSkidmarks;
    public GUITexture setTouchThrottle; public GUITexture setTouchBrake; public GUITexture setTouchHandbrake; public GUITexture setTouchLeft; public GUITexture setTouchRight;
    public GUITexture setAxThrottle; public GUITexture setAxBrake; public GUITexture setAxHandbrake;


    /// <summary>
    /// Set by End so the finish ranking and payout run only once per race.
    /// </summary>
    private bool viplacheno = false;

    public GameObject finishMenu;
    public GameObject x2;

    public GameObject watchHelp;
    public GameObject resultsMenu;

    public UILabel myPlace;
    public UILabel myMoney;
    /// <summary>
    /// Reward chosen in End, kept so the video callback can credit it again.
    /// </summary>
    ObscuredInt moneyEarn = 0;

    public GameArcadeManager arcader;

    public Transform[] AIStartPoints;
    bool botsMode; ObscuredInt place;
    /// <summary>
    /// Indexes into cars picked as bots, one per AI start point.
    /// </summary>
    public int[] botsCars;

    // Use this for initialization
    void Start () {
        // load speed label on/off
		showSpeed = ObscuredPrefs.GetBool("showSpeed", true);

        // load current car
        selectedCar = ObscuredPrefs.GetInt("selectedPlayer");
        
		// select car
		for (int i = 0; i < cars.Length; i++) {
			// Everything starts inactive; the bot loop relies on activeSelf to tell taken cars
			// from free ones.
			cars[i].SetActive(false);
		}
		cars[selectedCar].SetActive(true);

        cars[selectedCar].GetComponent<CarDynamics>().skidmarks = setSkidmarks;
        cars[selectedCar].GetComponent<MobileArrowCarController>().throttleButton.texture = setTouchThrottle;
        cars[selectedCar].GetComponent<MobileArrowCarController>().brakeButton.texture = setTouchBrake;
        cars[selectedCar].GetComponent<MobileArrowCarController>().handbrakeButton.texture = setTouchHandbrake;
        cars[selectedCar].GetComponent<MobileArrowCarController>().steerLeftButton.texture = setTouchLeft;
        cars[selectedCar].GetComponent<MobileArrowCarController>().steerRightButton.texture = setTouchRight;
        cars[selectedCar].GetComponent<MobileCarController>().throttleButton.texture = setAxThrottle;
        cars[selectedCar].GetComponent<MobileCarController>().brakeButton.texture = setAxBrake;
        cars[selectedCar].GetComponent<MobileCarController>().handbrakeButton.texture = setAxHandbrake;

        // select car cubemap
        foreach (Material mat in cars[selectedCar].GetComponent<CarTuningLoad>().materials){
            mat.SetTexture("_Cube", cubemap);
        }

        int sTires = ObscuredPrefs.GetInt("selectedTires", 0);
        float sFrL = 1; float sReL = 1; float sFrF = 1; float sReF = 1;
        // Tire option 1 lowers grip: front sideways 0.7, rear sideways 0.75, both forward 0.9; any
        // other value keeps every factor at 1.
        if (sTires == 1) { sFrF = sReF = 0.9f; sFrL = 0.7f; sReL = 0.75f; }
        cars[selectedCar].GetComponent<Axles>().frontAxle.sidewaysGripFactor = sFrL;
        cars[selectedCar].GetComponent<Axles>().frontAxle.forwardGripFactor = sFrF;
        cars[selectedCar].GetComponent<Axles>().rearAxle.sidewaysGripFactor = sReL;
        cars[selectedCar].GetComponent<Axles>().rearAxle.forwardGripFactor = sReF;


        botsMode = ObscuredPrefs.GetBool("botsTime");
        if (botsMode) {
            botsCars = new int[AIStartPoints.Length];
            for (int i = 0; i < AIStartPoints.Length; i++) {
                int randomCar;
                // Rerolls until it hits an inactive car, so bots never reuse the player's car or
                // an earlier bot; cars must hold more entries than there are start points.
                do {
                    randomCar = UnityEngine.Random.Range(0, cars.Length);
                } while (cars[randomCar].activeSelf);

                botsCars[i] = randomCar;
                cars[randomCar].transform.position = AIStartPoints[i].position;
                // CarTuningLoad.Start on this car reads isBot and skips neon loading for bots.
                cars[randomCar].GetComponent<CarDynamics>().isBot = true;
                cars[randomCar].GetComponent<CarDynamics>().skidmarks = setSkidmarks;
                cars[randomCar].GetComponent<CarDynamics>().controller = CarDynamics.Controller.ai;
                cars[randomCar].SetActive(true);
                foreach (Material mat in cars[randomCar].GetComponent<CarTuningLoad>().materials) {
                    mat.SetTexture("_Cube", cubemap);
                }
            }
        }

    }
	
	// Update is called once per frame
	void Update () {
        // speed label
        if(showSpeed)
		    speedLabel.text = Mathf.Round(cars[selectedCar].GetComponent<Rigidbody> ().velocity.magnitude * 3.6f) + " " + Localization.Get("GameSpeed");
		
        // detect roll over
		var rx = cars[selectedCar].transform.rotation.eulerAngles.x;
		// Euler angles come as 0–360; shifting values above 180 makes 350 read as -10, so small
		// tilts either way have small absolute values.
		if (rx > 180) {
			rx -= 360;
		}
		var rz = cars[selectedCar].transform.rotation.eulerAngles.z;
		if (rz > 180) {
			rz -= 360;
		}

        // camera rear follow
		Camera.main.GetComponent<CarCameras> ().distance = Mathf.Clamp(5.5f + cars[selectedCar].GetComponent<Rigidbody> ().velocity.magnitude/14, 6.19f, 9);
	
        // store reset position on ground
        if ((Mathf.Abs(rx) + Mathf.Abs(rz) < 5)) {
		    resetPosition = cars[selectedCar].transform.position;
		    resetQuaternion = cars[selectedCar].transform.rotation;
		    time = 0;
		}
		
        // respawn blink effect
        if (blinkTime > 0) {
            // Hides the car during the windows above 2.8 s and inside 2.2–2.4, 1.6–1.8, 1.0–1.2
            // and 0.4–0.6 s, and shows it otherwise. At 2.3 the car is hidden; at 2.5 it is shown.
            if (blinkTime > 2.8f || (blinkTime > 2.2f && blinkTime < 2.4f) || (blinkTime > 1.6f && blinkTime < 1.8f) || (blinkTime > 1.0f && blinkTime < 1.2f) || (blinkTime > 0.4f && blinkTime < 0.6f)){
				// Clears the Car layer bit, so the main camera stops drawing every object on that
				// layer; the else branch sets it back.
				Camera.main.cullingMask  &= ~(1 << LayerMask.NameToLayer("Car"));
			}
			else {
				Camera.main.cullingMask  |=  1 << LayerMask.NameToLayer("Car");
			}
			blinkTime -= Time.deltaTime;
			
        }

        #region levrubka
        // reset after staying rolled over
        if ((Mathf.Abs(rx) + Mathf.Abs(rz) > 60)) {
			time += Time.deltaTime;
			if (time > 4) {
				Respawn();
			}
		}

        // Respawns every frame the body is below fallBelow, until it is back at the stored pose.
        if (cars[selectedCar].GetComponent<Rigidbody> ().position.y < fallBelow) {
			Respawn();
		}

        #endregion

        #region PozicijaFinal
        // With 3 spawns and 2 laps, End fires once the counter reaches 6.
        if (botsMode)
            if (!viplacheno && arcader.pcount >= arcader.spawns.Length * arcader.lapsToGo) End();

        #endregion

    }

	void Respawn () {
		// Moves the Rigidbody and zeroes both velocities so the car does not keep its old momentum
		// at the reset pose.
		cars[selectedCar].GetComponent<Rigidbody> ().position = resetPosition;
		cars[selectedCar].GetComponent<Rigidbody> ().rotation = resetQuaternion;
		cars[selectedCar].GetComponent<Rigidbody> ().velocity = new Vector3(0, 0, 0);
		cars[selectedCar].GetComponent<Rigidbody> ().angularVelocity = new Vector3(0, 0, 0);

		time = 0;
		blinkTime = 3;
	}



    private void End() {
        arcader.waypointsys.SetActive(false);
        // Stops the player's race tracking before the result is computed.
        if (arcader.controller != null) Destroy(arcader.controller);
        viplacheno = true;

        // Starts at first and drops one place per bot that has finished its laps. For example, 2
        // of 3 bots finished gives place 3.
        place = 1;
        for (int i = 0; i < botsCars.Length; i++) {
            if (cars[botsCars[i]].GetComponent<AICarController>().lap >= arcader.lapsToGo)  place++;
        }

        finishMenu.SetActive(true);

        myPlace.text = place.ToString();

        // Difficulty 0 pays 800/1500/2500/3500 for fourth to first; any other difficulty pays
        // 1000/2000/3000/5000. A place outside 1–4 leaves moneyEarn at 0.
        if (ObscuredPrefs.GetInt("difficulty", 0) == 0) {
            if (place == 4) moneyEarn = 800;
            if (place == 3) moneyEarn = 1500;
            if (place == 2) moneyEarn = 2500;
            if (place == 1) {
                StartCoroutine(arcader.GetComponent<OnlineGameManager>().SendAchievement(11));
                moneyEarn = 3500;
            }

        }
        else {
            if (place == 4) moneyEarn = 1000;
            if (place == 3) moneyEarn = 2000;
            if (place == 2) moneyEarn = 3000;
            if (place == 1) {
                StartCoroutine(arcader.GetComponent<OnlineGameManager>().SendAchievement(12));
                moneyEarn = 5000;
            }

        }

        myMoney.text = moneyEarn.ToString();
        // Adds the reward to the saved currency total.
        ObscuredPrefs.SetInt("rcount", ObscuredPrefs.GetInt("rcount") + moneyEarn);

        ShowHelp();
    }

    /// <summary>
    /// Shows the help panel until CloseHelp stores the VideoBotHelp flag; after that the results
    /// panel opens directly.
    /// </summary>
    public void ShowHelp() {
        if (!ObscuredPrefs.GetBool("VideoBotHelp", false)) {
            watchHelp.SetActive(true);
            resultsMenu.SetActive(false);
        } else {
            watchHelp.SetActive(false);
            resultsMenu.SetActive(true);
        }
    }

    public void CloseHelp() {
        ObscuredPrefs.SetBool("VideoBotHelp", true);
        watchHelp.SetActive(false);
        resultsMenu.SetActive(true);
    }

    public void AddX2() {
        arcader.googleAnalytics.LogEvent(new EventHitBuilder()
                    .SetEventCategory("Game")
                    .SetEventAction("AddX2")
                    .SetEventLabel("ShowVideo"));

        // Registers this object for the video callbacks before showing, so onRewardedVideoFinished
        // lands here.
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    public void onRewardedVideoLoaded() {
        print("Video loaded");
    }

    /// <summary>
    /// Left empty; present because the listener interface requires it.
    /// </summary>
    public void onRewardedVideoFailedToLoad() {
        
    }

    public void onRewardedVideoShown() {
        
    }

    public void onRewardedVideoClosed() {
        print("Video closed");
    }

    /// <summary>
    /// Hides the x2 button so this UI offers the bonus once.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name) {
        x2.SetActive(false);

        // Credits moneyEarn a second time, so with End's payment the total is doubled: 2500
        // becomes 5000, matching the label.
        ObscuredPrefs.SetInt("rcount", ObscuredPrefs.GetInt("rcount") + moneyEarn);
        myMoney.text = (moneyEarn * 2).ToString();

        arcader.googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Game")
            .SetEventAction("AddX2")
            .SetEventLabel("VideoShown"));
    }

    public void onRewardedVideoClicked() {
        print("Video clicked");
    }

}
