using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AstralStunt.Tests
{
	// Starts the game as the player program does (a GameObject with Game in the boot scene), with its saved data in a folder
	// of its own; Restart starts it again on the same data, as a second run of the program would.
	public sealed class GameRun : IDisposable
	{
		/// <summary>
		/// A folder per run, so tests never see each other's saves.
		/// </summary>
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "astralstunt-" + Guid.NewGuid().ToString("N"));

		public GameRun(Action<GameObject> beforeStart = null)
		{
			Start(beforeStart);
		}

		public void Start(Action<GameObject> beforeStart = null)
		{
			// Set before anything of the game starts, so its first read already finds the run's
			// folder.
			Environment.SetEnvironmentVariable("ASTRALSTUNT_DATA", DataPath);
			Host.EchoLog = false;
			Host.Reset();
			// Statics go back before the boot object is made, so nothing of the last run reaches
			// its start-up.
			ResetGameStatics();
			var boot = new GameObject("Game");
			if (beforeStart != null)
			{
				beforeStart(boot);
			}
			else
			{
				boot.AddComponent<Game>();
			}
			// One frame so the boot object's start-up runs before the test goes on.
			Host.Frame();
		}

		public void Restart()
		{
			Start();
		}

		// the game's static state is what a new process starts with: every static field back to its first value
		static readonly List<KeyValuePair<FieldInfo, object>> s_firstStatics = FirstStatics();

		static List<KeyValuePair<FieldInfo, object>> FirstStatics()
		{
			var types = new HashSet<Type>();
			foreach (Type t in typeof(Game).Assembly.GetTypes())
			{
				// GetTypes gives a generic base only in its open form; walking the base types
				// reaches each closed form, whose statics are its own. Open forms are skipped
				// since their fields can't be read.
				for (Type b = t; b != null && !b.ContainsGenericParameters && b.Assembly == typeof(Game).Assembly; b = b.BaseType)
				{
					types.Add(b);
				}
			}
			var statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in types)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Constants and readonly statics are left as they are; they can't be set back.
					if (!f.IsLiteral && !f.IsInitOnly)
					{
						// Each value is captured once; an object a field holds is put back as that
						// same object, not built anew.
						statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
					}
				}
			}
			return statics;
		}

		static void ResetGameStatics()
		{
			foreach (var first in s_firstStatics)
			{
				first.Key.SetValue(null, first.Value);
			}
		}

		// a field of the game's or the stand-in's own state where the public surface shows none
		public static object Internal(object target, string field)
		{
			// Private fields declared on a base type are not found this way, and a missing field
			// throws.
			return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		// a serialized field (or an engine member that only the data sets)
		public static void Set(object target, string member, object value)
		{
			const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			FieldInfo field = target.GetType().GetField(member, members);
			if (field != null)
			{
				field.SetValue(target, value);
			}
			else
			{
				// Neither field nor property throws here.
				target.GetType().GetProperty(member, members).SetValue(target, value);
			}
		}

		public void Wait(float seconds)
		{
			Host.Wait(seconds);
		}

		public void Press(string name)
		{
			Assert.True(Host.Press(name), name + " can't be reached");
		}

		// what the screen shows: the texts of the active UI
		public List<string> Texts()
		{
			// Each screen line is "path: text"; only the text is kept.
			return Host.ScreenTexts().Select(line => line.Substring(line.IndexOf(": ") + 2)).ToList();
		}

		// the text shown by the UI object at the end of that path, or null
		public string Shown(string path)
		{
			// The first line whose path ends with the given one wins.
			string line = Host.ScreenTexts().FirstOrDefault(l => l.Substring(0, l.IndexOf(": ")).EndsWith(path));
			return line?.Substring(line.IndexOf(": ") + 2);
		}

		// from boot to the main menu, skipping the splash screen with the Return key
		public void ToMainMenu()
		{
			Wait(0.1f);
			Host.PressKey(KeyCode.Return);
			Wait(2f);
		}

		// from the main menu to the route overview, then the route's section point number `section`
		public void EnterSection(int section = 0)
		{
			ToMainMenu();
			Press("RouteArea");
			Wait(1.5f);
			// The index picks among the section point clones.
			Press("SectionPoint(Clone)[" + section + "]");
			Wait(1f);
		}

		public void Dispose()
		{
			// Only there once the game saved something.
			if (Directory.Exists(DataPath))
			{
				Directory.Delete(DataPath, true);
			}
		}
	}
}
