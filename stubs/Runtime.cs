// Stand-in for the Unity engine's runtime services: Time, Input (set by the host), Random (seedable),
// Debug, PlayerPrefs (kept for the whole process) and Application (scene loads, quit, URLs).
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime => 1f / 60f;
	}

	public enum KeyCode { S, LeftArrow, RightArrow, Escape }

	/// <summary>The player's input as the host sets it: keys held, touches and the accelerometer.</summary>
	public static class Input {

		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> previous = new HashSet<KeyCode>();
		public static int touchCount;
		public static Vector3 acceleration;

		public static bool GetKey(KeyCode key) => held.Contains(key);

		/// <summary>True only in the first frame of a press.</summary>
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
	}

	public static class Random {

		static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);

		/// <summary>0 to 1, both in.</summary>
		public static float value => random.Next(0x1000001) / (float)0x1000000;

		/// <summary>min to max, max left out.</summary>
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

		/// <summary>min to max, both in.</summary>
		public static float Range(float min, float max) => min + (max - min) * value;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs {

		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Application {

		/// <summary>At the frame's end the scene's objects go and the host builds the scene of that name.</summary>
		public static void LoadLevel(string name) => Engine.pendingLoad = name;

		public static void Quit() => Engine.quitting = true;

		/// <summary>There is no browser here: the URL is printed.</summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}
}
