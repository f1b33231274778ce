/*
 * Checks when the fader's callbacks fire and the GUI alpha at the end of each fade, and the UI
 * root height at two screen sizes.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : Play
{
	[Fact]
	public void AFadeInAndAFadeOutEachCallBackAtTheirEnd()
	{
		Load("Intro");
		int calls = 0;
		EasyFader.FadeIn(Color.black, 1, () => calls++);
		Wait(1.9f);
		Assert.Equal(0, calls);
		Wait(0.2f);
		Assert.Equal((1, 1f), (calls, GUI.color.a));

		EasyFader.FadeOut(Color.black, 0.5f, () => calls++);
		Wait(0.9f);
		Assert.Equal(1, calls);
		Wait(0.2f);
		Assert.Equal((2, 0f), (calls, GUI.color.a));
	}

	[Theory]
	[InlineData(1024, 768, 864)]
	[InlineData(1280, 720, 720)]
	public void ScreensNarrowerThan16To10RaiseTheUIHeight(int width, int height, int manualHeight)
	{
		// 1024×768 is 4:3, narrower than 16:10, and expects 864; 1280×720 is 16:9 and keeps 720.
		Screen.SetResolution(width, height, true);
		try
		{
			Load("WorldScene");
			Assert.Equal(manualHeight, Get<UIRoot>().manualHeight);
		}
		finally
		{
			// Restores the size the other tests expect.
			Screen.SetResolution(1280, 720, true);
		}
	}
}
