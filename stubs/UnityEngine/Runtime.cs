// Stand-in for the Unity engine (UnityEngine): time, screen, input, scenes, log and saved preferences.
// The host (the example) sets the input and runs the frames through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		/// <summary>A fixed frame time times timeScale.</summary>
		public static float deltaTime => Engine.FrameTime * timeScale;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen
	{
		public static int width => Size(1280);
		public static int height => Size(720);

		/// <summary>As in the engine, the size can't be read while a component is constructed.</summary>
		static int Size(int pixels) => Engine.constructing
			? throw new InvalidOperationException("The screen size can't be read in a component's constructor or field initialiser; read it in Awake or Start.")
			: pixels;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches => Engine.touches.ToArray();
		public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
		public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float value) ? value : 0;
	}

	public static class Application
	{
		/// <summary>At the end of the frame the scene is replaced by the named one.</summary>
		public static void LoadLevel(string name) => Engine.levelToLoad = name;
		/// <summary>The program ends after the frame.</summary>
		public static void Quit() => Engine.quitting = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Kept in a JSON file, read when the engine starts and written by Save and at the end.</summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store = new Store();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
		}

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => store.ints.TryGetValue(key, out int value) ? value : defaultValue;
		public static string GetString(string key) => store.strings.TryGetValue(key, out string value) ? value : "";

		public static void SetInt(string key, int value)
		{
			store.strings.Remove(key);
			store.ints[key] = value;
		}

		public static void SetString(string key, string value)
		{
			store.ints.Remove(key);
			store.strings[key] = value;
		}

		public static void Save()
		{
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(store));
		}
	}
}
