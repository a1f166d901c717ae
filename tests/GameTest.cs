using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a reset engine, its own save folder, the start's world.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string save = Path.Combine(Path.GetTempPath(), "taprpg-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		EngineHost.Reset();
		EngineHost.SaveFolder = save;
	}

	public void Dispose()
	{
		EngineHost.Reset();
		if (Directory.Exists(save)) Directory.Delete(save, true);
	}

	/// <summary>Runs the commands as the start does and returns what they printed.</summary>
	protected static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Game.Run));
	}

	protected static MainMgr Mgr { get { return UnityEngine.Object.FindObjectOfType<MainMgr>(); } }
	protected static Player Hero { get { return UnityEngine.Object.FindObjectOfType<Player>(); } }
	protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
	protected static string Report { get { return string.Join("\n", EngineHost.Reported); } }

	/// <summary>Writes a save value before the start, as MainMgr.LoadPlayerPrefs reads it.</summary>
	protected static void Pref(string key, object value)
	{
		PreviewLabs.PlayerPrefs.SetString(key, value is bool b ? (b ? "1" : "0") : value.ToString());
	}

	/// <summary>Quits and starts the game again on the same save folder; arrange may write the save between.</summary>
	protected string Restart(Action arrange = null)
	{
		EngineHost.Reset();
		EngineHost.SaveFolder = save;
		if (arrange != null) arrange();
		return Game.Start();
	}

	protected static bool Shown(string path) { return EngineHost.Tappable(GameObject.Find(path)); }

	/// <summary>Makes the hero strike first and hard, so each tap on an enemy is the hero's blow.</summary>
	protected static void StrongHero(long str = 1000)
	{
		Hero.speed = 1000000000000L;
		Hero.str = str;
	}

	/// <summary>Moves to a stage as a door would, and waits out the fade.</summary>
	protected static void GoTo(string code)
	{
		Mgr.StageMove(code);
		EngineHost.RunFrames(25);
	}
}
