// Part of the stand-in engine (Unity can't be had here): what the host program (examples/Player, the tests) calls to
// run frames, set the input and the screen, start afresh and read what the game logged.
using System.Collections.Generic;
using UnityEngine;

namespace StandIn
{
	public static partial class Host
	{
		public const float FrameTime = 1f / 60f;

		public static IList<string> Log
		{
			get { return Debug.s_lines; }
		}

		public static bool EchoLog
		{
			get { return Debug.s_echo; }
			set { Debug.s_echo = value; }
		}

		public static bool QuitRequested
		{
			get { return Application.s_quitRequested; }
		}

		public static void Frame()
		{
			World.Frame();
		}

		public static void Wait(float seconds)
		{
			double end = World.s_time + seconds - 1e-6;
			while (World.s_time < end)
			{
				World.Frame();
			}
		}

		public static void SetKey(KeyCode key, bool down)
		{
			Input.SetKey(key, down);
		}

		// down for one frame
		public static void PressKey(KeyCode key)
		{
			Input.SetKey(key, true);
			World.Frame();
			Input.SetKey(key, false);
		}

		public static void Click()
		{
			Input.SetMouseButton(0, true);
			World.Frame();
			Input.SetMouseButton(0, false);
		}

		public static void SetMousePosition(Vector3 position)
		{
			Input.mousePosition = position;
		}

		public static void SetAxis(string axisName, float value)
		{
			Input.SetAxis(axisName, value);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// a fresh start of the program: the world, time, input, the screen's size, loaded assets and scenes are dropped,
		// PlayerPrefs read again
		public static void Reset()
		{
			World.Clear();
			Time.s_frameCount = 0;
			Input.Clear();
			SetScreen(Screen.DefaultWidth, Screen.DefaultHeight);
			PlayerPrefs.Reload();
			Resources.Clear();
			UnityEngine.SceneManagement.SceneManager.Clear();
			Application.s_quitRequested = false;
			Debug.s_lines.Clear();
		}
	}
}
