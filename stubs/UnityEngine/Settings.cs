// A stand-in for the Unity engine: input, screen, quality, PlayerPrefs and quitting.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		// What the host holds this frame: axes with their value, keys with any
		public static readonly Dictionary<string, float> held = new Dictionary<string, float> ();

		public static float GetAxis (string axisName) {
			return held.GetValueOrDefault (axisName);
		}

		public static bool GetKey (string name) {
			return held.ContainsKey (name);
		}
	}

	public static class Screen {
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;

		public static void SetResolution (int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class QualitySettings {
		static int level;

		public static int GetQualityLevel () {
			return level;
		}

		public static void SetQualityLevel (int index, bool applyExpensiveChanges) {
			level = index;
		}
	}

	// Kept in memory for the run
	public static class PlayerPrefs {
		static readonly Dictionary<string, float> floats = new Dictionary<string, float> ();

		public static void SetFloat (string key, float value) {
			floats[key] = value;
		}

		public static float GetFloat (string key, float defaultValue) {
			return floats.GetValueOrDefault (key, defaultValue);
		}

		public static void Save () {
		}
	}

	public static class Application {
		// The host's cue to stop
		public static event Action quitting;

		public static void Quit () {
			quitting?.Invoke ();
		}
	}
}
