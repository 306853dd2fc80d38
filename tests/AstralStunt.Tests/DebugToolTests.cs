/*
 * Tests the game's debug and test scripts by booting a GameRun whose boot object gets only the
 * components the test adds, or none, so Game itself never starts. Each test drives frames, keys
 * and waits through Host. It then checks Host.Log, UI texts, files in the data folder, or private
 * fields read with GameRun.Internal. Tests that write a file delete it first and again in a
 * finally block, so a file left by an earlier run can't decide the assertions.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace AstralStunt.Tests
{
	// the debug and test scripts, each on a GameObject of a world without the game (GameRun with a boot object of their own)
	public class DebugToolTests
	{
		// a panel as the debug screens expect it: a CanvasGroup with a Text below it
		static T OnPanel<T>(string name) where T : Component
		{
			var panel = new GameObject(name);
			panel.AddComponent<CanvasGroup>();
			// The label is a child, not on the panel itself, so the tests find it with
			// GetComponentInChildren<Text>; passing false to SetParent keeps its local layout.
			new GameObject("Label").AddComponent<Text>().transform.SetParent(panel.transform, false);
			// T is added last, so the CanvasGroup and the Text are already in place when the
			// component arrives.
			return panel.AddComponent<T>();
		}

		[Fact]
		public void ConsoleLogTestPrintsItsWarningsAndErrorsAndDropsItsMessages()
		{
			// The log is read right after the single frame that GameRun.Start runs.
			using (new GameRun(boot => boot.AddComponent<ConsoleLogTest>()))
			{
				string[] categories = { "audio", "database", "events", "gamestate", "graphics", "savegame", "input", "gameplay", "none" };
				// The expected sequence is nine warnings in category order, then nine errors, 18
				// lines in all; because Host.Log must equal exactly this, any plain message
				// printed too would fail the test.
				var printed = categories.Select(c => "Warning: test message: " + c).Concat(categories.Select(c => "Error: test message: " + c));
				Assert.Equal(printed, Host.Log);
			}
		}

		[Fact]
		public void FTogglesTheDebugOutputAndConsoleWhichListWhatWasAdded()
		{
			using (new GameRun(boot => { }))
			{
				var output = OnPanel<DebuggingOutput>("Output");
				var console = OnPanel<DebuggingConsole>("Console");
				// One frame runs before the first check, and both panels are expected hidden with
				// an alpha of 0.
				Host.Frame();
				Assert.False(output.IsActive || console.IsActive);
				Assert.Equal(0f, output.GetComponent<CanvasGroup>().alpha);
				output.AddOutput("hudArrow", "Arrow");
				output.AddOutput("speed", "Speed 1");
				// The expected text further down shows only "Speed 2" after "Arrow", so a second
				// AddOutput with the same key replaces the first in its place.
				output.AddOutput("speed", "Speed 2");
				for (int i = 0; i < 50; i++)
				{
					console.AddOutput("line " + i);
				}

				Host.PressKey(KeyCode.F);
				Assert.Equal(1f, output.GetComponent<CanvasGroup>().alpha);
				Assert.Equal(1f, console.GetComponent<CanvasGroup>().alpha);
				Assert.Equal("Debug Info:\n\nArrow\nSpeed 2\n", output.GetComponentInChildren<Text>().text);
				Assert.Equal("Debug Log:\n\n" + string.Concat(Enumerable.Range(6, 44).Select(i => "line " + i + "\n")), console.GetComponentInChildren<Text>().text);
				output.RemoveOutput("hudArrow");
				// The text is expected to change only after a frame has run.
				Host.Frame();
				Assert.Equal("Debug Info:\n\nSpeed 2\n", output.GetComponentInChildren<Text>().text);

				Host.PressKey(KeyCode.F);
				Assert.False(output.IsActive || console.IsActive);
				Assert.Equal(0f, console.GetComponent<CanvasGroup>().alpha);
				// A third F shows the console again with just its header, so hiding it cleared its
				// lines.
				Host.PressKey(KeyCode.F);
				Assert.Equal("Debug Log:\n\n", console.GetComponentInChildren<Text>().text);
			}
		}

		[Fact]
		public void ShowFPSShowsTheFrameRateOfTheLastTenFrames()
		{
			// The Text sits on the same object as ShowFPS, which is where the test reads the frame
			// rate.
			using (new GameRun(boot => { boot.AddComponent<Text>(); boot.AddComponent<ShowFPS>(); }))
			{
				// frames of at least 20 ms of real time: at most 50 a second
				for (int i = 0; i < 12; i++)
				{
					Thread.Sleep(20);
					// Twelve frames, more than the ten the rate covers, so a full window is
					// measured.
					Host.Frame();
				}
				string text = UnityEngine.Object.FindObjectOfType<ShowFPS>().GetComponent<Text>().text;
				Assert.Matches(@"^FPS: \d\d$", text);
				// Substring(5) skips "FPS: ". With each frame at least 20 ms the rate can't pass
				// 50, and 10 leaves room for slow frames.
				Assert.InRange(int.Parse(text.Substring(5)), 10, 50);
				// its digits, the inner zeros too
				Assert.Equal("105", Helper.Conversion.Int2String(105, 1));
			}
		}

		[Fact]
		public void EventLogAppendsItsEventsToTheFileInTheDataFolder()
		{
			string path = Application.dataPath + "/eventLog.txt";
			// Deleting first keeps lines from an earlier run out of the count.
			File.Delete(path);
			try
			{
				using (var run = new GameRun(boot => boot.AddComponent<EventLog>()))
				{
					// Waiting 1800.1 s passes the 1800 s interval entry, and the extra 0.1 shows
					// in the quit and disable times.
					run.Wait(1800.1f);
					Application.Quit();
					// GameRun names the boot object "Game"; deactivating it after Quit gives the
					// Disable entry after the Quit entry.
					GameObject.Find("Game").SetActive(false);
					// Blank lines are skipped, and "] Up: " is six characters, hence the +6, so
					// each entry starts at its uptime.
					var events = File.ReadAllLines(path).Where(line => line != "").Select(line => line.Substring(line.IndexOf("] Up: ") + 6)).ToList();
					Assert.Equal(6, events.Count);
					Assert.Equal("0.0s: Start: Event log system started", events[0]);
					Assert.StartsWith("0.0s: Interval Event: Realtime since startup: ", events[1]);
					Assert.Equal("0.0s: Enable: Event log system enabled (OnEnable)", events[2]);
					Assert.StartsWith("1800.0s: Interval Event: ", events[3]);
					Assert.Equal("1800.1s: Quit: OnApplicationQuit called", events[4]);
					Assert.Equal("1800.1s: Disable: Event log system disabled (OnDisable)", events[5]);
				}
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void TestEventsListenerRefiringItsEventIsStoppedAtTheSixthInTheFrame()
		{
			using (new GameRun(boot => boot.AddComponent<TestEvent>()))
			{
				// The expected text holds a backslash and an n, not a line break; only this one
				// exception line may appear.
				Assert.Equal(new[] { "Exception: StackOverflowException: Too many events triggered this frame - all further events will be skipped!\\nWanted to trigger: InputOk" }, Host.Log);
			}
		}

		[Fact]
		public void CheckStringBuilderLogsTheSameStringEveryFrameEitherWay()
		{
			using (new GameRun(boot => { }))
			{
				// Two scripts run with two loops each: this one builds with plain strings, and the
				// next uses the StringBuilder.
				new GameObject("Strings").AddComponent<CheckStringBuilder>().m_loops = 2;
				var builder = new GameObject("Builder").AddComponent<CheckStringBuilder>();
				builder.m_loops = 2;
				builder.m_useStringBuilder = true;
				Host.Frame();
				Host.Frame();
				string line = "StringBuilderTest: 1 Loops:2\\njnfgkjnnkjng\\njkjamsdkjndfkjndfgkjsdnfjnfgkjnnkjng\\njkjamsdkjndfkjndfgkjsdnf";
				// Two objects times two frames gives four lines, all equal, so both ways build the
				// same string.
				Assert.Equal(Enumerable.Repeat(line, 4), Host.Log);
			}
		}

		[Fact]
		public void ScreenShotTakesItsShotColorLoopsRunAndTrackValuesKeepsThreeCurves()
		{
			string shot = Application.dataPath + "/Screenshot.png";
			File.Delete(shot);
			try
			{
				using (var run = new GameRun(boot => { boot.AddComponent<ScreenShot>(); boot.AddComponent<PelneviaIndustries.TestColorRefPass>(); boot.AddComponent<TrackValues>(); }))
				{
					// The screenshot must already exist after the single boot frame.
					Assert.True(File.Exists(shot));
					var colors = (Color[])GameRun.Internal(UnityEngine.Object.FindObjectOfType<PelneviaIndustries.TestColorRefPass>(), "cList");
					Assert.True(colors.Length == 100000 && colors.All(c => c.Equals(Color.blue)));

					TrackValues.Instance.LogValue(3f, 0);
					TrackValues.Instance.LogValue(4f, 1);
					TrackValues.Instance.LogValue(5f, 2);
					// Indexes 0 to 2 feed the three curves; index 3 is expected to log the only
					// error, "Unsupported curve index!".
					TrackValues.Instance.LogValue(6f, 3);
					// The one-second wait puts the later value 7 at a later time than the 3 on the
					// first curve.
					run.Wait(1f);
					TrackValues.Instance.LogValue(7f, 0);
					Assert.Equal(new[] { "Error: Unsupported curve index!" }, Host.Log);
					var first = (AnimationCurve)GameRun.Internal(TrackValues.Instance, "m_curve1");
					Assert.Equal(3f, first.Evaluate(0f));
					// The first curve holds 3 at time 0 and 7 at the current time.
					Assert.Equal(7f, first.Evaluate(Time.time));
					// Curves 2 and 3 got one value each, so evaluating them now still gives 4 and
					// 5.
					Assert.Equal(4f, ((AnimationCurve)GameRun.Internal(TrackValues.Instance, "m_curve2")).Evaluate(Time.time));
					Assert.Equal(5f, ((AnimationCurve)GameRun.Internal(TrackValues.Instance, "m_curve3")).Evaluate(Time.time));
				}
			}
			finally
			{
				File.Delete(shot);
			}
		}

		[Fact]
		public void SpaceLoadsTheTestRouteWithoutPrintingAndTheEventGuiRemovesItself()
		{
			GameObject gui = null;
			using (new GameRun(boot => { boot.AddComponent<TestLoadReferenceOnSO>(); gui = new GameObject("GUI"); gui.AddComponent<EventManager_GUI>(); }))
			{
				// Unity's == returns true for a destroyed object, so this checks that
				// EventManager_GUI destroyed its own GameObject in the boot frame; Assert.Null
				// would see a live reference.
				Assert.True(gui == null);
				var test = UnityEngine.Object.FindObjectOfType<TestLoadReferenceOnSO>();
				Assert.Null(GameRun.Internal(test, "prefab"));
				Host.PressKey(KeyCode.Space);
				var loaded = (Route)GameRun.Internal(test, "prefab");
				Assert.Equal("testRoute", loaded.name);
				Assert.Equal("Test_1", loaded.GetSectionSceneName(0));
				Assert.Empty(Host.Log);
			}
		}

		[Fact]
		public void DialogShowsItsTextsPausingTheGameTimeAndAButtonRunsItsActionHidesItAndLetsTheTimeRunAgain()
		{
			using (new GameRun(boot => { }))
			{
				var dialog = OnPanel<CustomGUI.Dialog>("Dialog");
				// This is read before the Description child exists, so it finds the panel's Label.
				Text heading = dialog.GetComponentInChildren<Text>();
				Text description = new GameObject("Description").AddComponent<Text>();
				description.transform.SetParent(dialog.transform, false);
				CanvasGroup group = dialog.GetComponent<CanvasGroup>();
				// The dialog's serialized references are set by reflection, since no scene data
				// fills them.
				GameRun.Set(dialog, "m_windowGroup", group);
				GameRun.Set(dialog, "m_dialogHeading", heading);
				GameRun.Set(dialog, "m_dialogDescription", description);
				GameTime.Play();
				// After a frame with the time playing, the dialog is expected hidden and not
				// interactable.
				Host.Frame();
				Assert.Equal(0f, group.alpha);
				Assert.False(group.interactable);
				Assert.True(GameTime.playing);

				string answer = null;
				dialog.Show("Quit?", "The run is lost.", () => answer = "ok", () => answer = "cancel");
				Assert.Equal(new[] { "Quit?", "The run is lost." }, new[] { heading.text, description.text });
				Assert.Equal(1f, group.alpha);
				Assert.True(group.interactable);
				Assert.False(GameTime.playing);
				// OnButton(false) runs the second action, so the answer is "cancel".
				dialog.OnButton(false);
				Assert.Equal("cancel", answer);
				Assert.Equal(0f, group.alpha);
				// Hiding plays the time again because the game was playing when the dialog opened.
				Assert.True(GameTime.playing);

				// one action for both buttons; opened on a paused game, it leaves the game paused
				GameTime.Pause();
				// With one action given, OnButton(false) still runs it.
				dialog.Show("Saved", "", () => answer = "ok");
				dialog.OnButton(false);
				Assert.Equal("ok", answer);
				Assert.Equal(0f, group.alpha);
				Assert.False(GameTime.playing);
			}
		}
	}
}
