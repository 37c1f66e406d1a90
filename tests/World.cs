// Test helper: runs the game as the host in example/ does, on a fresh prefs file per test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World {
	public const float Frame = Program.FrameTime;

	/// <summary>A first run: no saved prefs, a fresh round, signed in.</summary>
	public static void Start(int scene) {
		EngineHost.Quit();
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		LocalSocialPlatform.SignInWorks = true;
		LocalSocialPlatform.Reset();
		DeleteStatsYOLO.WillClearStats = false;
		Restart(scene);
	}

	/// <summary>The next run: quits the running one and starts again with the saved prefs, changed by edit.</summary>
	public static void Restart(int scene, Action edit = null) {
		EngineHost.Quit();
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		if (edit != null) edit();
		Scenes.Register();
		EngineHost.Start(scene);
		Run(Frame);
	}

	public static void Run(float seconds) {
		Program.Wait(seconds);
	}

	public static void Tap(string name) {
		GameObject target = Scenes.Find(name);
		Assert.NotNull(target);
		UICamera.Tap(target);
		Run(Frame);
	}

	public static void Key(KeyCode key) {
		EngineHost.PressKey(key);
		Run(2 * Frame);
	}

	/// <summary>A guard of the level, active or not.</summary>
	public static EnemyController_Guard Guard(string name) {
		foreach (GameObject go in EngineHost.Objects)
			if (go.name == name && go.GetComponent<EnemyController_Guard>() != null) return go.GetComponent<EnemyController_Guard>();
		return null;
	}

	/// <summary>Keeps the level's guards out of play.</summary>
	public static void Quiet() {
		foreach (string name in new[] { "Guard1", "Guard2", "Guard3" }) Guard(name).CancelInvoke("SetStateToSpawn");
	}

	public static GameObject Find(string name) { return Scenes.Find(name); }

	public static T Find<T>(string name) where T : Component { return Scenes.Find<T>(name); }

	/// <summary>What the program logs while the action runs.</summary>
	public static string Log(Action action) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(console); }
		return log.ToString();
	}
}
