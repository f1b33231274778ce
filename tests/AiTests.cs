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
			wall.transform.position = new Vector3(Math.Sign(yaw) * 5, 0, -195);
			wall.AddComponent<Collider>().size = new Vector3(12, 2, 1);
		}
		Frame();
		return ai.steerInput;
	}

	[Theory]
	[InlineData(30)]
	[InlineData(52)]
	[InlineData(65)]
	public void TheLeftSensorsMirrorTheRight(float angle)
	{
		Assert.Equal(-SteerPastABox(angle, true), SteerPastABox(-angle, true), 4);
	}
}
