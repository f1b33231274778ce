/*
 * Plays the Parking level by feeding marker triggers and waits. It checks marker positions, the
 * result panel, stars, pay and the outcome text, and it listens to the collision flag that
 * DispatcherSystem sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	static readonly string[] Stars = { "Star1", "Star2", "Star3", "Star4", "Star5" };
	static readonly string[] Panels = { "LevelHUD", "LevelResult", "PauseButton", "LevelStars" };

	[Theory]
	[InlineData(0, 5, 500, 600)]
	[InlineData(15, 4, 400, 500)]
	[InlineData(45, 1, 100, 200)]
	[InlineData(55, 0, 120, 121)]
	public void MarkersReachedInTimePayAndStarByTheTimeLeft(float delay, int stars, int least, int below)
	{
		// Money starts at 1000, so the pay is Money - 1000, expected from least to below - 1.
		ObscuredPrefs.SetInt("rcount", 1000);
		Load("Parking");
		Assert.Equal(Find("MarkerSpawn0").transform.position, Find("Marker").transform.position);
		Do("enter Marker ZAZ965");
		Assert.Equal(Find("MarkerSpawn1").transform.position, Find("Marker").transform.position);
		Assert.Equal("2/3", Text("Points"));
		// The delay before the last two markers sets the stars: 0 s gives 5, 15 s gives 4, 45 s
		// gives 1 and 55 s gives 0. Pay falls from 500–599 down to exactly 120.
		Wait(delay);

		Do("enter Marker ZAZ965", "enter Marker ZAZ965");

		Assert.Equal("LevelResult,LevelStars", ActiveOf(Panels));
		Assert.Equal(stars, Stars.Count(Active));
		Assert.InRange(Money - 1000, least, below - 1);
		Assert.Equal((stars, 1), (ObscuredPrefs.GetInt("parking1stars"), PlayerPrefs.GetInt("parking1complete")));
		Assert.Equal("уровень пройден", Text("Outcome"));

		// A marker entered after the result moves the marker on to MarkerSpawn3.
		Do("enter Marker ZAZ965");
		Assert.Equal(Find("MarkerSpawn3").transform.position, Find("Marker").transform.position);
	}

	[Fact]
	public void RunningOutOfTimeFailsTheLevelAndLateMarkersPayNothing()
	{
		Load("Parking");
		Do("enter Marker ZAZ965");
		// 60 s runs the clock out; markers entered after that pay nothing.
		Wait(60);
		Assert.Equal("LevelResult", ActiveOf(Panels));
		Assert.Equal(("ВРЕМЯ ВЫШЛО", "0"), (Text("Outcome"), Text("TimeLeft")));
		Do("enter Marker ZAZ965", "enter Marker ZAZ965");
		Assert.Equal(0, Money);
	}

	[Theory]
	[InlineData("Point.LLevel", "Parking")]
	[InlineData("Point.ToGarage", "Garage")]
	public void TheResultButtonsFadeToTheNextLevelOrTheGarage(string button, string scene)
	{
		Load("Parking");
		Do("enter Marker ZAZ965", button);
		Wait(2.1f);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void TheCollisionFlagIsDispatchedOnEnterAndExit()
	{
		Load("Parking");
		List<string> sent = new List<string>();
		Action<string, string> listen = (name, value) => sent.Add(name + "=" + value);
		// The handler is removed in finally, so later tests do not add to this list.
		DispatcherSystem.Dispatched += listen;
		try
		{
			Do("enter ZAZ965 ZAZ965", "enter ZAZ965 Wall", "exit ZAZ965 Wall");
		}
		finally
		{
			DispatcherSystem.Dispatched -= listen;
		}
		// Touching itself sends False, entering the wall True, and leaving it False.
		Assert.Equal(new[] { "dispatchName=False", "dispatchName=True", "dispatchName=False" }, sent);
	}
}
