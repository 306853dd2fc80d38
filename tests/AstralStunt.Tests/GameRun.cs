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
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "astralstunt-" + Guid.NewGuid().ToString("N"));

		public GameRun(Action<GameObject> beforeStart = null)
		{
			Start(beforeStart);
		}

		public void Start(Action<GameObject> beforeStart = null)
		{
			Environment.SetEnvironmentVariable("ASTRALSTUNT_DATA", DataPath);
			Host.EchoLog = false;
			Host.Reset();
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
			Host.Frame();
		}

		public void Restart()
		{
			Start();
		}

		// the game's static state is what a new process starts with: every static field back to its initial value
		static void ResetGameStatics()
		{
			var types = new HashSet<Type>();
			foreach (Type t in typeof(Game).Assembly.GetTypes())
			{
				for (Type b = t; b != null && !b.ContainsGenericParameters && b.Assembly == typeof(Game).Assembly; b = b.BaseType)
				{
					types.Add(b);
				}
			}
			foreach (Type t in types.Where(t => !t.ContainsGenericParameters))
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly)
					{
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
					}
				}
				t.TypeInitializer?.Invoke(null, null);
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

		public List<string> Screen()
		{
			return Host.ScreenTexts().ToList();
		}

		public string Shown(string name)
		{
			return Screen().FirstOrDefault(line => line.StartsWith(name + ": "))?.Substring(name.Length + 2);
		}

		public void Dispose()
		{
			if (Directory.Exists(DataPath))
			{
				Directory.Delete(DataPath, true);
			}
		}
	}
}
