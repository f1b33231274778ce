/*
 * Drives the AI car controller through single frames and timed waits, placing the first bot of a
 * bots race by hand and reading its throttle, brake and steering inputs. Bot stores the difficulty
 * before Track loads the race, then moves, turns and speeds up that bot. SteerPastABox builds on
 * Bot to compare steering with and without a box collider ahead. The tests check mirrored sensors,
 * waypoint steering, lap counting, brake sectors, turning away from a box and recovery when stuck.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class AiTests : Play
{
	/// <summary>A bots race with the first bot taken far from the others, moving at 10 m/s.</summary>
	static AICarController Bot(int difficulty, float x, float z, float yaw)
	{
		ObscuredPrefs.SetInt("difficulty", difficulty);
		Track("botsTime");
		CarSpawner spawner = Get<CarSpawner>();
		GameObject car = spawner.cars[spawner.botsCars[0]];
		car.transform.position = new Vector3(x, 0, z);
		car.transform.rotation = Quaternion.Euler(0, yaw, 0);
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
		return car.GetComponent<AICarController>();
	}

	/// <summary>The steering of a bot facing yaw degrees off its waypoint, with a box ahead on that side.</summary>
	static float SteerPastABox(float yaw, bool box)
	{
		AICarController ai = Bot(0, 0, -200, yaw);
		if (box)
		{
			GameObject wall = new GameObject("Box");
			// The box sits on the side the bot is turned toward, found by Math.Sign(yaw), and 5
			// units ahead of it. For yaw 52 it is centred at x 5, and its 12-unit width spans x -1
			// to 11.
			wall.transform.position = new Vector3(Math.Sign(yaw) * 5, 0, -195);
			wall.AddComponent<Collider>().size = new Vector3(12, 2, 1);
		}
		// One frame is all the controller gets to read its sensors before steerInput is returned.
		Frame();
		return ai.steerInput;
	}

	[Theory]
	[InlineData(30)]
	[InlineData(52)]
	[InlineData(65)]
	public void TheLeftSensorsMirrorTheRight(float angle)
	{
		// The bot turned +angle and -angle, each with a box on its turned side, must steer by
		// equal amounts in opposite directions, to four decimal places.
		Assert.Equal(-SteerPastABox(angle, true), SteerPastABox(-angle, true), 4);
	}

	[Theory]
	[InlineData(0, 0.93f, 1.0f)]
	[InlineData(1, 1.0f, 1.1f)]
	public void SteersToItsWaypointWithTheDifficultysThrottle(int difficulty, float throttle, float steering)
	{
		AICarController ai = Bot(difficulty, 0, -200, 0);
		ai.currentPathObj = 1;
		Frame();
		Assert.Equal((throttle, 0f), (ai.throttleInput, ai.brakeInput));
		// The expected value is 60 / sqrt(60² + 320²) ≈ 0.1843, the sine of the angle to a point
		// 60 to the side and 320 ahead, times the difficulty's factor. That gives 0.1843 at
		// difficulty 0 and about 0.2027 at difficulty 1.
		Assert.Equal(60 / Math.Sqrt(60 * 60 + 320 * 320) * steering, ai.steerInput, 4);
		Assert.Equal(1, ai.currentPathObj);
	}

	[Fact]
	public void ALapIsCountedWhenTheLastWaypointIsReached()
	{
		AICarController ai = Bot(0, 60, -40, 0);
		ai.currentPathObj = 3;
		Frame();
		// At z -40 the last waypoint is not yet reached, so the index and lap stay. At z -10 the
		// index wraps to 0 and lap 1 is counted.
		Assert.Equal((3, 0), (ai.currentPathObj, ai.lap));
		ai.transform.position = new Vector3(60, 0, -10);
		Frame();
		Assert.Equal((0, 1), (ai.currentPathObj, ai.lap));
	}

	[Fact]
	public void ItBrakesInASectorOnlyOverTheSectorsLimit()
	{
		AICarController ai = Bot(0, 0, -200, 0);
		string bot = ai.gameObject.name;
		ai.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		Do("stay BrakeSector " + bot);
		// At 20 m/s a stay in the sector sets inSector with full brake and no throttle. At 10 m/s
		// it clears inSector, and an exit clears it even after a fast stay.
		Assert.True(ai.inSector);
		Assert.Equal((0f, 1f), (ai.throttleInput, ai.brakeInput));

		ai.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
		Do("stay BrakeSector " + bot);
		Assert.False(ai.inSector);
		ai.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		Do("stay BrakeSector " + bot, "exit BrakeSector " + bot);
		Assert.False(ai.inSector);
	}

	[Fact]
	public void ABoxAheadTurnsItAway()
	{
		Assert.True(SteerPastABox(52, true) > SteerPastABox(52, false));
		Assert.True(SteerPastABox(-52, true) < SteerPastABox(-52, false));
	}

	[Fact]
	public void StuckForTwoSecondsItReversesForOneAndAHalf()
	{
		AICarController ai = Bot(0, 0, -200, 0);
		ai.currentPathObj = 1;
		ai.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
		// With speed held at 1 m/s the bot still drives forward at 1.9 s. By 2.1 s it has throttle
		// 0, full brake and negative steering, and 1.5 s later it drives again, steering the other
		// way.
		Wait(1.9f);
		Assert.Equal(0.93f, ai.throttleInput, 4);
		Wait(0.2f);
		Assert.Equal((0f, 1f), (ai.throttleInput, ai.brakeInput));
		Assert.True(ai.steerInput < 0);
		Wait(1.5f);
		Assert.Equal(0.93f, ai.throttleInput, 4);
		Assert.True(ai.steerInput > 0);
	}
}
