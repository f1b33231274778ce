/*
 * Checks the arcade game manager across the track modes. It covers which HUD objects each mode
 * shows, and how checkpoints raise points, money, time and stars. It also follows a timeout
 * through the bonus menu to the results, and checks how coins appear and pay. Each test loads a
 * mode through Track, feeds trigger and button commands through Do, and advances time with Wait or
 * Frame. It then reads labels, prefs and the manager's fields. Checkpoints repeats the player's
 * car entering the checkpoint trigger, and FirstCoin drives timed checkpoints until the first coin
 * marker shows.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class CheckpointTests : Play
{
	/// <summary>
	/// ActiveOf returns the active names in this order, so each expected string in the theory below
	/// follows it.
	/// </summary>
	static readonly string[] Hud = { "PointsHUD", "TimerHUD", "DriftHUD", "StarsHUD", "FinishButton", "PauseButton", "SpeedHUD", "WaypointArrow", "Coin" };

	static Vector3 At(string name) { return Find(name).transform.position; }

	static void Checkpoints(int count)
	{
		for (int i = 0; i < count; i++) Do("enter Checkpoint ZAZ965");
	}

	[Theory]
	[InlineData("ezdPT", "PointsHUD,TimerHUD,StarsHUD,PauseButton,SpeedHUD,WaypointArrow,Coin", "Spawn1", "0")]
	[InlineData("beskonPT", "PointsHUD,FinishButton,PauseButton,SpeedHUD,WaypointArrow", "Spawn1", "0")]
	[InlineData("svobod", "FinishButton,PauseButton,SpeedHUD", null, "0")]
	[InlineData("driftPT", "TimerHUD,DriftHUD,StarsHUD,PauseButton,SpeedHUD,WaypointArrow,Coin", "Spawn1", "0")]
	[InlineData("svobodDrift", "DriftHUD,FinishButton,PauseButton,SpeedHUD", null, "0")]
	[InlineData("botsTime", "PointsHUD,StarsHUD,PauseButton,SpeedHUD,WaypointArrow", "Spawn1", "0 / 8")]
	public void EachModeStartsWithItsOwnScreen(string mode, string shown, string checkpoint, string points)
	{
		Track(mode);
		Assert.Equal(shown, ActiveOf(Hud));
		// Free-ride modes expect the checkpoint at the origin; the other modes expect it at
		// Spawn1.
		Assert.Equal(checkpoint == null ? new Vector3(0, 0, 0) : At(checkpoint), At("Checkpoint"));
		Assert.Equal(points, Get<GameArcadeManager>().points.text);
		// Drift is expected on only for names containing "rift", which among these cases are
		// driftPT and svobodDrift.
		Assert.Equal(mode.Contains("rift"), Get<Skidmarks>().canDrift);
	}

	[Fact]
	public void CheckpointsOnTimeCountPayAddTimeAndEarnStars()
	{
		Track("ezdPT");
		GameArcadeManager game = Get<GameArcadeManager>();
		Checkpoints(1);
		// One checkpoint gives 1 point, a timer of 0:29, money 50 and a coefficient of 51, and it
		// moves the checkpoint to Spawn2.
		Assert.Equal(("1", "0:29"), (Text("Points"), Text("Timer")));
		Assert.Equal(At("Spawn2"), At("Checkpoint"));
		Assert.Equal((50, 51), ((int)game.earnMoney, (int)game.mcoef));

		GameObject bot = Get<CarSpawner>().cars[1];
		// A car flagged as a bot entering the checkpoint scores nothing: points stay at 1.
		bot.GetComponent<CarDynamics>().isBot = true;
		bot.SetActive(true);
		Do("enter Checkpoint ZAZ968");
		Assert.Equal("1", Text("Points"));

		// After nine player checkpoints in all, money is 535, the coefficient 73 and pointTime 9.
		// One star is lit and stored in mystars, and five more checkpoints store a second.
		Checkpoints(8);
		Assert.Equal((535, 73, 9f), ((int)game.earnMoney, (int)game.mcoef, (float)game.pointTime));
		Assert.Equal(("Star1", 1), (ActiveOf("Star1", "Star2"), ObscuredPrefs.GetInt("mystars")));
		Checkpoints(5);
		Assert.Equal(("Star1,Star2", 2), (ActiveOf("Star1", "Star2", "Star3"), ObscuredPrefs.GetInt("mystars")));
	}

	[Fact]
	public void RandomCheckpointsNeverComeTwiceInARow()
	{
		Track("beskonPT");
		// With inOrder off, the next checkpoint is drawn at random; twenty draws check that none
		// lands where the previous one stood.
		Get<GameArcadeManager>().inOrder = false;
		Vector3 last = At("Checkpoint");
		for (int i = 0; i < 20; i++)
		{
			Checkpoints(1);
			Assert.NotEqual(last, At("Checkpoint"));
			last = At("Checkpoint");
		}
	}

	[Fact]
	public void TimeOutPausesForTheBonusVideoAndCancelShowsTheResult()
	{
		// Seeded so the run can be measured against them: money 1000, best score 1, total 10.
		ObscuredPrefs.SetInt("rcount", 1000);
		ObscuredPrefs.SetInt("bestscore", 1);
		ObscuredPrefs.SetInt("totalscore", 10);
		Track("ezdPT");
		Checkpoints(2);
		Wait(40);
		// By 40 s the timer has run out: time scale is 0 and only the bonus menu shows.
		Assert.Equal((0f, "BonusMenu"), (Time.timeScale, ActiveOf("BonusMenu", "ResultMenu")));

		Do("GameArcadeManager.CancelTime");

		// Cancel resumes time and shows the result with the new-best mark, since 2 points beat the
		// stored best of 1. Money rises by 101 to 1101, and the total becomes 10 + 2 = 12.
		Assert.Equal((1f, "ResultMenu,NewBest"), (Time.timeScale, ActiveOf("BonusMenu", "ResultMenu", "NewBest")));
		Assert.Equal(("2", "101", "2"), (Text("ResultPoints"), Text("ResultMoney"), Text("BestScore")));
		Assert.Equal((1101, 2, 12), (Money, ObscuredPrefs.GetInt("bestscore"), ObscuredPrefs.GetInt("totalscore")));
		// Exactly one result row is sent, {1, 2, 101}, ending with the points and the money
		// earned.
		Assert.Equal(new[] { 1, 2, 101 }, GameServer.Results.Single());
		Assert.Equal(("", "WorldScene"), (ActiveOf("WaypointArrow", "Controls"), Application.loadedLevelName));
	}

	[Theory]
	[InlineData("addTime", 20, 20)]
	[InlineData("coins", 20, 16)]
	public void ABonusVideoAddsTimeOnceAndWithoutOneTheBonusStaysOffered(string reward, int amount, float seconds)
	{
		Track("ezdPT");
		GameArcadeManager game = Get<GameArcadeManager>();
		Wait(20);
		Do("GameArcadeManager.AddTime");
		// Pressing AddTime with no rewarded video loaded leaves time paused and the bonus menu
		// open.
		Assert.Equal((0f, "BonusMenu"), (Time.timeScale, ActiveOf("BonusMenu", "ResultMenu")));

		// Once a video is loaded the reward is applied: 20 s for addTime or 16 s for coins. Time
		// resumes, and the next timeout goes straight to the result menu.
		Appodeal.LoadRewardedVideo(amount, reward);
		Do("GameArcadeManager.AddTime");
		Assert.Equal((1f, ""), (Time.timeScale, ActiveOf("BonusMenu", "ResultMenu")));
		Assert.Equal(seconds, game.myTimer, 0);
		Wait(seconds + 0.1f);
		Assert.Equal("ResultMenu", ActiveOf("BonusMenu", "ResultMenu"));
	}

	[Theory]
	[InlineData(50, 200)]
	[InlineData(1500, 1450)]
	[InlineData(25000, 10700)]
	public void TheDriftRunPaysForItsCheckpointsAndEachTierOfItsScore(int drift, int money)
	{
		Track("driftPT");
		Checkpoints(2);
		// The drift score is set after two checkpoints. Money ends at 200 for 50, 1450 for 1500
		// and 10700 for 25000, and the score is stored as the best drift score and sent as the
		// points.
		Get<Skidmarks>().driftScore = drift;
		Wait(40);
		Do("GameArcadeManager.CancelTime");
		Assert.Equal((money, drift), (Money, ObscuredPrefs.GetInt("bestscoreDPT")));
		Assert.Equal(new[] { 2, drift, money }, GameServer.Results.Single());
		Assert.Equal(drift.ToString(), Text("ResultPoints"));
	}

	[Theory]
	[InlineData("beskonPT", "bestscoreBeskon", "totalscoreBeskon", 2)]
	[InlineData("svobodDrift", "bestscoreSD", "totalscoreSD", 700)]
	[InlineData("svobod", "bestscore", "totalscore", 0)]
	public void TheFinishButtonOfAnUntimedModeSavesTheScoresAndGoesToTheGarage(string mode, string best, string total, int score)
	{
		// The total starts at 5, so the saved total must be the run's score plus 5. None of these
		// modes pays money.
		ObscuredPrefs.SetInt(total, 5);
		Track(mode);
		// beskonPT scores its 2 checkpoints, svobodDrift the 700 of drift, and svobod saves 0.
		Get<Skidmarks>().driftScore = 700;
		Checkpoints(2);
		Do("GameArcadeManager.End");
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.Equal((score, score + 5, 0), (ObscuredPrefs.GetInt(best), ObscuredPrefs.GetInt(total), Money));
	}

	/// <summary>Timed checkpoints until the first coin shows, one frame later.</summary>
	static GameArcadeManager FirstCoin()
	{
		Track("ezdPT");
		// The loop stops as soon as CoinMarker1 is active, after at most ten checkpoints, and one
		// more frame runs after it.
		for (int i = 0; i < 10 && !Active("CoinMarker1"); i++) Checkpoints(1);
		Frame();
		return Get<GameArcadeManager>();
	}

	[Fact]
	public void ACoinAppearsAtItsCheckpointCountWarnsAndPaysWhenPicked()
	{
		GameArcadeManager game = FirstCoin();
		// The coin must appear with pcount between 2 and 9, at one of the three coin spawns.
		Assert.InRange((int)game.pcount, 2, 9);
		Assert.Contains(At("Coin"), new[] { At("CoinSpawn0"), At("CoinSpawn1"), At("CoinSpawn2") });
		Assert.Equal(("0:11", "CoinTimer,CoinMarker1"), (Text("CoinCountdown"), ActiveOf("CoinTimer", "CoinMarker1")));
		// Warnings step with the countdown: Hurry up! after 5 s, Faster! after 8 s, and Too late?
		// by 11.9 s in the parking test below.
		Wait(5);
		Assert.Equal("Hurry up!", Text("CoinWarning"));
		Wait(3);
		Assert.Equal("Faster!", Text("CoinWarning"));
		int money = game.earnMoney, coef = game.mcoef;

		Do("enter Coin ZAZ965");

		Assert.Equal(("+100", "100"), (Text("CoinPlus"), Text("CoinMoney")));
		// Picking the coin adds 100 money and 15 to the coefficient, then parks the coin and hides
		// its timer and marker.
		Assert.Equal((money + 100, coef + 15), ((int)game.earnMoney, (int)game.mcoef));
		Assert.Equal((At("CoinPark"), ""), (At("Coin"), ActiveOf("CoinTimer", "CoinMarker1")));
	}

	[Fact]
	public void ACoinThatComesWhileTheLastStillCountsTakesBothMarkersWhenPicked()
	{
		FirstCoin();
		// Up to thirty more checkpoints are fed until a second marker shows while the first coin
		// still counts. One pick then clears the timer and both markers.
		for (int i = 0; i < 30 && !Active("CoinMarker2"); i++) Checkpoints(1);
		Frame();
		Assert.Equal("CoinTimer,CoinMarker1,CoinMarker2", ActiveOf("CoinTimer", "CoinMarker1", "CoinMarker2"));
		Do("enter Coin ZAZ965");
		Assert.Equal("", ActiveOf("CoinTimer", "CoinMarker1", "CoinMarker2"));
	}

	[Fact]
	public void AnUnpickedCoinIsParkedAfterTwelveSeconds()
	{
		FirstCoin();
		Wait(11.9f);
		Assert.Equal("Too late?", Text("CoinWarning"));
		Wait(0.2f);
		// At 12.1 s the unpicked coin is parked, its timer and marker are hidden, and its money
		// label reads 0.
		Assert.Equal((At("CoinPark"), "", "0"), (At("Coin"), ActiveOf("CoinTimer", "CoinMarker1"), Text("CoinMoney")));
	}
}
