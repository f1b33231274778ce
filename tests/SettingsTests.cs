using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class SettingsTests : Play
{
	[Fact]
	public void TheFirstSpeedometerPressHidesTheSpeedThatShowsByDefault()
	{
		Garage();
		Do("Menu.OpenSettings");
		Assert.Equal("speedYES", Find("SpeedometerButtonIcon").GetComponent<UISprite>().spriteName);

		Do("Menu.speedometerChange");

		Assert.False(ObscuredPrefs.GetBool("showSpeed", true));
		Assert.Equal("speedNO", Find("SpeedometerButton").GetComponent<UIButton>().normalSprite);
		Load("WorldScene");
		Assert.Equal("", Text("Speed"));
	}
}
