// Stand-in for the Unity engine's runtime services: time, input, screen, application, saved
// settings, resources, the log and the device's vibration. The host (Host.cs) moves time and input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static float step = 0.02f;
		public static int frameCount { get; internal set; }
		public static float time { get { return (float)now; } }
		/// <summary>
		/// deltaTime is a fixed step here, unlike Unity, where it measures the last frame.
		/// </summary>
		public static float deltaTime { get { return step; } }
		public static float realtimeSinceStartup { get { return (float)now; } }
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool held, down, up;
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static Touch[] touchList = new Touch[0];
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 720 by 1280 size, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public enum RuntimePlatform { OSXEditor = 0, LinuxPlayer = 13 }
	public enum SystemLanguage { English = 10 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		// the address OpenURL was last asked to open
		public static string openedURL { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		// no scene files: the level asked for is recorded and the scripts are told of it
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Host.levelLoaded = index;
		}
		public static void OpenURL(string url) { openedURL = url; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		/// <summary>
		/// Save does nothing and values stay in memory only, unlike Unity, which writes them to
		/// disk.
		/// </summary>
		public static void Save() { }
	}

	// Text assets from every folder named Resources that the build copies beside the assemblies
	public static class Resources
	{
		public static Object Load(string path) { return Load<Object>(path); }
		public static T Load<T>(string path) where T : Object
		{
			// Only text assets load and other types give null, unlike Unity, which loads any asset
			// type.
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) return null;
			string dir = Path.GetDirectoryName(path), file = Path.GetFileName(path);
			foreach (string root in Directory.GetDirectories(AppContext.BaseDirectory, "Resources", SearchOption.AllDirectories))
			{
				string folder = Path.Combine(root, dir);
				if (!Directory.Exists(folder)) continue;
				string found = Directory.GetFiles(folder, file + ".*").FirstOrDefault();
				if (found != null) return (T)(Object)new TextAsset(File.ReadAllText(found)) { name = file };
			}
			return null;
		}
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		static bool verbose = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
		public static void Log(object message) { if (verbose) Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
	}

	public static class Handheld
	{
		public static int vibrations { get; internal set; }
		public static void Vibrate() { vibrations++; }
	}
}
