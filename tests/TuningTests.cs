/*
 * Checks that car tuning persists. Parts, clearance, camber and neon stored in prefs keyed by car
 * name plus part are applied when the garage loads the car. Choices made through CarTuningLoad
 * actions must survive a second Garage() call, the rims panel follows the chosen set, and bots on
 * a track show no neon. Shown turns part choices into lists of active numbered objects.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class TuningTests : Play
{
	/// <summary>
	/// Builds the names part0 to part(count-1), for example Rim0 to Rim11 for 12, and returns the
	/// active ones.
	/// </summary>
	static string Shown(string part, int count) { return ActiveOf(Enumerable.Range(0, count).Select(i => part + i).ToArray()); }

	[Fact]
	public void SavedPartsClearanceCamberAndNeonShowWhenTheCarLoads()
	{
		ObscuredPrefs.SetInt("ZAZ965Rims", 2);
		ObscuredPrefs.SetInt("ZAZ965Spoiler", 1);
		ObscuredPrefs.SetFloat("ZAZ965Clearance", 0.5f);
		ObscuredPrefs.SetFloat("ZAZ965CamberFront", 1);
		ObscuredPrefs.SetFloat("ZAZ965CamberRear", 0.25f);
		PlayerPrefsPlus.SetColour("ZAZ965Neon", Color.red);
		Garage();
		// Rim set 2 shows Rim8 to Rim11, and set 1 below shows Rim4 to Rim7: four wheel objects
		// per set, starting at set times four.
		Assert.Equal("Rim8,Rim9,Rim10,Rim11", Shown("Rim", 12));
		// Parts with no saved value show their 0 variant.
		Assert.Equal(("Spoiler1", "Vozduh0", "Glushak0"), (Shown("Spoiler", 3), Shown("Vozduh", 2), Shown("Glushak", 2)));
		// Clearance 0.5 puts the body at local y 0.2 to four decimals; clearance 0 in the next
		// test gives 0.1.
		Assert.Equal(0.2f, Find("ZAZ965Body").transform.localPosition.y, 4);
		Axles axles = Find("ZAZ965").GetComponent<Axles>();
		// Stored camber values 1 and 0.25 are expected to come out as 10 and -5 on the axles.
		Assert.Equal((10f, -5f), (axles.frontAxle.camber, axles.rearAxle.camber));
		Projector neon = Find("ZAZ965").GetComponentInChildren<Projector>();
		Assert.True(neon.enabled);
		Assert.Equal(Color.red, neon.material.color);
	}

	[Fact]
	public void SelectedAndBoughtPartsAreThereAtTheNextStart()
	{
		Garage();
		// The name=value steps set the selection the following action uses; rims and the muffler
		// are selected, while spoiler, clearance and camber are bought.
		Do("CarTuningLoad.selectedRims=1", "CarTuningLoad.ViewRims", "CarTuningLoad.SelectRims");
		Assert.Equal("Rim4,Rim5,Rim6,Rim7", Shown("Rim", 12));
		Do("CarTuningLoad.selectedSpoiler=2", "CarTuningLoad.BuySpoiler", "CarTuningLoad.selectedGlushak=1", "CarTuningLoad.SelectGlushak");
		Do("CarTuningLoad.selectedClearance=0", "CarTuningLoad.BuyClearance", "CarTuningLoad.selectedCamberRear=1", "CarTuningLoad.BuyCamber");

		// The second Garage() call stands for the next start, so everything checked after it must
		// come back from prefs.
		Garage();
		CarTuningLoad car = Get<CarTuningLoad>();
		Assert.Equal(("Rim4,Rim5,Rim6,Rim7", "Spoiler2", "Glushak1"), (Shown("Rim", 12), Shown("Spoiler", 3), Shown("Glushak", 2)));
		// Only the bought spoiler, index 2, is marked in buyingSpoiler.
		Assert.Equal(new[] { false, false, true }, car.buyingSpoiler);
		Assert.Equal(0.1f, Find("ZAZ965Body").transform.localPosition.y, 4);
		Assert.Equal(10f, car.GetComponent<Axles>().rearAxle.camber);
		// Nothing in this test saved a neon colour, and the projector is expected off.
		Assert.False(car.neon.enabled);
	}

	[Fact]
	public void TheRimsPanelShowsTheChosenRimSet()
	{
		Garage();
		Do("Menu.OpenMyCarSelect", "Menu.OpenRimsMenu");
		Assert.Equal("RimSet0Wheel0,RimSet0Wheel1,RimSet0Wheel2,RimSet0Wheel3", Shown("RimSet0Wheel", 4));
		Do("MasivVMasive.selectedRims=2", "MasivVMasive.SetRims");
		Assert.Equal("RimSet2Wheel0,RimSet2Wheel1,RimSet2Wheel2,RimSet2Wheel3", Shown("RimSet2Wheel", 4));
	}

	[Fact]
	public void ABotShowsNoNeon()
	{
		// Every car key gets red neon, so any bot that kept its projector on would fail the loop
		// below.
		foreach (string key in Scenes.CarKeys) PlayerPrefsPlus.SetColour(key + "Neon", Color.red);
		Track("botsTime");
		CarSpawner spawner = Get<CarSpawner>();
		// Car 0 keeps its neon, while every index listed in botsCars must have it off.
		Assert.True(spawner.cars[0].GetComponentInChildren<Projector>().enabled);
		foreach (int bot in spawner.botsCars) Assert.False(spawner.cars[bot].GetComponentInChildren<Projector>().enabled);
	}
}
