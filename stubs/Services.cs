// Stand-in for the Unity 4 engine's services (not the engine's code): time, input, logging, the
// screen, the device, saved preferences and the application, with the members src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode {
		None, Escape, Space, Return,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0, Mouse1
	}

	public static class Input {
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
		private static HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> up = new HashSet<KeyCode>();
		private static HashSet<KeyCode> releasing = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static float GetAxis(string axisName) {
			float value;
			// An axis name that is not in the table gives 0 here; the engine instead throws an
			// ArgumentException saying that the input axis is not set up.
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		/// <summary>A pressed key is down (and held) for one frame, then up the next.</summary>
		internal static void NextFrame() {
			up = new HashSet<KeyCode>(releasing);
			held.ExceptWith(releasing);
			releasing.Clear();
			down = new HashSet<KeyCode>(pending);
			held.UnionWith(pending);
			releasing.UnionWith(pending);
			pending.Clear();
		}

		internal static void Clear() {
			pending.Clear();
			down.Clear();
			held.Clear();
			up.Clear();
			releasing.Clear();
			axes.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Screen {
		public static int width { get; internal set; } = 800;
		public static int height { get; internal set; } = 480;
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo {
		/// <summary>
		/// This is always Desktop in this stub, where the engine reports the kind of device it runs
		/// on.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	/// <summary>Saved preferences, kept in a JSON file whose path the host sets.</summary>
	public static class PlayerPrefs {
		private class Store {
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		private static string filePath = "playerprefs.json";
		private static Store store;

		public static string FilePath {
			get { return filePath; }
			set { filePath = value; store = null; }
		}

		private static Store Data {
			get {
				if (store == null)
					store = File.Exists(filePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(filePath)) : new Store();
				return store;
			}
		}

		public static int GetInt(string key) {
			int value;
			return Data.Ints.TryGetValue(key, out value) ? value : 0;
		}
		public static void SetInt(string key, int value) {
			Data.Strings.Remove(key);
			Data.Ints[key] = value;
		}

		public static string GetString(string key) {
			string value;
			return Data.Strings.TryGetValue(key, out value) ? value : "";
		}
		public static void SetString(string key, string value) {
			Data.Ints.Remove(key);
			Data.Strings[key] = value;
		}

		public static bool HasKey(string key) { return Data.Ints.ContainsKey(key) || Data.Strings.ContainsKey(key); }

		public static void DeleteKey(string key) {
			Data.Ints.Remove(key);
			Data.Strings.Remove(key);
		}

		public static void DeleteAll() {
			Data.Ints.Clear();
			Data.Strings.Clear();
		}

		public static void Save() { File.WriteAllText(filePath, JsonSerializer.Serialize(Data)); }
	}

	public static class Application {
		public static int loadedLevel { get { return EngineHost.loadedLevel; } }

		/// <summary>
		/// This only logs the address; the engine opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Opening URL: " + url); }

		/// <summary>The level loads at the end of the frame, as in the engine.</summary>
		public static void LoadLevel(int index) {
			Debug.Log("Loading level " + index);
			EngineHost.levelToLoad = index;
		}

		public static void Quit() {
			Debug.Log("Application quit");
			EngineHost.quitRequested = true;
		}
	}
}
