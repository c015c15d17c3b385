// Stand-in for the Unity engine's services: Time, Input, PlayerPrefs, Application, Debug, WWW,
// Resources, RenderSettings and GUI. Written from the scripts' calls; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Input
	{
		internal static Vector3 pointer;
		// A phone lying flat reads (0, 0, -1).
		internal static Vector3 tilt = new Vector3 (0f, 0f, -1f);
		internal static int pressFrame = -1;

		public static Vector3 mousePosition { get { return pointer; } }
		public static Vector3 acceleration { get { return tilt; } }

		/// <summary>True in the frame of a press.</summary>
		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && pressFrame == Host.frameCount;
		}
	}

	/// <summary>
	/// Typed keys kept in a JSON file, its path from PLAYERPREFS_PATH (PlayerPrefs.json in the working
	/// folder when unset), read at first use and written by Save and at quit.
	/// </summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int> ();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float> ();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string> ();
		}

		static Store store;

		internal static string Path {
			get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_PATH") ?? "PlayerPrefs.json"; }
		}

		static Store Keys {
			get {
				if (store == null) {
					store = File.Exists (Path) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (Path)) : new Store ();
				}
				return store;
			}
		}

		internal static void Forget ()
		{
			store = null;
		}

		static void Remove (string key)
		{
			Keys.ints.Remove (key);
			Keys.floats.Remove (key);
			Keys.strings.Remove (key);
		}

		public static bool HasKey (string key)
		{
			return Keys.ints.ContainsKey (key) || Keys.floats.ContainsKey (key) || Keys.strings.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			store = new Store ();
		}

		public static void Save ()
		{
			File.WriteAllText (Path, JsonSerializer.Serialize (Keys));
		}

		public static int GetInt (string key)
		{
			return GetInt (key, 0);
		}

		public static int GetInt (string key, int defaultValue)
		{
			return Keys.ints.TryGetValue (key, out int v) ? v : defaultValue;
		}

		public static float GetFloat (string key)
		{
			return Keys.floats.TryGetValue (key, out float v) ? v : 0f;
		}

		public static string GetString (string key, string defaultValue)
		{
			return Keys.strings.TryGetValue (key, out string v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Remove (key);
			Keys.ints [key] = value;
		}

		public static void SetFloat (string key, float value)
		{
			Remove (key);
			Keys.floats [key] = value;
		}

		public static void SetString (string key, string value)
		{
			Remove (key);
			Keys.strings [key] = value;
		}
	}

	public static class Application
	{
		/// <summary>Prints the URL, as the device would open it.</summary>
		public static void OpenURL (string url)
		{
			Host.Print ("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Host.Print (message == null ? "Null" : message.ToString ());
		}

		public static void LogError (object message)
		{
			Host.Print ("Error: " + message);
		}
	}

	/// <summary>
	/// Fetches at once when made: http and https through HttpClient, file:// from disk; a relative
	/// URL names a file in the program's folder.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient ();
		readonly byte[] bytes = new byte[0];

		public string error;

		public WWW (string url)
		{
			try {
				Uri uri = new Uri (new Uri (AppContext.BaseDirectory), url);
				if (uri.IsFile) {
					bytes = File.ReadAllBytes (uri.LocalPath);
				} else {
					HttpResponseMessage response = client.GetAsync (uri).Result;
					response.EnsureSuccessStatusCode ();
					bytes = response.Content.ReadAsByteArrayAsync ().Result;
				}
			} catch (Exception e) {
				error = e.GetBaseException ().Message;
			}
		}

		public string text {
			get { return Encoding.UTF8.GetString (bytes); }
		}

		public Texture texture {
			get { return new Texture (bytes); }
		}
	}

	public static class Resources
	{
		/// <summary>Gives the prefab that the host registered under that path, or null.</summary>
		public static Object Load (string path)
		{
			return Host.resources.TryGetValue (path, out GameObject prefab) ? prefab : null;
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogStartDistance;
		public static float fogEndDistance;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		/// <summary>Keeps the text for the host to print; nothing is drawn.</summary>
		public static void Label (Rect position, string text)
		{
			Host.labels.Add (text);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Host.labels.Add (text);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class MultilineAttribute : Attribute
	{
	}
}
