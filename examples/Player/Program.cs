// The start of AstralStunt on the stand-in engine (see README): it does the host's part and no more. It creates the boot
// scene's one object, a GameObject with Game, then runs frames and reads typed commands from standard input, one a line.
using System;
using System.Globalization;
using StandIn;
using UnityEngine;

static class Program
{
	static void Main()
	{
		new GameObject("Game").AddComponent<Game>();
		Host.Frame();
		string line;
		while (!Host.QuitRequested && (line = System.Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			string arg = words.Length > 1 ? words[1] : "";
			bool reached = true;
			switch (words[0])
			{
				case "wait":
					Host.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "click":
					Host.Click();
					break;
				case "key":
					Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
					break;
				case "press":
					reached = Host.Press(arg);
					break;
				case "hold":
					reached = Host.PointerDown(arg);
					break;
				case "release":
					reached = Host.PointerUp(arg);
					break;
				case "drag":
					string[] drag = arg.Split(' ');
					arg = drag[0];
					reached = Host.Drag(arg, new Vector2(float.Parse(drag[1], CultureInfo.InvariantCulture), float.Parse(drag[2], CultureInfo.InvariantCulture)));
					break;
				case "axis":
					string[] axis = arg.Split(' ');
					Host.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
					break;
				case "screen":
					foreach (string shown in Host.ScreenTexts())
					{
						System.Console.WriteLine("  " + shown.Replace("\n", "\\n"));
					}
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					System.Console.WriteLine("Unknown command: " + line);
					break;
			}
			if (!reached)
			{
				System.Console.WriteLine("No active UI object named " + arg + " to reach.");
			}
		}
		Application.Quit();
	}
}
