/*
 * Checks the race scene for the player's car and the bots. It covers tyre grip from the selected
 * tyres, scene objects wired onto the spawned car, and bot start points and throttle. It also
 * covers the speed label and camera distance, the return of an overturned or falling car, and the
 * bots race payout and video doubling. Finish feeds eight checkpoint entries, the count the bots
 * race shows as N / 8.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	static void Finish()
	{
		for (int i = 0; i < 8; i++) Do("enter Checkpoint ZAZ965");
	}

	[Theory]
	[InlineData(0, 1f, 1f, 1f, 1f)]
	[InlineData(1, 0.7f, 0.9f, 0.75f, 0.9f)]
	public void TheSelectedCarStartsAloneWithItsTyresGrip(int tyres, float frontSideways, float frontForward, float rearSideways, float rearForward)
	{
		ObscuredPrefs.SetInt("selectedPlayer", 3);
		// Tyres 1 cut grip to 0.7 sideways and 0.9 forward at the front, and 0.75 and 0.9 at the
		// rear; tyres 0 keep all at 1.
		ObscuredPrefs.SetInt("selectedTires", tyres);
		Track("ezdPT");
		Assert.Equal("AZLK412", ActiveOf(Scenes.CarKeys));
		GameObject car = Find("AZLK412");
		Axles axles = car.GetComponent<Axles>();
		Assert.Equal((frontSideways, frontForward, rearSideways, rearForward),
			(axles.frontAxle.sidewaysGripFactor, axles.frontAxle.forwardGripFactor, axles.rearAxle.sidewaysGripFactor, axles.rearAxle.forwardGripFactor));
		// The spawned car must hold the very scene objects, not copies: skidmarks, cubemap, and
		// touch and tilt textures. Its AI controller stays off.
		Assert.Same(Get<Skidmarks>(), car.GetComponent<CarDynamics>().skidmarks);
		Assert.Same(Get<CarSpawner>().cubemap, car.GetComponent<CarTuningLoad>().materials[0].GetTexture("_Cube"));
		Assert.Same(Find("TouchLeft").GetComponent<GUITexture>(), car.GetComponent<MobileArrowCarController>().steerLeftButton.texture);
		Assert.Same(Find("TiltBrake").GetComponent<GUITexture>(), car.GetComponent<MobileCarController>().brakeButton.texture);
		Assert.False(car.GetComponent<AICarController>().enabled);
	}

	[Fact]
	public void InBotsModeRivalsStartAtTheStartPointsAndDriveThemselves()
	{
		Track("botsTime");
		Frame();
		CarSpawner spawner = Get<CarSpawner>();
		// Three different bot indices, none of them 0, each placed at its own AI start point and
		// driven as a bot.
		Assert.Equal(3, spawner.botsCars.Distinct().Count());
		for (int i = 0; i < 3; i++)
		{
			GameObject bot = spawner.cars[spawner.botsCars[i]];
			Assert.NotEqual(0, spawner.botsCars[i]);
			Assert.Equal(spawner.AIStartPoints[i].position, bot.transform.position);
			Assert.True(bot.activeSelf && bot.GetComponent<CarDynamics>().isBot);
			Assert.Equal(0.93f, bot.GetComponent<AICarController>().throttleInput, 3);
		}
		// After one frame each bot's throttle is 0.93, while the player car's AI throttle stays 0.
		Assert.Equal(0, Find("ZAZ965").GetComponent<AICarController>().throttleInput);
	}

	[Theory]
	[InlineData(2, "7 km/h", 6.19f)]
	[InlineData(10, "36 km/h", 6.2143f)]
	[InlineData(60, "216 km/h", 9f)]
	public void TheSpeedLabelAndTheCameraFollowTheSpeed(float speed, string label, float distance)
	{
		// The label is km/h: 2 m/s × 3.6 = 7.2, shown as 7. The camera distance grows from 6.19 at
		// 2 m/s to 9 at 60 m/s.
		Track("svobod");
		Find("ZAZ965").GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
		Frame();
		Assert.Equal(label, Text("Speed"));
		Assert.Equal(distance, Get<CarCameras>().distance, 4);
	}

	[Fact]
	public void ACarOnItsRoofOrFallingComesBackWhereItLastStoodAndBlinks()
	{
		Track("svobod");
		GameObject car = Find("ZAZ965");
		// The Car layer's bit, used to test whether the main camera renders cars.
		int layer = 1 << LayerMask.NameToLayer("Car");
		car.transform.position = new Vector3(5, 0, 5);
		// One upright frame at (5,0,5) records the spot the car returns to.
		Frame();
		car.transform.position = new Vector3(9, 1, 9);
		car.transform.rotation = Quaternion.Euler(0, 0, 180);
		car.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
		// Upside down, the car is left alone through 3.9 s. By 4.1 s it is back at (5,0,5),
		// upright and still, with cars hidden from the camera, and they show again 0.4 s later.
		Wait(3.9f);
		Assert.Equal(new Vector3(9, 1, 9), car.transform.position);
		Wait(0.2f);
		Assert.Equal((new Vector3(5, 0, 5), Quaternion.identity, 0f), (car.transform.position, car.transform.rotation, car.GetComponent<Rigidbody>().velocity.magnitude));
		Assert.Equal(0, Camera.main.cullingMask & layer);
		Wait(0.4f);
		Assert.Equal(layer, Camera.main.cullingMask & layer);

		// Below the track at y -30, the car is returned on the very next frame, and the blink has
		// ended 3 s later.
		car.transform.position = new Vector3(0, -30, 0);
		car.transform.rotation = Quaternion.Euler(30, 0, 0);
		Frame();
		Assert.Equal(new Vector3(5, 0, 5), car.transform.position);
		Wait(3);
		Assert.Equal(layer, Camera.main.cullingMask & layer);
	}

	[Theory]
	[InlineData(0, 0, "1", 3500)]
	[InlineData(0, 2, "3", 1500)]
	[InlineData(1, 0, "1", 5000)]
	[InlineData(1, 3, "4", 1000)]
	public void TheBotsRacePaysByPlaceAndDifficulty(int difficulty, int botsDone, string place, int prize)
	{
		ObscuredPrefs.SetInt("difficulty", difficulty);
		Track("botsTime");
		CarSpawner spawner = Get<CarSpawner>();
		// Bots given lap 2 have already finished, so the player's place is bots done + 1.
		for (int i = 0; i < botsDone; i++) spawner.cars[spawner.botsCars[i]].GetComponent<AICarController>().lap = 2;
		Do("enter Checkpoint ZAZ965", "enter Checkpoint ZAZ965");
		Assert.Equal("2 / 8", Text("Points"));
		Assert.False(Active("FinishMenu"));

		Finish();

		// The prize follows place and difficulty: first pays 3500 on difficulty 0 and 5000 on 1,
		// third 1500, fourth 1000.
		Assert.Equal((place, prize.ToString(), prize), (spawner.myPlace.text, spawner.myMoney.text, Money));
		Assert.Equal("FinishMenu", ActiveOf("FinishMenu", "WaypointArrow", "Controls"));
		bool[] ach = GameServer.LoadAchievements();
		// Achievement 10 needs first place on difficulty 0, and 11 first place on difficulty 1.
		Assert.Equal((place == "1" && difficulty == 0, place == "1" && difficulty == 1), (ach[10], ach[11]));
	}

	[Fact]
	public void TheHelpShowsUntilClosedAndAVideoDoublesThePrize()
	{
		Track("botsTime");
		Finish();
		Assert.Equal("VideoHelp", ActiveOf("VideoHelp", "Results"));
		// AddX2 without a loaded video leaves the 3500 prize. With one, money doubles to 7000 and
		// the X2 button hides.
		Do("CarSpawner.CloseHelp", "CarSpawner.AddX2");
		Assert.Equal(("Results", 3500), (ActiveOf("VideoHelp", "Results"), Money));

		Appodeal.LoadRewardedVideo(1, "x2");
		Do("CarSpawner.AddX2");
		Assert.Equal((7000, "7000"), (Money, Text("Prize")));
		Assert.False(Active("X2Button"));

		// A second race skips the help and goes straight to the results.
		Track("botsTime");
		Finish();
		Assert.Equal("Results", ActiveOf("VideoHelp", "Results"));
	}
}
