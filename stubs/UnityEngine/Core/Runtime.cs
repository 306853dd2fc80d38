// Stand-in for UnityEngine's runtime services (Unity can't be had here): Time, Input, KeyCode, Screen, Application,
// PlayerPrefs (a file under persistentDataPath) and Debug (one line each on standard output). The host sets input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
	public static class Time
	{
		internal static int s_frameCount;
		internal static float s_deltaTime;
		static readonly System.Diagnostics.Stopwatch s_clock = System.Diagnostics.Stopwatch.StartNew();

		public static float time
		{
			get { return (float)World.s_time; }
		}

		public static float deltaTime
		{
			get { return s_deltaTime; }
		}

		public static float fixedDeltaTime { get; set; } = Host.FrameTime;

		public static float timeScale { get; set; } = 1f;

		public static int frameCount
		{
			get { return s_frameCount; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_clock.Elapsed.TotalSeconds; }
		}
	}

	/// <summary>
	/// Only these keys exist here, numbered in declaration order from 0, while Unity's KeyCode has
	/// many more keys with other numeric values, so a key cast from a number means something else
	/// here.
	/// </summary>
	public enum KeyCode
	{
		None,
		A,
		F,
		L,
		O,
		Space,
		Return,
		Escape,
		KeypadEnter,
		Alpha1,
		Alpha2,
		Alpha3,
		Alpha4,
		Alpha5,
		Alpha6
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<KeyCode, bool>> s_pendingKeys = new List<KeyValuePair<KeyCode, bool>>();
		static readonly bool[] s_mouseHeld = new bool[3];
		static readonly bool[] s_mouseDown = new bool[3];
		static readonly bool?[] s_pendingMouse = new bool?[3];
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key)
		{
			return s_held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_down.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return s_mouseDown[button];
		}

		/// <summary>
		/// An axis the host never set reads 0 here, and a set value is returned as it is, with no
		/// smoothing; Unity throws for an axis name its Input Manager lacks.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return s_axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		// the host's side: a change shows from the next frame on
		internal static void SetKey(KeyCode key, bool down)
		{
			s_pendingKeys.Add(new KeyValuePair<KeyCode, bool>(key, down));
		}

		internal static void SetMouseButton(int button, bool down)
		{
			s_pendingMouse[button] = down;
		}

		internal static void SetAxis(string axisName, float value)
		{
			s_axes[axisName] = value;
		}

		internal static void BeginFrame()
		{
			foreach (var pending in s_pendingKeys)
			{
				if (pending.Value && s_held.Add(pending.Key))
				{
					s_down.Add(pending.Key);
				}
				else if (!pending.Value)
				{
					s_held.Remove(pending.Key);
				}
			}
			s_pendingKeys.Clear();
			for (int i = 0; i < 3; i++)
			{
				if (s_pendingMouse[i].HasValue)
				{
					s_mouseDown[i] = s_pendingMouse[i].Value && !s_mouseHeld[i];
					s_mouseHeld[i] = s_pendingMouse[i].Value;
					s_pendingMouse[i] = null;
				}
			}
		}

		internal static void EndFrame()
		{
			s_down.Clear();
			Array.Clear(s_mouseDown, 0, 3);
		}

		internal static void Clear()
		{
			s_held.Clear();
			s_pendingKeys.Clear();
			s_axes.Clear();
			Array.Clear(s_mouseHeld, 0, 3);
			Array.Clear(s_pendingMouse, 0, 3);
			EndFrame();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = DefaultWidth;

		public static int height { get; internal set; } = DefaultHeight;

		internal const int DefaultWidth = 1280;
		internal const int DefaultHeight = 720;
	}

	public static class Application
	{
		internal static bool s_quitRequested;

		public static bool isPlaying
		{
			get { return true; }
		}

		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
		}

		// ASTRALSTUNT_DATA points it elsewhere (the tests use a temporary folder)
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("ASTRALSTUNT_DATA");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AstralStunt") : path;
			}
		}

		// nothing is rendered, so the shot is an empty placeholder file
		public static void CaptureScreenshot(string filename, int superSize)
		{
			File.WriteAllBytes(filename, new byte[0]);
		}

		public static void Quit()
		{
			if (!s_quitRequested)
			{
				s_quitRequested = true;
				World.SendToAll("OnApplicationQuit");
			}
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
				{
					s_values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
						: new Dictionary<string, string>();
				}
				return s_values;
			}
		}

		/// <summary>
		/// Each call rewrites the whole file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		// read again from the file, as a new start of the program does
		internal static void Reload()
		{
			s_values = null;
		}
	}

	public static class Debug
	{
		internal static readonly List<string> s_lines = new List<string>();
		internal static bool s_echo = true;

		static void Write(string prefix, object message)
		{
			// Line breaks become a literal \n so that each message takes one output line; Unity
			// keeps them.
			string line = prefix + (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace("\n", "\\n");
			s_lines.Add(line);
			if (s_echo)
			{
				System.Console.WriteLine(line);
			}
		}

		public static void Log(object message)
		{
			Write("", message);
		}

		public static void Log(object message, Object context)
		{
			Write("", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning: ", message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write("Warning: ", message);
		}

		public static void LogError(object message)
		{
			Write("Error: ", message);
		}

		public static void LogError(object message, Object context)
		{
			Write("Error: ", message);
		}

		public static void LogException(Exception exception)
		{
			// Only the type name and message are logged, plus the stack trace when
			// ASTRALSTUNT_TRACE is set; Unity always logs the stack trace.
			Write("Exception: ", exception.GetType().Name + ": " + exception.Message
				+ (Environment.GetEnvironmentVariable("ASTRALSTUNT_TRACE") == null ? "" : "\n" + exception.StackTrace));
		}

		public static void LogException(Exception exception, Object context)
		{
			LogException(exception);
		}

		// nothing is drawn; the last line is kept
		internal static Vector3 s_lineStart;
		internal static Vector3 s_lineEnd;

		public static void DrawLine(Vector3 start, Vector3 end)
		{
			s_lineStart = start;
			s_lineEnd = end;
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			DrawLine(start, end);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
			DrawLine(start, end);
		}
	}
}
