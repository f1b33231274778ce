/*
 * Runs one arcade driving round in which a marker object (point) jumps between spawn transforms
 * and each touch by a non-bot car body scores a point. Start reads the mode flags and saved
 * counters from ObscuredPrefs and turns on that mode's UI, waypoints and drift settings.
 * OnTriggerEnter then raises the count and, in the timed modes, adds money and time. Update counts
 * the timer down and, on the first expiry, pauses for a one-time bonus offer. A rewarded video
 * answered through the Appodeal callbacks can add time, and the next expiry calls End, which saves
 * scores and earnings and reports results.
 */
using UnityEngine;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class GameArcadeManager : MonoBehaviour, IRewardedVideoAdListener {

    /// <summary>
    /// Used only in botsMode, where the target shown is spawns.Length * lapsToGo.
    /// </summary>
    public int lapsToGo = 2;
    /// <summary>
    /// Points collected this round. In driftPT, End overwrites it with the drift score for display.
    /// </summary>
    public ObscuredInt pcount = 0;
    public ObscuredInt earnMoney = 0;
    /// <summary>
    /// Money added per point. In ezdPT it also grows at set point counts.
    /// </summary>
    public ObscuredInt mcoef = 50;
    public GameObject point;
    public GameObject menu;
    public GameObject bonusMenu;
    public GameObject controller;
    public GameObject[] spawns;
    public bool inOrder;
	public GameObject ulucshen;
    public GameObject waypointsys;
    /// <summary>
    /// Update does nothing until Start has finished setting up the round.
    /// </summary>
    ObscuredBool started = false;
    /// <summary>
    /// Becomes true once the bonus offer is answered (cancelled or video finished), so the next
    /// expiry ends the round instead of offering again.
    /// </summary>
    ObscuredBool bonusTimeGot = false;
    public GameObject[] uiComp;
    public UILabel points;
    public UILabel myPoints;
    public UILabel myLabel;
    public UILabel myMoney;
    public UILabel myBestScore;
    public GameObject[] stars;
    public float myTimerUnsafe = 20f;
    /// <summary>
    /// Start overwrites this and pointTime with the plain inspector values, so the obscured
    /// initializers 20 and 8 never take effect.
    /// </summary>
    public ObscuredFloat myTimer = 20f;
    public float pointTimeUnsafe = 10;
    public ObscuredFloat pointTime = 8f;
    public Material[] skyboxMaterials;
    /// <summary>
    /// Balance read in Start. End adds this round's earnMoney to it and saves the sum back under
    /// "rcount".
    /// </summary>
    private ObscuredInt rcount;
    private int mystars;
    /// <summary>
    /// Set after End runs from Update, so the end-of-round branch fires only once.
    /// </summary>
    public ObscuredBool viplacheno = false;
    ObscuredInt bestscore;
    ObscuredInt totalscore;
	
	public bool ezdPT;
    public bool beskonPT;
    public bool svobod;
    public bool driftPT;
    public bool svobodDrift;
    public bool botsMode;
    public Skidmarks skdm;
    public GameObject[] EXPoints;
    /// <summary>
    /// Index of the last spawn used. It starts at 0, so in random mode the first pick is never
    /// index 0, and in order mode it is index 1 when there are at least two spawns.
    /// </summary>
    public ObscuredInt old = 0;

    public GoogleAnalyticsV3 googleAnalytics;

    void Start(){
        myTimer = myTimerUnsafe;
        pointTime = pointTimeUnsafe;
        googleAnalytics = GameObject.FindObjectOfType<GoogleAnalyticsV3>();
        EasyFader.FadeOut(Color.black, 1f);
        // Each mode flag is read separately. If several are true, their blocks below all run in
        // sequence, and later ones override the earlier uiComp states.
        beskonPT = ObscuredPrefs.GetBool("beskonPT");
       svobod = ObscuredPrefs.GetBool("svobod");
       driftPT = ObscuredPrefs.GetBool("driftPT");
       svobodDrift = ObscuredPrefs.GetBool("svobodDrift");
       ezdPT = ObscuredPrefs.GetBool("ezdPT");
        // The botsMode flag is stored under the key "botsTime".
        botsMode = ObscuredPrefs.GetBool("botsTime");
        rcount = ObscuredPrefs.GetInt("rcount");
        RenderSettings.skybox = skyboxMaterials[Random.Range(0, skyboxMaterials.Length)];
        // Places the marker before the label is drawn. svobodDrift and svobod later move it back
        // to the origin.
        Spawn();
        points.text = "" + pcount;
        started = true;
        // botsMode shares the "Beskon" best and total keys with beskonPT.
        if (botsMode) {
            points.text += " / " + spawns.Length * lapsToGo;
            bestscore = ObscuredPrefs.GetInt("bestscoreBeskon");
            totalscore = ObscuredPrefs.GetInt("totalscoreBeskon");
            waypointsys.SetActive(true);
            uiComp[0].SetActive(true);
            uiComp[1].SetActive(false);
            uiComp[3].SetActive(true);
            uiComp[4].SetActive(false);
            EXPoints[0].SetActive(false);
            EXPoints[1].SetActive(false);
        }
        if (ezdPT) {
            bestscore = ObscuredPrefs.GetInt("bestscore");
            waypointsys.SetActive(true);
            totalscore = ObscuredPrefs.GetInt("totalscore");
            uiComp[3].SetActive(true);
        }
        if (beskonPT) {
            bestscore = ObscuredPrefs.GetInt("bestscoreBeskon");
            totalscore = ObscuredPrefs.GetInt("totalscoreBeskon");
            waypointsys.SetActive(true);
            uiComp[0].SetActive(true);
            uiComp[1].SetActive(false);
            uiComp[4].SetActive(true);
            EXPoints[0].SetActive(false);
            EXPoints[1].SetActive(false);
        }
        // Drift modes enable skid-based drift scoring on skdm. Their scores come from
        // skdm.driftScore, not pcount.
        if (svobodDrift) {
            uiComp[2].SetActive(true);
            uiComp[4].SetActive(true);
            uiComp[0].SetActive(false);
            uiComp[1].SetActive(false);
            waypointsys.SetActive(false);
            EXPoints[0].SetActive(false);
            EXPoints[1].SetActive(false);
            bestscore = ObscuredPrefs.GetInt("bestscoreSD");
            totalscore = ObscuredPrefs.GetInt("totalscoreSD");
            point.transform.position = new Vector3(0f, 0f, 0f);
            skdm.canDrift = true;
        }
        if (driftPT) {
            uiComp[1].SetActive(true);
            uiComp[2].SetActive(true);
            uiComp[3].SetActive(true);
            uiComp[0].SetActive(false);
            waypointsys.SetActive(true);
            bestscore = ObscuredPrefs.GetInt("bestscoreDPT");
            totalscore = ObscuredPrefs.GetInt("totalscoreDPT");
            skdm.canDrift = true;
        }
        if (svobod) {
            uiComp[0].SetActive(false);
            uiComp[1].SetActive(false);
            uiComp[4].SetActive(true);
            waypointsys.SetActive(false);
            EXPoints[0].SetActive(false);
            EXPoints[1].SetActive(false);
            point.transform.position = new Vector3(0, 0, 0);
        }
    }
    /// <summary>
    /// Only ezdPT and driftPT have a countdown. Other modes end only when End is called from
    /// outside Update.
    /// </summary>
    void Update(){
		if (started) {
			if (ezdPT || driftPT) {
				// Shows the time as m:ss. For example, myTimer 75.4 gives minutes 1 and seconds
				// 15, shown as "1:15".
				if (myTimer > 0) {
					int minutes = Mathf.FloorToInt(myTimer / 60F);
					int seconds = Mathf.FloorToInt(myTimer - minutes * 60);
					string formatedTime = string.Format("{0:0}:{1:00}", minutes, seconds);
                    myLabel.text = formatedTime;
                    myTimer -= Time.deltaTime;
					
				}
                // Time.timeScale 0 stops deltaTime but not Update, so this block runs every paused
                // frame until the bonus menu is answered.
                if (myTimer <= 0 && !viplacheno) {
					                        
                    // The first expiry pauses the game and shows the bonus menu. AddTime or
                    // CancelTime must then set bonusTimeGot.
                    if (!bonusTimeGot) {
						Time.timeScale = 0;
                        bonusMenu.SetActive(true);
                    }else{
                        bonusMenu.SetActive(false);

						// Shows the improvement indicator before End updates bestscore, while the
						// comparison still uses the old best.
						if (bestscore < pcount) {
							ulucshen.SetActive(true);
						}
                        menu.SetActive(true);
                        uiComp[5].SetActive(false);
                        uiComp[6].SetActive(false);
                        waypointsys.SetActive(false);
                        if (controller != null) {
                            Destroy(controller);
                        }
                        // End must run before viplacheno is set. Without the flag, End would run
                        // again on every later frame.
                        End();
                        viplacheno = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Counts a point when a collider tagged "carBody" touches this trigger. It is skipped only if
    /// a CarDynamics parent exists and is a bot, so a body without CarDynamics still scores.
    /// </summary>
    void OnTriggerEnter(Collider other){

        if (other.tag == "carBody") {
            var hit = other.GetComponentInParent<CarDynamics>();
            if (hit && hit.isBot) {
                return;
            }
			
            // Moves the marker away first, so one crossing cannot trigger it twice in place.
            Spawn();
            pcount = pcount + 1;
            points.text = "" + pcount;
            if (ezdPT) {
                // Money is added with the current mcoef before the switch raises it, so each raise
                // pays out from the next point. For example, point 1 earns 50 and sets mcoef to
                // 51, point 2 earns 51 and sets 53, and point 3 earns 53 and sets 56.
                earnMoney = earnMoney + mcoef;
                myTimer = myTimer + pointTime;
                // pointTime drops by 1 at nine counts and by 0.5 at 100 and 110, 10 seconds in
                // total. With the default pointTimeUnsafe of 10, points past 110 add no time.
                switch (pcount) {
                    case 1:
                        mcoef = mcoef + 1;
                        break;
                    case 2:
                        mcoef = mcoef + 2;
                        break;
                    case 3:
                        mcoef = mcoef + 3;
                        break;
                    case 4:
                        mcoef = mcoef + 5;
                        break;
                    case 5:
                        mcoef = mcoef + 5;
                        break;
                    case 9:
                        pointTime = pointTime - 1;
                        // At 9, 14, 25, 45 and 58 points a star icon is shown. The saved "mystars"
                        // value is raised only if it is lower, so a weaker round never lowers it.
                        mcoef = mcoef + 7;
                        stars[0].SetActive(true);
                        mystars = ObscuredPrefs.GetInt("mystars");
                        if (mystars < 1) {
                            ObscuredPrefs.SetInt("mystars", 1);
                        }
                        break;
                    case 10:
                        mcoef = mcoef + 5;
                        break;
                    case 14:
                        pointTime = pointTime - 1;
                        mcoef = mcoef + 7;
                        stars[1].SetActive(true);
                        mystars = ObscuredPrefs.GetInt("mystars");
                        if (mystars < 2) {
                            ObscuredPrefs.SetInt("mystars", 2);
                        }
                        break;
                    case 20:
                        pointTime = pointTime - 1;
                        mcoef = mcoef + 8;
                        break;
                    case 25:
                        pointTime = pointTime - 1;
                        mcoef = mcoef + 8;
                        stars[2].SetActive(true);
                        mystars = ObscuredPrefs.GetInt("mystars");
                        if (mystars < 3) {
                            ObscuredPrefs.SetInt("mystars", 3);
                        }
                        break;
                    case 32:
                        pointTime = pointTime - 1;
                        mcoef = mcoef + 9;
                        break;
                    case 40:
                        mcoef = mcoef + 5;
                        break;
                    case 45:
                        pointTime = pointTime - 1;
                        mcoef = mcoef + 9;
                        stars[3].SetActive(true);
                        mystars = ObscuredPrefs.GetInt("mystars");
                        if (mystars < 4) {
                            ObscuredPrefs.SetInt("mystars", 4);
                        }
                        break;
                    case 50:
                        mcoef = mcoef + 5;
                        break;
                    case 58:
                        pointTime = pointTime - 1;
                        mcoef = mcoef + 10;
                        stars[4].SetActive(true);
                        mystars = ObscuredPrefs.GetInt("mystars");
                        if (mystars < 5) {
                            ObscuredPrefs.SetInt("mystars", 5);
                        }
                        break;
                    case 75:
                        mcoef = mcoef + 15;
                        pointTime = pointTime - 1;
                        break;
                    case 90:
                        mcoef = mcoef + 15;
                        pointTime = pointTime - 1;
                        break;
                    case 100:
                        mcoef = mcoef + 25;
                        pointTime = pointTime - 0.5f;
                        break;
                    case 110:
                        mcoef = mcoef + 25;
                        pointTime = pointTime - 0.5f;
                        break;
                }
            }
            if (botsMode) {
                // points.text was reset just above, so the target suffix is re-appended each time.
                // For example, 5 spawns and 2 laps after 3 points gives "3 / 10".
                points.text += " / " + spawns.Length * lapsToGo;
            }
            // driftPT adds time and flat money per point like ezdPT, but mcoef never changes here.
            // Only pointTime shrinks, at 8 instead of 9 and then at the same later counts.
            if (driftPT) {
                myTimer = myTimer + pointTime;
                earnMoney = earnMoney + mcoef;
                switch (pcount) {
                    case 8:
                        pointTime = pointTime - 1;
                        break;
                    case 14:
                        pointTime = pointTime - 1;
                        break;
                    case 20:
                        pointTime = pointTime - 1;
                        break;
                    case 25:
                        pointTime = pointTime - 1;
                        break;
                    case 32:
                        pointTime = pointTime - 1;
                        break;
                    case 45:
                        pointTime = pointTime - 1;
                        break;
                    case 58:
                        pointTime = pointTime - 1;
                        break;
                    case 75:
                        pointTime = pointTime - 1;
                        break;
                    case 90:
                        pointTime = pointTime - 1;
                        break;
                    case 100:
                        pointTime = pointTime - 0.5f;
                        break;
                    case 110:
                        pointTime = pointTime - 0.5f;
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Picks the next spawn for the marker, either at random excluding the previous index or
    /// cycling in order with a wrap to 0 after the last.
    /// </summary>
    void Spawn(){
        int i;
        int len = spawns.Length;
        if (!inOrder) {
            i = Random.Range(0, len);
            // Redraws until the index differs from the last one, so the marker never reappears
            // where it was just taken.
            while (i == old) {
                i = Random.Range(0, len);
            }
        } else {
            i = old + 1;
            if (i > len - 1) {
                i = 0;
            }
        }
        old = i;
        point.transform.position = spawns[i].transform.position;
        point.GetComponent<Transform>().rotation = spawns[i].GetComponent<Transform>().rotation;
    }
    /// <summary>
    /// Registers this object as the rewarded video listener before showing the ad, so the
    /// onRewardedVideo callbacks below reach it.
    /// </summary>
    public void AddTime() {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Game")
            .SetEventAction("AddTime")
            .SetEventLabel("ShowVideo"));
        // Set the rewarded video listener and show a rewarded video
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }
    public void CancelTime() {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Game")
            .SetEventAction("AddTime")
            .SetEventLabel("Cancel"));
        // Declining counts as using the bonus. The game resumes with myTimer still at or below
        // zero, so the next Update ends the round.
        bonusTimeGot = true;
        Time.timeScale = 1;
        bonusMenu.SetActive(false);
    }
    /// <summary>
    /// Saves best and total scores for the active mode, works out earnings, reports results and
    /// fills the result labels. Some modes also leave for the Garage scene.
    /// </summary>
    public void End(){
		// Each best-score check also updates bestscore, so the later checks and the label compare
		// against the new value.
		if (pcount > bestscore && ezdPT) {
            ObscuredPrefs.SetInt("bestscore", pcount);
            bestscore = pcount;
        }
        if (pcount > bestscore && beskonPT) {
            ObscuredPrefs.SetInt("bestscoreBeskon", pcount);
            bestscore = pcount;
        }
        if (skdm.driftScore > bestscore && svobodDrift) {
            ObscuredPrefs.SetInt("bestscoreSD", skdm.driftScore);
            bestscore = skdm.driftScore;
        }
        if (skdm.driftScore > bestscore && driftPT) {
            ObscuredPrefs.SetInt("bestscoreDPT", skdm.driftScore);
            bestscore = skdm.driftScore;
        }
        if (driftPT) {
            // Money per point is added again here on top of what OnTriggerEnter gave. Then each
            // drift tier the score exceeds adds the whole score clamped to that tier's range times
            // its rate. For example, a score of 2000 adds 1000*0.65 = 650 and 2000*0.4 = 800, 1450
            // in all.
            earnMoney = earnMoney + mcoef * pcount;
            if (skdm.driftScore > 100) {
                // The int cast truncates. For example, 150*0.65 = 97.5 adds 97.
                earnMoney = earnMoney + (int)(Mathf.Clamp(skdm.driftScore, 100, 1000) * 0.65f);
            }
            if (skdm.driftScore > 1000) {
                earnMoney = earnMoney + (int)(Mathf.Clamp(skdm.driftScore, 1000, 3000) * 0.4f);
            }
            if (skdm.driftScore > 3000) {
                earnMoney = earnMoney + (int)(Mathf.Clamp(skdm.driftScore, 3000, 6000) * 0.3f);
            }
            if (skdm.driftScore > 6000) {
                earnMoney = earnMoney + (int)(Mathf.Clamp(skdm.driftScore, 6000, 10000) * 0.2f);
            }
            if (skdm.driftScore > 10000) {
                earnMoney = earnMoney + (int)(Mathf.Clamp(skdm.driftScore, 10000, 15000) * 0.15f);
            }
            if (skdm.driftScore > 15000) {
                earnMoney = earnMoney + (int)(Mathf.Clamp(skdm.driftScore, 15000, 20000) * 0.11f);
            }
            if (skdm.driftScore > 20000) {
                // Above 20000, only the excess over 20000 is scaled, unlike the clamped tiers
                // above.
                earnMoney = earnMoney + (int)((skdm.driftScore - 20000) * 0.08f);
            }
            StartCoroutine(GetComponent<OnlineGameManager>().SendResult(2, skdm.driftScore, earnMoney));
        }
        // Adds this round's earnings to the balance read in Start.
        ObscuredPrefs.SetInt("rcount", rcount + earnMoney);
        if (ezdPT) {
            StartCoroutine(GetComponent<OnlineGameManager>().SendResult(1, pcount, earnMoney));
            ObscuredPrefs.SetInt("totalscore", totalscore + pcount);
        }
        if (beskonPT) {
            EasyFader.FadeIn(Color.black, 1f);
            ObscuredPrefs.SetInt("totalscoreBeskon", totalscore + pcount);
            // LoadLevel does not stop this method. The labels below are still set in this call.
            Application.LoadLevel("Garage");
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
        if (svobodDrift) {
            EasyFader.FadeIn(Color.black, 1);
            ObscuredPrefs.SetInt("totalscoreSD", totalscore + skdm.driftScore);
            Application.LoadLevel("Garage");
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
        if (driftPT) {
            ObscuredPrefs.SetInt("totalscoreDPT", totalscore + skdm.driftScore);
            // Runs after the drift total is saved, so the final points label shows the drift
            // score.
            pcount = skdm.driftScore;
        }
        if (svobod) {
            EasyFader.FadeIn(Color.black, 1);
            Application.LoadLevel("Garage");
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
        point.transform.position = new Vector3(0f, 0f, 0f);
        EXPoints[0].SetActive(false);
        EXPoints[1].SetActive(false);							
		myBestScore.text = "" + bestscore;
		myMoney.text = "" + earnMoney;
		myPoints.text = "" + pcount;
	}

#region Appodeal

    public void onRewardedVideoLoaded() {
        print("Video loaded");
    }

    /// <summary>
    /// Unpauses, but bonusTimeGot stays false. While myTimer is still at or below zero, the next
    /// Update pauses again with the bonus menu showing.
    /// </summary>
    public void onRewardedVideoFailedToLoad() {
        Time.timeScale = 1;
    }

    public void onRewardedVideoShown() {
    }

    public void onRewardedVideoClosed() {
        print("Video closed");
    }

    public void onRewardedVideoFinished(int amount, string name) {
        bonusTimeGot = true;
        bonusMenu.SetActive(false);
        // A reward named "addTime" adds its amount in seconds. Any other reward name adds a fixed
        // 16 seconds.
        if (name != "addTime") {
            myTimer = myTimer + 16;
        } else {
            myTimer = myTimer + amount;
        }
        Time.timeScale = 1;
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Game")
            .SetEventAction("AddTime")
            .SetEventLabel("VideoShown"));
    }

    public void onRewardedVideoClicked() {
        print("Video clicked");
    }
    #endregion

}
