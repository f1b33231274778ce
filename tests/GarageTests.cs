/*
 * Drives the garage menus through named Menu commands. It checks which panels are active, where
 * the camera sits, which mode flags are set, and how money and prefs change. Garage starts the
 * program and leaves the intro, then each test issues commands with Do and reads the scene through
 * ActiveOf, Text and the helpers below. Chosen lists the true mode flags in the order of Modes.
 * TrackArrows reads whether the two map arrow buttons are enabled.
 */
using System;
using System.Linq;
using AppodealAds.Unity.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class GarageTests : Play
{
	static readonly string[] Modes = { "ezdPT", "svobodDrift", "driftPT", "svobod", "beskonPT", "botsTime" };
	static readonly string[] TuningPanels = { "SpoilerMenu", "RimsMenu", "VozduhMenu", "GlushakMenu", "ClearanceMenu", "CamberMenu", "TireMenu" };
	static readonly string[] AdButtons = { "VKButton", "AdvertButton", "AdTimer" };

	/// <summary>
	/// Vector3.Equals compares exactly, so the camera must sit precisely on the CamPos marker, not
	/// merely near it.
	/// </summary>
	static bool CameraAt(int camPos) { return Find("CamPos" + camPos).transform.position.Equals(Get<Camera>().transform.position); }
	static string Chosen() { return string.Join(",", Modes.Where(mode => ObscuredPrefs.GetBool(mode))); }
	/// <summary>
	/// Index 0 is disabled at the first track and index 1 at the last.
	/// </summary>
	static bool[] TrackArrows() { Menu menu = Get<Menu>(); return new[] { menu.buttons[0].isEnabled, menu.buttons[1].isEnabled }; }

	[Fact]
	public void PanelsOpenAndCloseBackToTheMainScroll()
	{
		ObscuredPrefs.SetInt("bestscore", 25);
		ObscuredPrefs.SetInt("totalscoreDPT", 1200);
		Garage();
		Do("Menu.OpenAboutMe");
		Assert.Equal("AboutMe", ActiveOf("AboutMe", "MainScroll"));
		Do("Menu.CloseAboutMe", "Menu.OpenPaintMenu");
		// The paint menu opens on body paint, and each paint command then shows only its own page.
		Assert.Equal("PaintMenu,BodyPaint", ActiveOf("MainScroll", "PaintMenu", "BodyPaint", "WheelPaint", "WindowPaint"));
		Do("Menu.OpenWheelPaintMenu");
		Assert.Equal("WheelPaint", ActiveOf("BodyPaint", "WheelPaint", "WindowPaint"));
		Do("Menu.OpenWindowPaintMenu");
		Assert.Equal("WindowPaint", ActiveOf("BodyPaint", "WheelPaint", "WindowPaint"));
		Do("Menu.ClosePaintMenu", "Menu.OpenProfileMenu");
		// The profile shows the seeded best score and drift total; TotalScore reads 0 because no
		// total was stored.
		Assert.Equal(("25", "0", "1200"), (Text("BestScore"), Text("TotalScore"), Text("TotalScoreDPT")));
		Assert.True(CameraAt(6));
		Do("Menu.CloseProfileMenu");
		Assert.Equal("MainScroll", ActiveOf("MainScroll", "Profile", "PaintMenu"));
		Assert.True(CameraAt(0));

		// Opening the car select and rotating the camera enables CarCameras. Closing disables it
		// and returns to the main scroll and bar with the camera at CamPos0.
		Do("Menu.OpenMyCarSelect", "Menu.RotateCam");
		Assert.True(Get<CarCameras>().enabled);
		Assert.Equal("TuningMenu,CarView", ActiveOf("MainScroll", "GarageBar", "TuningMenu", "CarView"));
		Do("Menu.CloseMyCarSelect");
		Assert.False(Get<CarCameras>().enabled);
		Assert.Equal("MainScroll,GarageBar", ActiveOf("MainScroll", "GarageBar", "TuningMenu", "CarView"));
		Assert.True(CameraAt(0));
	}

	[Theory]
	[InlineData("OpenSpolerMenu", "SpoilerMenu", 5)]
	[InlineData("OpenRimsMenu", "RimsMenu", 3)]
	[InlineData("OpenVozduhMenu", "VozduhMenu", 1)]
	[InlineData("OpenGlushakMenu", "GlushakMenu", 4)]
	[InlineData("OpenClearancekMenu", "ClearanceMenu", 3)]
	[InlineData("OpenCamberMenu", "CamberMenu", 7)]
	[InlineData("OpenTireMenu", "TireMenu", 8)]
	public void EachTuningPanelOpensAloneWithItsCamera(string open, string panel, int camPos)
	{
		Garage();
		Do("Menu.OpenMyCarSelect");
		Assert.True(CameraAt(2));
		// The spoiler panel is opened first, so each case also checks that opening another panel
		// closes it.
		Do("Menu.OpenSpolerMenu", "Menu." + open);
		Assert.Equal(panel, ActiveOf(TuningPanels));
		Assert.True(CameraAt(camPos));
		Do("Menu.OpenTuning");
		// OpenTuning leaves every tuning panel closed.
		Assert.Equal("", ActiveOf(TuningPanels));
	}

	[Theory]
	[InlineData("EzdaPoTochkamNaVremya", "ezdPT")]
	[InlineData("EzdaPoTochkamBezkonechno", "beskonPT")]
	[InlineData("SvobodnayaEzda", "svobod")]
	[InlineData("DriftPoTochkamNaVremya", "driftPT")]
	[InlineData("DriftBezVremya", "svobodDrift")]
	public void EachModeSetsItsOneFlagAndStartFadesIntoTheTrack(string mode, string flag)
	{
		Garage();
		Do("Menu.OpenWorldMenu", "Menu.OpenSingleMenu");
		Assert.True(CameraAt(6));
		Do("Menu." + mode);
		// Only the chosen mode's flag is true; the other five stay false.
		Assert.Equal(flag, Chosen());
		Assert.Equal("Tracks", ActiveOf("BotsOrSingle", "Modes", "Tracks"));
		Assert.Equal("Town", Text("MapName"));

		// MapPlus moves from Town to the next track. The start fade keeps the garage loaded at 1.9
		// s, and DriftTrack2 is loaded by 2.1 s.
		Do("Menu.MapPlus", "Menu.MapStart");
		Wait(1.9f);
		Assert.Equal("Garage", Application.loadedLevelName);
		Wait(0.2f);
		Assert.Equal("DriftTrack2", Application.loadedLevelName);
	}

	[Fact]
	public void BotsRaceTracksOneToFourAndLockedTracksHideStart()
	{
		Garage();
		Do("Menu.OpenWorldMenu", "Menu.OpenBotMenu", "Menu.DiffHard");
		// DiffHard stores difficulty 1 and sets only the botsTime flag.
		Assert.Equal(("botsTime", 1), (Chosen(), ObscuredPrefs.GetInt("difficulty")));
		Assert.Equal(new[] { false, true }, TrackArrows());
		Do("Menu.MapMinus");
		Assert.Equal("Town", Text("MapName"));

		// Two steps from Town reach the third track, Desert, which is locked and hides Start. One
		// more step reaches the last bots track, and three steps back return to the first.
		Do("Menu.MapPlus", "Menu.MapPlus");
		Assert.Equal(("Desert", "map3"), (Text("MapName"), Find("MapPicture").GetComponent<UITexture>().mainTexture.name));
		Assert.Equal("Locked", ActiveOf("Locked", "StartButton"));
		Assert.Equal("(watch a video to unlock)", Text("LockedText"));
		Do("Menu.MapPlus");
		Assert.Equal(new[] { true, false }, TrackArrows());
		Do("Menu.MapMinus", "Menu.MapMinus", "Menu.MapMinus");
		Assert.Equal(new[] { false, true }, TrackArrows());
		Assert.Equal("StartButton", ActiveOf("Locked", "StartButton"));

		// Free ride allows four steps up to Parking. Closing the map menu clears every mode flag
		// and shows the bots-or-single choice again.
		Do("Menu.CloseMenuKart", "Menu.OpenSingleMenu", "Menu.SvobodnayaEzda", "Menu.MapPlus", "Menu.MapPlus", "Menu.MapPlus", "Menu.MapPlus");
		Assert.Equal(("svobod", "Parking"), (Chosen(), Text("MapName")));
		Assert.Equal(new[] { true, false }, TrackArrows());
		Do("Menu.CloseMenuKart");
		Assert.Equal("", Chosen());
		Assert.Equal("BotsOrSingle", ActiveOf("BotsOrSingle", "Modes", "BotDifficulty", "Tracks"));
		Do("Menu.OpenBotMenu", "Menu.DiffEasy");
		// Back in bots mode after Parking, the map reads Winter with only the left arrow enabled.
		Assert.Equal("Winter", Text("MapName"));
		Assert.Equal(new[] { true, false }, TrackArrows());
	}

	[Fact]
	public void AFinishedVideoUnlocksTheTrackAndPaysTheBonusOnce()
	{
		Garage();
		Do("Menu.OpenWorldMenu", "Menu.OpenSingleMenu", "Menu.SvobodnayaEzda", "Menu.MapPlus", "Menu.MapPlus", "Menu.UnlockMap");
		// Without a loaded video, the unlock shows No connection and leaves map3 locked.
		Assert.Equal("No connection", Text("LockedText"));
		Assert.False(ObscuredPrefs.GetBool("map3unlocked"));

		// A finished video unlocks map3, shows Start, and adds 500 to the first launch's 9000
		// money. It also sets achievement 4. A later unlock of map4 pays nothing more.
		Appodeal.LoadRewardedVideo(1, "unlock");
		Do("Menu.UnlockMap");
		Assert.True(ObscuredPrefs.GetBool("map3unlocked"));
		Assert.Equal("StartButton", ActiveOf("Locked", "StartButton"));
		Assert.Equal(9500, Money);
		Assert.True(GameServer.LoadAchievements()[4]);

		Appodeal.LoadRewardedVideo(1, "unlock");
		Do("Menu.MapPlus", "Menu.UnlockMap");
		Assert.True(ObscuredPrefs.GetBool("map4unlocked"));
		Assert.Equal(9500, Money);
	}

	[Fact]
	public void JoiningTheGroupShowsTheAdvertWhichPaysOnceAnHour()
	{
		Garage();
		Assert.Equal("VKButton", ActiveOf(AdButtons));
		// The group button opens the group's page and stores podpiska, after which the advert
		// button replaces it.
		Assert.Contains("OpenURL https://vk.com/garagegame", Log(() => Do("Menu.podpiskaVK")));
		Assert.True(ObscuredPrefs.GetBool("podpiska"));
		Assert.Equal("AdvertButton", ActiveOf(AdButtons));

		// A 300-coin video pays 9000 + 300 = 9300 and hides the button behind a timer starting at
		// 59 minutes. A second press pays nothing.
		Appodeal.LoadRewardedVideo(300, "coins");
		Do("Menu.showAdvert");
		Assert.Equal(9300, Money);
		Assert.Equal("AdTimer", ActiveOf(AdButtons));
		Assert.StartsWith("Next video in 59:", Text("AdTimer"));
		Do("Menu.showAdvert");
		Assert.Equal(9300, Money);

		// Backdating the stored ad time by 61 minutes and reopening the garage shows the advert
		// button again.
		ObscuredPrefs.SetLong("adBinary", DateTime.Now.AddMinutes(-61).ToBinary());
		Garage();
		Assert.Equal("AdvertButton", ActiveOf(AdButtons));
	}

	[Theory]
	[InlineData("English", "The garage is waiting - Come back for a ride!")]
	[InlineData("Russian", "Гараж ждёт - Возвращайся покататься!")]
	public void TheGarageSchedulesTheDailyReminder(string language, string reminder)
	{
		ObscuredPrefs.SetString("lang", language);
		// Reminder 3 is scheduled 86000 s ahead, repeats every 86400 s, and uses the stored
		// language.
		Assert.Contains("Notification 3 scheduled in 86000 s, every 86400 s: " + reminder, Log(Garage));
	}
}
