/*
 * Drives the main menu scene of a car game: it switches which UI panels are active, moves the menu
 * camera to one of the camPos points, stores the chosen game mode, difficulty, track and settings
 * in ObscuredPrefs, and loads the track scene after a fade. Each mode button sets one of six mode
 * flags and opens the track selector, where MapMinus and MapPlus step selectedMap between 1 and 5
 * and MapUpdate refreshes the preview and the lock state. Tracks 3 to 5 start locked and are
 * opened by a rewarded Appodeal video, whose finish callback on this class unlocks whichever track
 * is selected when the video ends. Each settings toggle writes a pref and then calls a matching
 * update method, which Start and OpenSettings also run.
 */
using UnityEngine;
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

/// <summary>
/// Serves as the target of UI button handlers and, through IRewardedVideoAdListener, receives
/// Appodeal rewarded video callbacks once UnlockMap registers it.
/// </summary>
public class Menu : MonoBehaviour, IRewardedVideoAdListener
{
	public GameObject myCarSelectMenu;
	public GameObject paintMenu;
	/// <summary>
	/// Index 0 is the main scrolling menu that most panels hide and restore; RotateCam and
	/// CloseMyCarSelect swap indices 1 and 2.
	/// </summary>
	public GameObject[] scrolMenu;
	public GameObject spoilerMenu;
	public GameObject worldMenu;
	public GameObject mainMenu;
	public GameObject bodyPaintMenu;
	public GameObject wheelPainMenu;
	public GameObject windowPaintMenu;
	public GameObject rimsMenu;
	public GameObject aboutMe;
	public GameObject settings;
	public GameObject vozduhMenu;
	public GameObject glushakMenu;
	public GameObject clearanceMenu;
	public GameObject camberMenu;
	public GameObject tireMenu;

	/// <summary>
	/// Camera points chosen by camPosNum: 0 main menu, 1 vozduh, 2 car select, 3 rims and
	/// clearance, 4 glushak, 5 spoiler, 6 world and profile, 7 camber, 8 tire; the array needs at
	/// least nine entries.
	/// </summary>
	public Transform[] camPos;
	public GameObject cam;
	public int camPosNum;

	public UILabel[] scores;
	
	public GameObject menuKart;
	/// <summary>
	/// Index 0 is the track minus button and index 1 the plus button, as MapMinus disables 0 at
	/// track 1 and MapPlus disables 1 at track 5.
	/// </summary>
	public UIButton[] buttons;
	
	public GameObject menuBotSingle;
	public GameObject menuBotov;
	public GameObject menuRegimov;
	
	public GameObject map;
	public GameObject lockedMap;
	public GameObject start;
	/// <summary>
	/// Track number from 1 to 5; it picks the preview resource, the scene loaded by MapStart and
	/// the map unlocked by a finished rewarded video.
	/// </summary>
	private ObscuredInt selectedMap = 1;
	
	public GameObject profileMenu;

	public GameObject VK;
	
	public GameObject advert;
	public GameObject adTimer;
	
	public GameObject language;
	public GameObject sound;
	public GameObject speedometer;
	public AudioSource music;
	public GoogleAnalyticsV3 googleAnalytics;
	
	/// <summary>
	/// Set after one interstitial is shown, so OpenWorldMenu and MapStart together show at most one
	/// per Menu instance; a reloaded scene gets a new instance and may show one again.
	/// </summary>
	private bool interstitialShown;

	void Start ()
	{	
		// The language has to be set before the notification text below is fetched, or
		// Localization.Get would return text in the previous language.
		languageUpdate();
		soundUpdate();		
		
		LocalNotification.SendRepeatingNotification (3, 86000, 86400, Localization.Get("NotificationTitle"), Localization.Get("NotificationMessage"), new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon");
		
        // With podpiska unset the VK panel is shown and the advert hidden; once set, VK is hidden
        // and adTimer shown, while advert keeps its scene state.
        bool podpiska = ObscuredPrefs.GetBool ("podpiska");
		if(podpiska == false)
		{
			VK.SetActive(true);
			advert.SetActive(false);
		}
		else
		{
			VK.SetActive(false);		
			adTimer.SetActive(true);
		}
		
		camPosNum = 0;
		SetCamPos();
		
		googleAnalytics = FindObjectOfType<GoogleAnalyticsV3>();
		// firstLaunch is static, so it outlives scene reloads and the Application Start event is
		// logged once per process run, not once per return to the menu.
		if (firstLaunch)
		{
			firstLaunch = false;
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Application")
				.SetEventAction("Start"));
		}
	}
	
	static private bool firstLaunch = true;

	/// <summary>
	/// Copies both position and rotation from the chosen point, so camPosNum must be assigned
	/// before each call.
	/// </summary>
	public void SetCamPos()
	{
		cam.transform.position = camPos[camPosNum].position;
		cam.transform.rotation = camPos[camPosNum].rotation;	
	}

	public void OpenSettings()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Settings")
			.SetEventLabel("Enter"));
		// Settings is activated before the three update calls because they only change the button
		// sprites while settings.activeSelf is true.
		settings.SetActive(true);
		scrolMenu[0].SetActive(false);
		languageUpdate();
		soundUpdate();
		speedometerUpdate();
	}
	
	public void OpenAboutMe()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("AboutMe")
			.SetEventLabel("Enter"));

        aboutMe.SetActive (true);
		scrolMenu[0].SetActive(false);
	}
	
	/// <summary>
	/// Also closes settings, which is why the control and quality choices call it to return to the
	/// main menu after applying.
	/// </summary>
	public void CloseAboutMe()
	{
		aboutMe.SetActive(false);
		settings.SetActive(false);
		scrolMenu[0].SetActive (true);
	}
	
	/// <summary>
	/// Only records the analytics event; no achievements UI is opened here.
	/// </summary>
	public void ShowAchievementsUI()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Achievements")
			.SetEventLabel("Enter"));
	}
	
	public void OpenPaintMenu()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Paint")
			.SetEventLabel("Enter"));
		aboutMe.SetActive (false);
        paintMenu.SetActive (true);
        scrolMenu[0].SetActive(false);   
        myCarSelectMenu.SetActive (false); 
	}
	
	public void ClosePaintMenu()
	{
		paintMenu.SetActive (false);
		scrolMenu[0].SetActive(true);
	}
	
	public void OpenBodyPaintMenu()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Paint")
			.SetEventLabel("Body"));
		// Body, wheel and window panels are kept mutually exclusive: each Open method activates
		// one and deactivates the other two.
		bodyPaintMenu.SetActive(true);
		wheelPainMenu.SetActive(false);
		windowPaintMenu.SetActive(false);
		
	}
	public void OpenWheelPaintMenu()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Paint")
			.SetEventLabel("Wheel"));
		bodyPaintMenu.SetActive(false);
		wheelPainMenu.SetActive(true);
		windowPaintMenu.SetActive(false);
	}
	
	public void OpenWindowPaintMenu()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Paint")
			.SetEventLabel("Window"));
		bodyPaintMenu.SetActive(false);
		wheelPainMenu.SetActive(false);
		windowPaintMenu.SetActive(true);
	}

	public void OpenWorldMenu()
	{
		// Random.value lies in [0, 1], so about one call in five shows a loaded interstitial, and
		// only while none has been shown yet.
		if(UnityEngine.Random.value < 0.2f && Appodeal.isLoaded(Appodeal.INTERSTITIAL) && !interstitialShown)
		{
			Appodeal.show(Appodeal.INTERSTITIAL);
			interstitialShown = true;
		}
		
		camPosNum = 6;
		SetCamPos();
		mainMenu.SetActive (false);
		worldMenu.SetActive (true);
		menuBotSingle.SetActive(true);
		menuRegimov.SetActive(false);
		menuKart.SetActive(false);
		menuBotov.SetActive(false);
	}
	
	public void OpenBotMenu()
	{
		// Setting botsTime and clearing the other five flags here means DiffEasy and DiffHard only
		// need to store the difficulty.
		ObscuredPrefs.SetBool("ezdPT",false);
    	ObscuredPrefs.SetBool("svobodDrift",false);
    	ObscuredPrefs.SetBool("driftPT",false);
    	ObscuredPrefs.SetBool("svobod",false);
    	ObscuredPrefs.SetBool("beskonPT",false);
    	ObscuredPrefs.SetBool("botsTime",true);

		// Bot time mode has tracks 1 to 4 only, so track 5, picked in another mode, becomes 4,
		// and track 4 has its plus button disabled as MapPlus leaves it in this mode.
		if(selectedMap >= 4)
		{
			selectedMap = 4;
			buttons[1].isEnabled = false;
		}

		menuBotSingle.SetActive(false);
		menuRegimov.SetActive(false);
		menuBotov.SetActive(true);
	}
	
	public void DiffEasy()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Game")
			.SetEventAction("Start")
			.SetEventLabel("BotTimeEasy"));
		
		// Stores 0 for easy; DiffHard stores 1 under the same key, and both then open the track
		// selector with the current track refreshed.
		ObscuredPrefs.SetInt("difficulty", 0);
		menuBotov.SetActive(false);
		menuKart.SetActive(true);
		MapUpdate();
	}
	
	public void DiffHard()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Game")
			.SetEventAction("Start")
			.SetEventLabel("BotTimeHard"));
		
		ObscuredPrefs.SetInt("difficulty", 1);
		menuBotov.SetActive(false);
		menuKart.SetActive(true);
		MapUpdate();
	}
	
	/// <summary>
	/// Shows the mode list, whose buttons call the mode methods below to open the track selector.
	/// </summary>
	public void OpenSingleMenu()
	{

		menuBotSingle.SetActive(false);
		menuRegimov.SetActive(true);
		menuKart.SetActive(false);
	}
	
	public void CloseWorldMenu()
	{
		camPosNum = 0;
		SetCamPos();
		mainMenu.SetActive (true);
		worldMenu.SetActive (false);
	}

	/// <summary>
	/// Each tuning Open method moves the camera to its own point and leaves only its own panel
	/// active of the seven; rims and clearance share point 3.
	/// </summary>
	public void OpenSpolerMenu()
	{
		camPosNum = 5;
		SetCamPos();
		spoilerMenu.SetActive (true);
		rimsMenu.SetActive (false);
		vozduhMenu.SetActive (false);
		glushakMenu.SetActive (false);
		clearanceMenu.SetActive (false);
		camberMenu.SetActive (false);
		tireMenu.SetActive (false);
	}
	
	public void OpenRimsMenu()
	{
		camPosNum = 3;
		SetCamPos();
		spoilerMenu.SetActive (false);
		rimsMenu.SetActive (true);
		glushakMenu.SetActive (false);
		clearanceMenu.SetActive (false);
		vozduhMenu.SetActive (false);
		camberMenu.SetActive (false);
		tireMenu.SetActive (false);
	}
	
	public void OpenVozduhMenu()
	{
		camPosNum = 1;
		SetCamPos();
		spoilerMenu.SetActive (false);
		rimsMenu.SetActive (false);
		glushakMenu.SetActive (false);
		clearanceMenu.SetActive (false);
		vozduhMenu.SetActive (true);
		camberMenu.SetActive (false);
		tireMenu.SetActive (false);
	}
	
	public void OpenGlushakMenu()
	{
		camPosNum = 4;
		SetCamPos();
		spoilerMenu.SetActive (false);
		rimsMenu.SetActive (false);
		vozduhMenu.SetActive (false);
		clearanceMenu.SetActive (false);
		glushakMenu.SetActive (true);
		camberMenu.SetActive (false);
		tireMenu.SetActive (false);
	}
	
	public void OpenClearancekMenu()
	{
		camPosNum = 3;
		SetCamPos();
		spoilerMenu.SetActive (false);
		rimsMenu.SetActive (false);
		vozduhMenu.SetActive (false);
		glushakMenu.SetActive (false);
		clearanceMenu.SetActive (true);
		camberMenu.SetActive (false);
		tireMenu.SetActive (false);
	}
	
	public void OpenCamberMenu()
	{
		camPosNum = 7;
		SetCamPos();
		spoilerMenu.SetActive (false);
		rimsMenu.SetActive (false);
		vozduhMenu.SetActive (false);
		glushakMenu.SetActive (false);
		clearanceMenu.SetActive (false);
		camberMenu.SetActive (true);
		tireMenu.SetActive (false);
	}
	
	public void OpenTireMenu()
	{
		camPosNum = 8;
		SetCamPos();
		spoilerMenu.SetActive (false);
		rimsMenu.SetActive (false);
		vozduhMenu.SetActive (false);
		glushakMenu.SetActive (false);
		clearanceMenu.SetActive (false);
		camberMenu.SetActive (false);
		tireMenu.SetActive (true);
	}
	
	/// <summary>
	/// Hides all seven tuning panels without moving the camera.
	/// </summary>
	public void OpenTuning()
	{
		spoilerMenu.SetActive (false);
		rimsMenu.SetActive (false);
		vozduhMenu.SetActive (false);
		glushakMenu.SetActive (false);
		clearanceMenu.SetActive (false);
		camberMenu.SetActive (false);
		tireMenu.SetActive (false);
	}
	
	public void OpenMyCarSelect()
	{
		camPosNum = 2;
		SetCamPos();
		scrolMenu[0].SetActive (false);
		myCarSelectMenu.SetActive (true);
	}
	
	public void CloseMyCarSelect()
	{
		// Turns off the CarCameras component that RotateCam turns on, then returns the camera to
		// point 0 and swaps scrolMenu 1 and 2 back.
		cam.GetComponent<CarCameras>().enabled = false;
		camPosNum = 0;
		SetCamPos();		
		scrolMenu[0].SetActive (true);
		scrolMenu[1].SetActive (true);
		scrolMenu[2].SetActive (false);
		myCarSelectMenu.SetActive (false);
	}
	
	public void RotateCam()
	{		
		cam.GetComponent<CarCameras>().enabled = true;
		scrolMenu[1].SetActive (false);
		scrolMenu[2].SetActive (true);
	}
	
	//режимы
	public void EzdaPoTochkamNaVremya()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Game")
			.SetEventAction("Start")
			.SetEventLabel("EzdPT"));

		// Each mode method sets its own flag true and the other five false, so only one of the six
		// flags is set when a track is started.
		ObscuredPrefs.SetBool("ezdPT",true);
    	ObscuredPrefs.SetBool("svobodDrift",false);
    	ObscuredPrefs.SetBool("driftPT",false);
    	ObscuredPrefs.SetBool("svobod",false);
    	ObscuredPrefs.SetBool("beskonPT",false);
    	ObscuredPrefs.SetBool("botsTime",false);
		
		menuRegimov.SetActive(false);
		menuKart.SetActive(true);
		MapUpdate();
	}
	
	public void EzdaPoTochkamBezkonechno()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Game")
			.SetEventAction("Start")
			.SetEventLabel("BeskonPT"));

		ObscuredPrefs.SetBool("ezdPT",false);
    	ObscuredPrefs.SetBool("svobodDrift",false);
    	ObscuredPrefs.SetBool("driftPT",false);
    	ObscuredPrefs.SetBool("svobod",false);
    	ObscuredPrefs.SetBool("beskonPT",true);
    	ObscuredPrefs.SetBool("botsTime",false);

		menuRegimov.SetActive(false);
		menuKart.SetActive(true);
		MapUpdate();
	}
	
	public void SvobodnayaEzda()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Game")
			.SetEventAction("Start")
			.SetEventLabel("Svobod"));
		
		ObscuredPrefs.SetBool("ezdPT",false);
    	ObscuredPrefs.SetBool("svobodDrift",false);
    	ObscuredPrefs.SetBool("driftPT",false);
    	ObscuredPrefs.SetBool("svobod",true);
    	ObscuredPrefs.SetBool("beskonPT",false);
    	ObscuredPrefs.SetBool("botsTime",false);
		
		menuRegimov.SetActive(false);
		menuKart.SetActive(true);
		MapUpdate();
	}
	
	public void DriftPoTochkamNaVremya()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Game")
			.SetEventAction("Start")
			.SetEventLabel("DriftPT"));

		ObscuredPrefs.SetBool("ezdPT",false);
    	ObscuredPrefs.SetBool("svobodDrift",false);
    	ObscuredPrefs.SetBool("driftPT",true);
    	ObscuredPrefs.SetBool("svobod",false);
    	ObscuredPrefs.SetBool("beskonPT",false);
    	ObscuredPrefs.SetBool("botsTime",false);

		menuRegimov.SetActive(false);
		menuKart.SetActive(true);	
		MapUpdate();	
	}
	
	public void DriftBezVremya()
	{		
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Game")
			.SetEventAction("Start")
			.SetEventLabel("SvobodDrift"));

		ObscuredPrefs.SetBool("ezdPT",false);
    	ObscuredPrefs.SetBool("svobodDrift",true);
    	ObscuredPrefs.SetBool("driftPT",false);
    	ObscuredPrefs.SetBool("svobod",false);
    	ObscuredPrefs.SetBool("beskonPT",false);
    	ObscuredPrefs.SetBool("botsTime",false);

		menuRegimov.SetActive(false);
		menuKart.SetActive(true);
		MapUpdate();
	}
	
	public void UnlockMap()
	{
		// The listener is registered again on every call because showAdvert replaces it with the
		// podpis component; without this, a video started here would report to podpis and unlock
		// nothing.
		Appodeal.setRewardedVideoCallbacks(this);
		Appodeal.show(Appodeal.REWARDED_VIDEO);
	}
	
	public void MapMinus()
	{
		// Steps down one track at a time; at track 1 no branch matches, so selectedMap stays 1 and
		// only MapUpdate runs. Example: from 2 it goes to 1 and the minus button is disabled.
		if(selectedMap == 5)
		{
			selectedMap = 4;
			buttons[1].isEnabled = true;
			buttons[0].isEnabled = true;	
		}
		else if(selectedMap == 4)
		{
			selectedMap = 3;
			buttons[1].isEnabled = true;
			buttons[0].isEnabled = true;	
		}
		else if(selectedMap == 3)
		{
			selectedMap = 2;
			buttons[1].isEnabled = true;
			buttons[0].isEnabled = true;	
		}
		else if(selectedMap == 2)
		{
			selectedMap = 1;
			buttons[1].isEnabled = true;
			buttons[0].isEnabled = false;	
		}
		
		MapUpdate();
	}
	
	public void MapPlus()
	{
		// Steps up one track; at track 5 no branch matches. Example: from 3 in bot time mode it
		// goes to 4 and the plus button is disabled, so track 5 is never reached there; in other
		// modes 4 goes on to 5, which disables plus.
		if(selectedMap == 1)
		{
			selectedMap = 2;			
			buttons[1].isEnabled = true;
			buttons[0].isEnabled = true;
		}
		else if(selectedMap == 2)
		{
			selectedMap = 3;			
			buttons[1].isEnabled = true;
			buttons[0].isEnabled = true;
		}
		else if(selectedMap == 3)
		{
			selectedMap = 4;
			if (!ObscuredPrefs.GetBool("botsTime"))
			{
				buttons[1].isEnabled = true;
			}
			else
			{
				buttons[1].isEnabled = false;
			}
			buttons[0].isEnabled = true;
		}
		else if(selectedMap == 4)
		{
			selectedMap = 5;
			buttons[1].isEnabled = false;
			buttons[0].isEnabled = true;
		}
		
		MapUpdate();
	}
	
	public void MapStart()
	{
		// A separate roll from OpenWorldMenu with about a one in ten chance; it is skipped once an
		// interstitial has been shown.
		if(UnityEngine.Random.value < 0.1f && Appodeal.isLoaded(Appodeal.INTERSTITIAL) && !interstitialShown)
		{
			Appodeal.show(Appodeal.INTERSTITIAL);
			interstitialShown = true;
		}
		
		// The start button is hidden by MapUpdate for a locked track, so this method is only
		// reached for unlocked tracks. Each track fades to black over one second and the fade
		// callback loads its scene: 1 WorldScene, 2 DriftTrack2, 3 Desert3, 4 Winter4, 5 Parking.
		if(selectedMap == 1)
		{
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Game")
				.SetEventAction("Map")
				.SetEventLabel("1Track"));

        	EasyFader.FadeIn(Color.black, 1.0f, OnWorld);
		}
		if(selectedMap == 2)
		{
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Game")
				.SetEventAction("Map")
				.SetEventLabel("2DriftTrack"));

        	EasyFader.FadeIn(Color.black, 1.0f, OnDriftTrack2);
		}
		if(selectedMap == 3)
		{
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Game")
				.SetEventAction("Map")
				.SetEventLabel("3Desert"));

        	EasyFader.FadeIn(Color.black, 1.0f, OnDesertTrack);
		}
		if(selectedMap == 4)
		{
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Game")
				.SetEventAction("Map")
				.SetEventLabel("4Winter"));

        	EasyFader.FadeIn(Color.black, 1.0f, OnWinterTrack);
		}
		if(selectedMap == 5)
		{
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Game")
				.SetEventAction("Map")
				.SetEventLabel("5Parking"));

        	EasyFader.FadeIn(Color.black, 1.0f, OnBigParking);
		}
	}
	

	//рекорды	
	public void OpenProfileMenu()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Profile")
			.SetEventLabel("Enter"));

		camPosNum = 6;
		SetCamPos();	

		// Best and total scores in pairs for four modes; the empty string prefix turns each int
		// into label text, and a key never written shows GetInt's default.
		scores[0].text = "" +  ObscuredPrefs.GetInt ("bestscore");
		scores[1].text = "" +  ObscuredPrefs.GetInt ("totalscore");
		scores[2].text = "" +  ObscuredPrefs.GetInt ("bestscoreBeskon");
		scores[3].text = "" +  ObscuredPrefs.GetInt ("totalscoreBeskon");
		scores[4].text = "" +  ObscuredPrefs.GetInt ("bestscoreSD");
		scores[5].text = "" +  ObscuredPrefs.GetInt ("totalscoreSD");
		scores[6].text = "" +  ObscuredPrefs.GetInt ("bestscoreDPT");
		scores[7].text = "" +  ObscuredPrefs.GetInt ("totalscoreDPT");
		
		scrolMenu[0].SetActive(false);
		profileMenu.SetActive (true);
	}
	
	public void CloseProfileMenu()
	{
		camPosNum = 0;
		SetCamPos();
		scrolMenu[0].SetActive (true);
		profileMenu.SetActive (false);
	}
	
	public void CloseMenuKart()
	{
		// Clearing all six mode flags on leaving the track selector leaves no mode chosen until
		// the player picks one again.
		ObscuredPrefs.SetBool("ezdPT",false);
    	ObscuredPrefs.SetBool("svobodDrift",false);
    	ObscuredPrefs.SetBool("driftPT",false);
    	ObscuredPrefs.SetBool("svobod",false);
    	ObscuredPrefs.SetBool("beskonPT",false);
    	ObscuredPrefs.SetBool("botsTime",false);

		menuBotSingle.SetActive(true);
		menuRegimov.SetActive(false);
		menuKart.SetActive(false);
		menuBotov.SetActive(false);
	}
	
	//начало трасс
	void OnWorld()
	{
		Application.LoadLevel("WorldScene");
	}
	
	void OnDriftTrack2()
	{
		Application.LoadLevel("DriftTrack2");
	}
	
	void OnDesertTrack()
	{
		Application.LoadLevel("Desert3");
	}
	
	void OnWinterTrack()
	{
		Application.LoadLevel("Winter4");
	}
	
	void OnBigParking()
	{
		Application.LoadLevel("Parking");
	}
	
	public void GameQuit ()
	{	
		Application.Quit ();
	}
	
	public void ButtonControl()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Settings")
			.SetEventLabel("Button"));

		// Control scheme is stored with plain PlayerPrefs, unlike the other settings here: 1 after
		// the button choice, 0 after the axis choice.
		PlayerPrefs.SetInt ("upravlenie", 1);
		CloseAboutMe();
	}
	
	public void AkselControl()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Settings")
			.SetEventLabel("Axis"));

		PlayerPrefs.SetInt ("upravlenie", 0);
		CloseAboutMe();
	}
	
	public void SetQLow()
	{
		// Applies the level at once and stores it so it can be read again later: 0 for low, 1 for
		// good.
		ObscuredPrefs.SetInt ("quality", 0);	
		QualitySettings.SetQualityLevel (0);	
		CloseAboutMe();
	}
	
	public void SetQGood()
	{
		ObscuredPrefs.SetInt ("quality", 1);		
		QualitySettings.SetQualityLevel (1);
		CloseAboutMe();
	}
	
	public void podpiskaVK()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("VK")
			.SetEventLabel("Click"));

		// Hides VK and shows adTimer right after calling Login, the same panels Start shows when
		// podpiska is already set.
		gameObject.GetComponent<podpis>().Login();
		VK.SetActive(false);
		adTimer.SetActive(true);
	}
	
	public void showAdvert()
	{
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("MainMenu")
			.SetEventAction("Advert")
			.SetEventLabel("ShowVideo"));

		// Registers the podpis component as listener, so the callbacks on this class do not run
		// for this video and no track is unlocked by it.
		Appodeal.setRewardedVideoCallbacks(gameObject.GetComponent<podpis>());
        Appodeal.show(Appodeal.REWARDED_VIDEO);
	}
	
	public void speedometerChange()
	{
		// Defaults to true, so a player who never touched the setting sees the speedometer, and
		// the first toggle turns it off.
		bool showSpeed = ObscuredPrefs.GetBool("showSpeed", true);
		if(showSpeed)
		{
			ObscuredPrefs.SetBool("showSpeed", false);
			
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Speedometer")
				.SetEventAction("showSpeedNO"));
		}
		else
		{
			ObscuredPrefs.SetBool("showSpeed", true);
			
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Speedometer")
				.SetEventAction("showSpeedYES"));
		}
		
		speedometerUpdate();
	}
	
	/// <summary>
	/// Changes only the button sprites and only while settings is open; the stored pref itself is
	/// written by speedometerChange.
	/// </summary>
	private void speedometerUpdate()
	{	
		bool showSpeed = ObscuredPrefs.GetBool("showSpeed", true);
		if(showSpeed)
		{
			if(settings.activeSelf)
			{
				speedometer.GetComponent<UIButton>().normalSprite = "speedYES";
				speedometer.GetComponentInChildren<UISprite>().spriteName = "speedYES";
			}
		}
		else
		{
			if(settings.activeSelf)
			{
				speedometer.GetComponent<UIButton>().normalSprite = "speedNO";
				speedometer.GetComponentInChildren<UISprite>().spriteName = "speedNO";
			}
		}
	}
	
	public void languageChange()
	{
		// Toggles between the two languages: a stored value of Russian becomes English and any
		// other value becomes Russian.
		string lang = ObscuredPrefs.GetString ("lang");
		if (lang == "Russian")
		{
			ObscuredPrefs.SetString ("lang", "English");
			
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Language")
				.SetEventAction("English"));
		}
		else
		{
			ObscuredPrefs.SetString ("lang", "Russian");
			
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Language")
				.SetEventAction("Russian"));
		}
		
		languageUpdate();
	}
	
	private void languageUpdate()
	{
		string lang = ObscuredPrefs.GetString ("lang");
		// The flag drawn on the button is the language the next press switches to: under Russian
		// it shows flag-en, under English flag-ru.
		if (lang == "Russian")
		{
			Localization.language = "Russian";
			if(settings.activeSelf)
			{
				language.GetComponent<UIButton>().normalSprite = "flag-en";
				language.GetComponentInChildren<UISprite>().spriteName = "flag-en";
			}
		}
		else
		{
			// Any stored value other than Russian selects English.
			Localization.language = "English";
			
			if(settings.activeSelf)
			{
				language.GetComponent<UIButton>().normalSprite = "flag-ru";
				language.GetComponentInChildren<UISprite>().spriteName = "flag-ru";
			}
		}
	}
	
	public void soundChange()
	{
		bool sound = ObscuredPrefs.GetBool("sound", true);
		if(sound)
		{
			ObscuredPrefs.SetBool("sound", false);
			
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Sound")
				.SetEventAction("soundNO"));
		}
		else		
		{
			ObscuredPrefs.SetBool("sound", true);
			
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Sound")
				.SetEventAction("soundYES"));
		}
		
		soundUpdate();
	}
	
	/// <summary>
	/// Music is paused rather than stopped, so turning sound back on resumes from the same point;
	/// the isPlaying checks keep Play from restarting a track already playing.
	/// </summary>
	private void soundUpdate()
	{	
		bool sound = ObscuredPrefs.GetBool("sound", true);
		if(sound)
		{
			if(!music.isPlaying)
			{
				music.Play();
			}
			
			if(settings.activeSelf)
			{
				this.sound.GetComponent<UIButton>().normalSprite = "soundYES";
				this.sound.GetComponentInChildren<UISprite>().spriteName = "soundYES";
			}	
		}
		else
		{
			if(music.isPlaying)
			{
				music.Pause();	
			}
			
			if(settings.activeSelf)
			{
				this.sound.GetComponent<UIButton>().normalSprite = "soundNO";
				this.sound.GetComponentInChildren<UISprite>().spriteName = "soundNO";
			}
		}
	}
	
	/// <summary>
	/// Resources and localization keys are built from the track number: track 4 loads the texture
	/// map4 and the label Map4. Tracks 1 and 2 are never locked; 3 to 5 stay locked until their
	/// mapNunlocked flag is set, and a locked track shows the lock label, a grey tint (180 of 255)
	/// and no start button.
	/// </summary>
	private void MapUpdate()
	{
		map.GetComponentInChildren<UITexture>().mainTexture = (Texture2D)Resources.Load("map" + selectedMap, typeof (Texture2D));
		map.GetComponentInChildren<UILabel>().text = Localization.Get("Map" + selectedMap);
		
		bool map3u = ObscuredPrefs.GetBool("map3unlocked", false);
		bool map4u = ObscuredPrefs.GetBool("map4unlocked", false);
		bool map5u = ObscuredPrefs.GetBool("map5unlocked", false);
		
		if((selectedMap == 5 && !map5u) ||
			(selectedMap == 4 && !map4u) ||
			(selectedMap == 3 && !map3u))
		{
			lockedMap.SetActive(true);
			map.GetComponentInChildren<UISprite>().color = new Color32(180,180,180,255);
			// Also restores this text after onRewardedVideoFailedToLoad replaced it with the
			// no-connection message.
			lockedMap.GetComponentInChildren<UILabel>().text = "(" + Localization.Get("ToUnlock") + ")";
			start.SetActive(false);
		}
		else
		{
			lockedMap.SetActive(false);
			map.GetComponentInChildren<UISprite>().color = Color.white;
			start.SetActive(true);
		}
	}

	public void onRewardedVideoLoaded() 
	{
		print("Video loaded");
	}

	public void onRewardedVideoFailedToLoad() 
	{
		// Shows the failure in place of the unlock hint; the next MapUpdate puts the hint back.
		lockedMap.GetComponentInChildren<UILabel>().text = Localization.Get("OnlineNoConnection");
	}
	
	public void onRewardedVideoShown() { }
	
	public void onRewardedVideoClosed() 
	{
		print("Video closed");
	}
	
	public void onRewardedVideoFinished(int amount, string name) 
	{
		// The unlock goes to the track selected when the video finishes, not when UnlockMap was
		// called; for tracks 1 and 2 nothing is unlocked.
		if(selectedMap == 3)
		{
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Game")
				.SetEventAction("UnlockMap")
				.SetEventLabel("3Desert"));
			
			ObscuredPrefs.SetBool("map3unlocked", true);	
		}
		if(selectedMap == 4)
		{
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Game")
				.SetEventAction("UnlockMap")
				.SetEventLabel("4Winter"));
			
			ObscuredPrefs.SetBool("map4unlocked", true);	
		}	
		if(selectedMap == 5)
		{
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Game")
				.SetEventAction("UnlockMap")
				.SetEventLabel("5Parking"));
			
			ObscuredPrefs.SetBool("map5unlocked", true);	
		}	
		
		// While the OnlineManager user's ach[4] reads false, each finished video adds 500 to
		// rcount, so 1200 becomes 1700, and starts sending achievement 5.
		if(!gameObject.GetComponent<OnlineManager>().user.ach[4])
		{
			ObscuredPrefs.SetInt("rcount", ObscuredPrefs.GetInt("rcount") + 500);
			StartCoroutine(gameObject.GetComponent<OnlineManager>().SendAchievement(5));
		}
		
		// Refreshes the selector so the just-unlocked track loses its lock label and shows the
		// start button.
		MapUpdate();
	}
	
	public void onRewardedVideoClicked() 
	{
		print("Video clicked");
	}
}
