using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Plays the game as the example program joins it: each test starts from empty prefs, loads the
/// scenes with the example's scene builder and runs the program's commands.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		GameServer.Results.Clear();
		Localization.language = "English";
		QualitySettings.SetQualityLevel(0);
		UnityEngine.Random.InitState(1);
		Engine.buildScene = Scenes.Build;
		Time.timeScale = 1;
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame(Program.Step);
	}

	/// <summary>Starts the game and leaves the intro for the garage.</summary>
	protected static void Garage()
	{
		Program.Start();
		Do("Intro.IntroQuit");
	}

	/// <summary>A track in the mode of the given flag, as the garage's choice leaves it.</summary>
	protected static void Track(string mode, string scene = "WorldScene")
	{
		ObscuredPrefs.SetBool(mode, true);
		Load(scene);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	protected static void Wait(float seconds) { Program.Wait(seconds); }
	protected static void Frame() { Engine.Frame(Program.Step); }

	protected static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static bool Active(string name) { return GameObject.Find(name) != null; }
	protected static string Text(string label) { return Find(label).GetComponent<UILabel>().text; }
	protected static int Money { get { return ObscuredPrefs.GetInt("rcount"); } }

	/// <summary>Those of the named objects that are active, joined with commas.</summary>
	protected static string ActiveOf(params string[] names) { return string.Join(",", names.Where(Active)); }

	/// <summary>What the action writes to the log.</summary>
	protected static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
