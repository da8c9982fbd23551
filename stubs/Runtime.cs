// Stand-in for Unity's engine (not Unity's code): time, input, screen, application, saved
// preferences, device information and resources, written from what the game's scripts and the
// host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	/// <summary>Game time: a fixed step each frame.</summary>
	public static class Time
	{
		public const float step = 1f / 30;
		static float levelStart;
		public static float time { get; private set; }
		public static float deltaTime { get { return step; } }
		public static float smoothDeltaTime { get { return step; } }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
		internal static void Advance() { time += step; }
		internal static void LevelLoaded() { levelStart = time; }
		internal static void Reset() { time = 0; levelStart = 0; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Return, LeftArrow, RightArrow }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Touches and keys fed by the host. A touch also drives the mouse, as on a phone.</summary>
	public static class Input
	{
		static Touch? touch;
		static Vector3 lastPosition;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
		public static Touch GetTouch(int index) { return touch.Value; }
		public static Vector3 mousePosition { get { return lastPosition; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && touch.HasValue && touch.Value.phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && touch.HasValue && touch.Value.phase >= TouchPhase.Ended; }
		public static bool GetMouseButton(int button) { return button == 0 && touch.HasValue && touch.Value.phase < TouchPhase.Ended; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

		/// <summary>Host: the finger is on the screen in this phase for the next frame.</summary>
		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			touch = new Touch { phase = phase, position = position };
			lastPosition = position;
		}
		public static void ReleaseTouch() { touch = null; }
		/// <summary>Host: holds a key, or lets it go; a new hold is "down" for one frame.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (down && held.Add(key)) pressed.Add(key);
			if (!down) held.Remove(key);
		}
		internal static void EndFrame() { pressed.Clear(); }
		internal static void Reset() { touch = null; held.Clear(); pressed.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Player.RequestLoad(name); }
		public static void OpenURL(string url) { Player.Print("open " + url); }
	}

	/// <summary>Saved keys, kept from run to run in a file; the host or a test names the file.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		public static string FilePath
		{
			get { return file; }
			set { file = value; values = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in Values) text.Append(pair.Key).Append('\t').Append(pair.Value).Append('\n');
			File.WriteAllText(file, text.ToString());
		}
	}

	public static class SystemInfo
	{
		/// <summary>Derived from this machine's name and id.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + id));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	/// <summary>Assets that stand in Resources/ beside the program: a .mat file gives a Material.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".mat");
			return File.Exists(file) ? new Material(Path.GetFileName(path)) : null;
		}
	}
}

namespace GA.API
{
	/// <summary>Stand-in for the analytics plugin: it prints each event.</summary>
	public static class Design
	{
		public static void NewEvent(string eventName) { UnityEngine.Player.Print("analytics " + eventName); }
		public static void NewEvent(string eventName, float value) { UnityEngine.Player.Print("analytics " + eventName + " " + value); }
	}
}

namespace GoogleMobileAds.Api
{
	/// <summary>Stand-in for the ads plugin's type: only its interfaces name it.</summary>
	public class AdSize { }
	/// <summary>Stand-in for the ads plugin's type: only its interfaces name it.</summary>
	public class AdRequest { }
}

namespace Billing
{
	/// <summary>
	/// Stand-in for the app store's billing service. It answers unpaid; only a test's own call to
	/// AnswerPaidForTest makes it answer paid.
	/// </summary>
	public static class BillingStore
	{
		static bool paid;
		public static bool Buy(string productId)
		{
			UnityEngine.Player.Print("billing " + productId + (paid ? " paid" : " unpaid"));
			return paid;
		}
		public static void AnswerPaidForTest(bool answerPaid) { paid = answerPaid; }
	}
}
