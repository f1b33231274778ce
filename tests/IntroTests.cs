/*
 * Checks the first launch: 9000 money, the stock car owned and selected, the language from the UI
 * culture, and the stored quality level applied. A second launch under another culture must change
 * neither money nor language.
 */
using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class IntroTests : Play
{
	[Theory]
	[InlineData("ru-RU", "Russian", 1)]
	[InlineData("en-GB", "English", 0)]
	public void TheFirstLaunchGivesMoneyOnceTheStockCarAndTheSystemsLanguage(string culture, string language, int quality)
	{
		CultureInfo system = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo(culture);
			ObscuredPrefs.SetInt("quality", quality);
			Program.Start();
			Assert.Equal(9000, Money);
			Assert.True(ObscuredPrefs.GetBool("isbZAZ965"));
			Assert.Equal(0, ObscuredPrefs.GetInt("selectedPlayer"));
			Assert.Equal(language, ObscuredPrefs.GetString("lang"));
			Assert.Equal(quality, QualitySettings.GetQualityLevel());

			// The culture is switched before the second start, so the stored language must win
			// over the system's.
			CultureInfo.CurrentUICulture = new CultureInfo(culture == "ru-RU" ? "en-GB" : "ru-RU");
			Program.Start();
			Assert.Equal(9000, Money);
			Assert.Equal(language, ObscuredPrefs.GetString("lang"));

			Do("Intro.IntroQuit");
			Assert.Equal("Garage", Application.loadedLevelName);
		}
		finally
		{
			// Restores the process culture for later tests.
			CultureInfo.CurrentUICulture = system;
		}
	}
}
