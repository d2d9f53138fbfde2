// Stand-in for the Unity engine (UnityEngine): time, preferences kept in a file, log, application,
// screen and input, fed by the host through Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Time is derived from a frame count that Engine advances. PlayerPrefs rewrites its whole
	/// tab-separated file, when one is open, on each change. Application, Screen and Input read
	/// flags and key or touch lists that the host sets in Engine.
	/// </summary>
	public static class Time
	{
		internal static bool inFixedStep;

		// Counted in frames, each scaled by timeScale, so that no float sum drifts.
		internal static double frames;

		public static float time => (float)(frames * Engine.FrameTime);
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime => Engine.FrameTime;
		public static float unscaledDeltaTime => Engine.FrameTime;
		public static float deltaTime => inFixedStep ? fixedDeltaTime : Engine.FrameTime * timeScale;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		// Reads the preferences that an earlier run kept in this file, and keeps them there.
		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string[] parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
					: parts[0] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
		}

		static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(v => (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Key + "\t"
				+ Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static bool HasKey(string key) => values.ContainsKey(key);

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Application
	{
		public static SystemLanguage systemLanguage
		{
			get
			{
				// Only these six languages are recognised; English and every other language give
				// Unknown, unlike Unity.
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "ca": return SystemLanguage.Catalan;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "pt": return SystemLanguage.Portuguese;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		public static NetworkReachability internetReachability =>
			Engine.online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

		public static void Quit() => Engine.quit = true;
	}

	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
	}

	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}
}
