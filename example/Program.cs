// The start: a console host that does the engine's part for the built game. It loads the menu
// (and the level after it when asked), runs frames of 1/30 s and turns typed commands into taps,
// keys and axes; `show` prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Wait turns seconds into a whole count of these steps, so one second of game time is 30
	/// frames.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	public static int Main(string[] args) {
		// With en-US as the culture, the "0.00" formats and the float and position text that Show
		// prints always use a period as the decimal separator, whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
		// Scene 1 is chosen only when the first argument is exactly "level"; any other argument,
		// or none, loads scene 0.
		int scene = args.Length > 0 && args[0] == "level" ? 1 : 0;
		Scenes.Register();
		// Register fills EngineHost.Scenes before Start is handed a scene index.
		EngineHost.Start(scene);
		// One frame runs before the first command is read, so the loaded scene has been updated
		// once by then.
		EngineHost.Frame(FrameTime);
		string line;
		while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null) Run(line);
		// Reached both after a quit and when input runs out, so the host is told to quit in either
		// case.
		EngineHost.Quit();
		return 0;
	}

	public static void Run(string line) {
		// RemoveEmptyEntries drops the empty words that repeated spaces would give, so "tap
		// PlayButton" still has PlayButton as its argument.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// A missing argument becomes an empty string: a bare "tap" looks for an object named ""
		// and a bare "wait" fails to parse.
		string argument = words.Length > 1 ? words[1] : "";
		float number;
		switch (words[0]) {
			case "tap":
				// Find returns only active objects, so an object that is hidden or under a hidden
				// parent cannot be tapped.
				GameObject target = Scenes.Find(argument);
				if (target == null) {
					Console.WriteLine("no active object named '" + argument + "'");
					return;
				}
				UICamera.Tap(target);
				Wait(FrameTime);
				break;
			case "key":
				KeyCode key;
				// The key name is matched ignoring case, so "key escape" gives KeyCode.Escape.
				if (!Enum.TryParse(argument, true, out key)) {
					Console.WriteLine("unknown key '" + argument + "'");
					return;
				}
				EngineHost.PressKey(key);
				Wait(2 * FrameTime);
				break;
			case "axis":
				// The last word is the value and the words between the command and the value form
				// the name, so "axis Mouse X 0.5" sets "Mouse X" to 0.5; at least three words are
				// needed.
				if (words.Length < 3 || !float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
					Console.WriteLine("usage: axis NAME VALUE");
					return;
				}
				// No frame is run here; the new axis value is only seen when a later command
				// advances frames.
				EngineHost.SetAxis(string.Join(" ", words, 1, words.Length - 2), number);
				break;
			case "wait":
				if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
					Console.WriteLine("usage: wait SECONDS");
					return;
				}
				Wait(number);
				break;
			case "show":
				Show();
				break;
			case "quit":
				EngineHost.Quit();
				break;
			default:
				Console.WriteLine("commands: tap NAME, key KEY, axis NAME VALUE, wait SECONDS, show, quit");
				break;
		}
	}

	public static void Wait(float seconds) {
		// The count is rounded to the nearest whole frame and re-checked on each pass: 0.1 s gives
		// 3 frames, 0.01 s gives 0 frames, and a negative time runs none. The loop also stops as
		// soon as the game quits.
		for (int i = 0; i < Math.Round(seconds / FrameTime) && !EngineHost.HasQuit; i++) EngineHost.Frame(FrameTime);
	}

	/// <summary>Each active object with what can be seen or heard of it.</summary>
	private static void Show() {
		// The header line shows the loaded scene index and the engine time to two decimals.
		Console.WriteLine("-- scene " + Application.loadedLevel + ", " + Time.time.ToString("0.00") + " s");
		foreach (GameObject go in EngineHost.Objects) {
			// Objects that are inactive in the hierarchy, including the children of an inactive
			// parent, are left out entirely.
			if (!go.activeInHierarchy) continue;
			List<string> parts = new List<string>();
			foreach (UILabel label in go.GetComponents<UILabel>()) if (label.enabled) parts.Add("label \"" + label.text + "\"");
			foreach (GUIText text in go.GetComponents<GUIText>()) if (text.enabled) parts.Add("text \"" + text.text + "\"");
			// Simple sprites print as "sprite"; any other sprite type prints its lower-cased type
			// name first, such as "tiled sprite".
			foreach (UISprite sprite in go.GetComponents<UISprite>()) if (sprite.enabled) parts.Add(sprite.type == UISprite.Type.Simple ? "sprite" : sprite.type.ToString().ToLower() + " sprite");
			foreach (GUITexture texture in go.GetComponents<GUITexture>()) if (texture.enabled) parts.Add("texture " + (texture.texture ? texture.texture.name : "none"));
			foreach (Camera camera in go.GetComponents<Camera>()) if (camera.enabled) parts.Add("camera fov " + camera.fieldOfView.ToString("0"));
			// Sliders and checkboxes are printed whether or not they are enabled, while buttons
			// appear only when disabled.
			foreach (UISlider slider in go.GetComponents<UISlider>()) parts.Add("slider " + slider.sliderValue.ToString("0.00"));
			foreach (UICheckbox box in go.GetComponents<UICheckbox>()) parts.Add(box.isChecked ? "checked" : "unchecked");
			foreach (UIButton button in go.GetComponents<UIButton>()) if (!button.isEnabled) parts.Add("disabled");
			// A sound source appears only while it is playing.
			foreach (AudioSource audio in go.GetComponents<AudioSource>()) if (audio.isPlaying) parts.Add("playing " + audio.clip.name + (audio.mute ? " (muted)" : ""));
			foreach (Animation animation in go.GetComponents<Animation>())
				foreach (AnimationState state in animation) if (state.enabled) parts.Add("animation " + state.name + " (layer " + state.layer + ", speed " + state.speed + ")");
			foreach (EnemyController enemy in go.GetComponents<EnemyController>()) parts.Add("guard " + enemy.State + ", health " + enemy.HealthScript.CurHealth + ", at " + go.transform.position);
			foreach (TargetObjectiveHealth objective in go.GetComponents<TargetObjectiveHealth>()) parts.Add("objective health " + objective.CurHealth);
			// Only objects with a CharacterController get a bare position line; in these scenes
			// that is the level's player.
			if (go.GetComponent<CharacterController>() != null) parts.Add("at " + go.transform.position);
			// Objects with nothing to report print no line.
			if (parts.Count > 0) Console.WriteLine(go.name + ": " + string.Join(", ", parts));
		}
	}
}
