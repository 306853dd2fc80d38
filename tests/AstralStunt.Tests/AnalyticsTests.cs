using System;
using System.Linq;
using StandIn;
using Xunit;

namespace AstralStunt.Tests
{
	// GameAnalytics, which nothing in the game calls, called at the run's events of two sections as a caller would: what it
	// sends reaches the stand-ins of Unity Analytics, CrashReporting and the heatmaps, which print it
	public class AnalyticsTests : IDisposable
	{
		// its settings in a section: analytics on, the bike's path sent every second
		const string Analytics = "{\"name\": \"Analytics\", \"components\": [{\"type\": \"GameAnalytics\", \"m_enableUnityAnalytics\": true,"
			+ " \"m_trackPlayerPosition\": true, \"m_trackPlayerPositionInterval\": 1}]}";

		/// <summary>
		/// xUnit disposes the class after each test, so sections one test wrote are gone before the
		/// next.
		/// </summary>
		public void Dispose()
		{
			TestSection.Delete();
		}

		/// <summary>
		/// Looked up at each call, so a listener finds whichever GameAnalytics exists when its
		/// event fires.
		/// </summary>
		static GameAnalytics Current
		{
			get { return UnityEngine.Object.FindObjectOfType<GameAnalytics>(); }
		}

		[Fact]
		public void GameAnalyticsSendsEachRunsStartPathFinishAndCrash()
		{
			// Both sections carry the Analytics object, so the expected log holds one init and one
			// levelStarted per section.
			TestSection.Write("Coast_1", "Bay", finish: 15f, more: Analytics);
			TestSection.Write("Coast_2", "Bay", obstacle: true, more: Analytics);
			using (var run = new GameRun())
			{
				// Added before EnterSection so the first section's ReadyToRun and OnRun are
				// caught.
				EventManager.AddListener(EventCollection.ReadyToRun, () => Current.Initialize());
				EventManager.AddListener(EventCollection.OnRun, () => { Current.OnTrackStart(); Current.StartTrackingPosition(); });
				EventManager.AddListener(EventCollection.OnFinishSection, () => Current.OnTrackFinish());
				EventManager.AddListener(EventCollection.OnCrashEndingRun, () => Current.OnCrash());
				// accelerating through the first section to its finish, on into the second to its obstacle
				run.EnterSection();
				Host.PointerDown("AccelerateButton");
				run.Wait(5f);
				// levelFinished must carry this value, so trackTime must not move between the
				// finish and this read.
				float finished = GameTime.trackTime;
				run.Press("TapPanel");
				run.Wait(4f);
				var sent = Host.Log.Where(line => line.StartsWith("CrashReporting") || line.StartsWith("Analytics") || line.StartsWith("Heatmap")).ToList();
				string init = "CrashReporting started for YOUR_CRASH_REPORTING_PROJECT_ID, version 0.7.2.1.1302";
				string start = "Analytics event levelStarted {level: tBay}";
				string path = "Heatmap event bikePath";
				// Heatmap lines are compared only up to " at "; one without it makes IndexOf give
				// -1 and Substring throw.
				Assert.Equal(new[] { init, start, path, path, path, "Analytics event levelFinished {level: tBay, time: " + finished + "}", init, start, path, "Heatmap event bikeCrashed" },
					sent.Select(line => line.StartsWith("Heatmap") ? line.Substring(0, line.IndexOf(" at ")) : line));
				// The first bikePath carries time 1.00, the 1 s interval set above.
				Assert.EndsWith("time 1.00, rotation 90 {level: tBay}", sent[2]);
				Assert.EndsWith(", rotation 90 {level: tBay, reason: ObstacleHit}", sent.Last());
			}
		}
	}
}
