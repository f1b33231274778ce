/*
 * Drives the settings panel from the garage through named menu actions. It checks that sound,
 * language, the speedometer, the control scheme and graphics quality each change visible or stored
 * state: button sprites, prefs, the playing music and what is active once a track scene loads.
 * Tuples compare several values in one assertion, so a failure shows them together.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class SettingsTests : Play
{
	/// <summary>
	/// Reads the sprite name an icon's UISprite currently shows; the sound, language and
	/// speedometer buttons report their state this way.
	/// </summary>
	static string Sprite(string icon) { return Find(icon).GetComponent<UISprite>().spriteName; }

	[Fact]
	public void SoundAndLanguageSwitchAndTheirButtonsShowIt()
	{
		Garage();
		AudioSource music = Get<AudioSource>();
		Assert.True(music.isPlaying);
		Do("Menu.OpenSettings");
		Assert.Equal("Settings", ActiveOf("Settings", "MainScroll"));
		// Before any press, sound is on and the language button shows the Russian flag, the flag
		// of the language one press switches to.
		Assert.Equal(("soundYES", "flag-ru"), (Sprite("SoundButtonIcon"), Sprite("LanguageButtonIcon")));

		Do("Menu.soundChange", "Menu.languageChange");
		Assert.False(music.isPlaying);
		Assert.Equal(("Russian", "Russian"), (ObscuredPrefs.GetString("lang"), Localization.language));
		Assert.Equal(("soundNO", "flag-en"), (Sprite("SoundButtonIcon"), Sprite("LanguageButtonIcon")));

		// A second press of each toggle restores music and English, so both are two-state
		// switches; closing returns to the main scroll.
		Do("Menu.soundChange", "Menu.languageChange", "Menu.CloseAboutMe");
		Assert.True(music.isPlaying);
		Assert.Equal("English", Localization.language);
		Assert.Equal("MainScroll", ActiveOf("Settings", "MainScroll"));
	}

	[Fact]
	public void TheFirstSpeedometerPressHidesTheSpeedThatShowsByDefault()
	{
		Garage();
		Do("Menu.OpenSettings");
		Assert.Equal("speedYES", Sprite("SpeedometerButtonIcon"));

		Do("Menu.speedometerChange");

		// The read defaults to true, so a missing key would count as shown; false proves the press
		// stored the hidden state.
		Assert.False(ObscuredPrefs.GetBool("showSpeed", true));
		Assert.Equal("speedNO", Find("SpeedometerButton").GetComponent<UIButton>().normalSprite);
		// The stored flag must carry into a freshly loaded scene, where the speed label is
		// expected empty.
		Load("WorldScene");
		Assert.Equal("", Text("Speed"));
	}

	[Theory]
	[InlineData("ButtonControl", "SetQGood", "ButtonControls", true, 200, "Transparent/Diffuse")]
	[InlineData("AkselControl", "SetQLow", "TiltControls", false, 128, "Transparent/Cutout/Diffuse")]
	public void ControlsAndQualityApplyOnTheTrack(string control, string quality, string shown, bool lamps, int ambient, string trees)
	{
		Garage();
		// Settings is reopened before the quality choice, and after it the panel is expected
		// closed.
		Do("Menu.OpenSettings", "Menu." + control, "Menu.OpenSettings", "Menu." + quality);
		Assert.False(Active("Settings"));

		Track("ezdPT");

		Assert.Equal(shown, ActiveOf("TiltControls", "ButtonControls"));
		Assert.Equal(lamps ? "Lamp1,Lamp2" : "", ActiveOf("Lamp1", "Lamp2"));
		// Ambient red is compared as a fraction: 200 gives 0.78125 for good quality and 128 gives
		// 0.5 for low.
		Assert.Equal(ambient / 256f, RenderSettings.ambientLight.r);
		Assert.Equal(trees, Get<QualityControl>().dereviaSved.shader.name);
	}
}
