/*
 * Each test writes its section scenes with TestSection, starts a GameRun, enters play with
 * EnterSection, then presses, holds or drags the on-screen controls through Host while Wait
 * advances frames. xUnit creates a new instance for every test and disposes it afterwards, so
 * Dispose deletes the written scenes after each one. The helpers check the start position, the
 * exact text of the timer label, its parsed time and the menu state after leaving play. The timer,
 * best time, crash reason, cameras and bike transform are read from the game's static managers.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace AstralStunt.Tests
{
	// the play jobs on small sections the tests write (TestSection): from the route overview, or started directly with PlayTest
	public class PlayTests : IDisposable
	{
		const string Accelerate = "AccelerateButton";
		const string TapLabel = "TapPanel/TapLabel";
		const string TimeLabel = "LiveTime/TimeLabel";

		public void Dispose()
		{
			TestSection.Delete();
		}

		/// <summary>
		/// The bike's transform, read fresh each time, because retry and part switches can replace
		/// it.
		/// </summary>
		static Transform Bike
		{
			get { return PlayerManager.player.playerTransform; }
		}

		// within 10 cm of the section's start, where the bike stands until the input that starts the run
		static void AtStart(Vector3 position)
		{
			Assert.True((position - PlayManager.track.StartTransform.position).magnitude < 0.1f, "at the start: " + position);
		}

		/// <summary>
		/// Builds the exact timer text. A time slower than the best gets the first colour and
		/// "(-diff)"; an equal or faster time gets the second colour and "(+diff)". For example,
		/// TimeText(0, 99999) gives "Time: 0.0\nBest: 99999.0" followed by "(+99999.0)". 99999 is
		/// the best shown before any finish has been saved.
		/// </summary>
		static string TimeText(float time, float best)
		{
			string delta = (time > best ? "<color=#ee6258> (-" : "<color=#72c964> (+") + Math.Abs(time - best).ToString("0.0") + ")</color>";
			return "Time: " + time.ToString("0.0") + "\nBest: " + best.ToString("0.0") + delta;
		}

		// the live time on the timer label
		static float ShownTime(GameRun run)
		{
			string text = run.Shown(TimeLabel);
			// Skips the six characters of "Time: " and reads up to the newline. For "Time:
			// 1.0\nBest…" the newline is at 9, so Substring(6, 3) gives "1.0".
			return float.Parse(text.Substring(6, text.IndexOf('\n') - 6));
		}

		/// <summary>
		/// Back in the menu: the route overview lists its two sections, only the menu camera is
		/// active and the timer label is gone.
		/// </summary>
		static void InMenuAtTheRouteOverview(GameRun run)
		{
			Assert.Equal(2, run.Texts().Count(text => text == "Section"));
			Assert.True(CameraManager.menuCamera.gameObject.activeInHierarchy);
			Assert.False(CameraManager.playCamera.gameObject.activeInHierarchy);
			Assert.Null(run.Shown(TimeLabel));
		}

		[Fact]
		public void TrackSetupPutsTheBikeAtTheStartBeforeThePlayCameraWithStartAndTheTime()
		{
			TestSection.Write("Coast_1", "Bay");
			using (var run = new GameRun())
			{
				run.EnterSection();
				Assert.Equal("Bay", PlayManager.track.name);
				AtStart(Bike.position);
				// The start faces +x, which gives the bike a yaw of 90°.
				Assert.Equal(90f, Bike.eulerAngles.y, 1);
				Assert.Equal("Start", run.Shown(TapLabel));
				// Before any finish, the best shown is 99999.
				Assert.Equal(TimeText(0f, 99999f), run.Shown(TimeLabel));
				Assert.True(CameraManager.playCamera.gameObject.activeInHierarchy);
				Assert.False(CameraManager.menuCamera.gameObject.activeInHierarchy);
				Transform camera = CameraManager.playCamera.transform;
				// The play camera is high above the track and points forward along +x and
				// downward.
				Assert.True(camera.position.y > 10f && camera.forward.x > 0.4f && camera.forward.y < 0f, "looks down the way ahead: " + camera.forward);
			}
		}

		[Fact]
		public void FirstInputStartsTheRunAndHoldingAccelerateDrivesTheBikeWhileTheTimeRises()
		{
			TestSection.Write("Coast_1", "Bay", finish: 100f);
			using (var run = new GameRun())
			{
				run.EnterSection();
				run.Wait(1f);
				// Waiting without input leaves the track time at zero. The run starts only with
				// the first input.
				Assert.Equal(0f, GameTime.trackTime);
				AtStart(Bike.position);
				Vector3 view = CameraManager.playCamera.transform.position - Bike.position;

				Host.PointerDown(Accelerate);
				run.Wait(1f);
				Assert.Null(run.Shown(TapLabel));
				// The clock counts from the first input, so it falls a little short of the second
				// that was waited. The label is formatted to one decimal, so its accepted range is
				// a step wider.
				Assert.InRange(GameTime.trackTime, 0.9f, 1f);
				Assert.InRange(ShownTime(run), 0.8f, 1f);
				float x = Bike.position.x;
				Assert.True(x > PlayManager.track.StartTransform.position.x + 0.5f, "driven ahead: " + x);
				run.Wait(1f);
				Assert.InRange(GameTime.trackTime, 1.9f, 2f);
				Assert.InRange(ShownTime(run), 1.8f, 2f);
				// The distance covered in the second second is larger than the distance covered in
				// the first, so the bike is accelerating.
				Assert.True(Bike.position.x - x > x - PlayManager.track.StartTransform.position.x, "faster: " + Bike.position);
				// The camera keeps the offset from the bike that it had before the start, within 1
				// cm.
				Assert.True((CameraManager.playCamera.transform.position - Bike.position - view).magnitude < 0.01f, "the camera follows");
			}
		}

		[Fact]
		public void InConstantModeTheBikeWaitsAtTheStartUntilThePressThatStartsTheRun()
		{
			// Constant mode's input pushes a little even with nothing pressed
			TestSection.Write("Coast_1", "Bay", finish: 15f);
			using (var run = new GameRun())
			{
				SaveManager.Settings.Current.inputUI_Mode = InputMethod_UI.UIControlMode.Constant;
				// Restart boots again on the saved settings, so the Constant mode set just before
				// it is the one in force.
				run.Restart();
				run.EnterSection();
				// Ten seconds of Constant-mode input still leave the bike at the start with the
				// time at zero.
				run.Wait(10f);
				AtStart(Bike.position);
				Assert.Equal("Start", run.Shown(TapLabel));
				Assert.Equal(TimeText(0f, 99999f), run.Shown(TimeLabel));

				Host.PointerDown(Accelerate);
				run.Wait(1f);
				Assert.Null(run.Shown(TapLabel));
				Assert.True(GameTime.trackTime > 0.5f);
				Assert.True(Bike.position.x > PlayManager.track.StartTransform.position.x + 0.5f, "driven ahead: " + Bike.position);
			}
		}

		[Fact]
		public void CamShakeMovesThePlayCameraOffWhereItFollowsLessAsTimePassesAndBackAfterItsDuration()
		{
			TestSection.Write("Coast_1", "Bay");
			using (var run = new GameRun())
			{
				run.EnterSection();
				Transform camera = CameraManager.playCamera.transform;
				Vector3 followed = camera.position;
				camera.GetComponent<CamShake>().Shake(1f, 1f);
				// 66 frames cover the one-second shake (60 frames at 60 fps) and then 6 more
				// frames.
				var offsets = new float[66];
				for (int i = 0; i < offsets.Length; i++)
				{
					Host.Frame();
					offsets[i] = (camera.position - followed).magnitude;
				}
				// a random jolt of up to the strength on each axis, the strength falling to 0 over the 60 frames of a second
				Assert.InRange(offsets.Take(6).Max(), 0.5f, 1.8f);
				// With a strength of 1 on each axis, the jolt can reach about √3 ≈ 1.73 at first.
				// In frames 54–59 the strength has dropped to about a tenth, so the upper bound is
				// 0.18.
				Assert.InRange(offsets.Skip(54).Take(6).Max(), 0.001f, 0.18f);
				// Once the duration has passed, the camera is back on its followed position.
				Assert.Equal(0f, offsets.Last(), 4);
			}
		}

		[Fact]
		public void HudArrowInTheSectionLeavesItsParentHidesItsArrowAndFollowsTheBikeFromReadyToRun()
		{
			// A HUD arrow object for the section. It has an Animator with a single blend-tree
			// state, a ParentConstraint, a HudArrow, and a child mesh whose renderer the test
			// watches.
			string arrow = "{\"name\": \"Arrow\", \"components\": [{\"type\": \"Animator\", \"runtimeAnimatorController\": {\"type\": \"AnimatorController\","
				+ " \"defaultState\": \"Blend Tree\", \"states\": [{\"name\": \"Blend Tree\"}]}}, {\"type\": \"ParentConstraint\"}, {\"type\": \"HudArrow\", \"m_accelerationColor\": {}}],"
				+ " \"children\": [{\"name\": \"Mesh\", \"components\": [{\"type\": \"Renderer\", \"material\": {\"type\": \"Material\"}}]}]}";
			TestSection.Write("Coast_1", "Bay", finish: 100f, more: arrow);
			using (var run = new GameRun())
			{
				run.EnterSection();
				Transform hud = GameObject.Find("Arrow").transform;
				// Once the section is set up, the arrow has no parent and its mesh is hidden.
				Assert.Null(hud.parent);
				Assert.False(hud.GetComponentInChildren<Renderer>().enabled);
				AtStart(hud.position);

				Host.PointerDown(Accelerate);
				Host.Drag("SteerField", new Vector2(200f, 0f));
				run.Wait(1.5f);
				// A 200-pixel drag to the right on the steer field turns the bike past 95°, from
				// its starting 90°.
				Assert.True(Bike.eulerAngles.y > 95f, "turned: " + Bike.eulerAngles.y);
				Assert.True((hud.position - Bike.position).magnitude < 0.01f, "follows: " + hud.position);
				Assert.Equal(Bike.eulerAngles.y, hud.eulerAngles.y, 1);
				// shown while the player steers or rides, hidden when the controls are let go
				Assert.True(hud.GetComponentInChildren<Renderer>().enabled);
				Host.PointerUp(Accelerate);
				Host.PointerUp("SteerField");
				run.Wait(0.1f);
				Assert.False(hud.GetComponentInChildren<Renderer>().enabled);
			}
		}

		[Fact]
		public void FinishStopsTheTimeKeepsTheBestAndContinueRidesTheRouteBackToItsOverview()
		{
			// both sections keep their best time under one track name; the second is longer, so its run is slower
			TestSection.Write("Coast_1", "Bay", finish: 15f);
			TestSection.Write("Coast_2", "Bay", finish: 25f);
			using (var run = new GameRun())
			{
				run.EnterSection();
				Host.PointerDown(Accelerate);
				run.Wait(5f);
				Host.PointerUp(Accelerate);
				Assert.Equal("Continue", run.Shown(TapLabel));
				// The 15 m finish is reached within the 5 s of holding accelerate. The time frozen
				// at the finish becomes the best.
				float best = GameTime.trackTime;
				Assert.InRange(best, 2f, 4.5f);
				run.Wait(1f);
				Assert.Equal(best, GameTime.trackTime);
				// During the finished run the label still compares against the earlier best, which
				// is 99999 here.
				Assert.Equal(TimeText(best, 99999f), run.Shown(TimeLabel));
				Assert.Equal(best, SaveManager.Tracks.GetSectionParameter("Bay").bestTime);
				// The best is stored in PlayerPrefs under "track_settings_" followed by the track
				// name.
				Assert.NotNull(PlayerPrefs.GetString("track_settings_Bay", null));

				run.Press("TapPanel");
				run.Wait(1f);
				Assert.Equal("Coast_2", RouteManager.GetCurrentSectionScene());
				AtStart(Bike.position);
				Assert.Equal("Start", run.Shown(TapLabel));
				// Coast_2 shows Coast_1's best because both sections use the track name Bay.
				Assert.Equal(TimeText(0f, best), run.Shown(TimeLabel));
				Host.PointerDown(Accelerate);
				run.Wait(6f);
				Host.PointerUp(Accelerate);
				Assert.Equal("Continue", run.Shown(TapLabel));
				Assert.True(GameTime.trackTime > best);
				// A slower run leaves the saved best unchanged.
				Assert.Equal(best, SaveManager.Tracks.GetSectionParameter("Bay").bestTime);

				run.Press("TapPanel");
				run.Wait(2f);
				InMenuAtTheRouteOverview(run);
			}
		}

		[Fact]
		public void ObstacleOrLoseControlCrashesToTheRagdollAndRetryPutsTheBikeBackAtTheStart()
		{
			// Each reason gets a fresh scene and run. The obstacle or the lose-control trigger
			// sits at finish/2 = 10 m ahead of the start, at local x 12.
			foreach (CrashReason reason in new[] { CrashReason.ObstacleHit, CrashReason.ExternalTrigger })
			{
				TestSection.Write("Coast_1", "Bay", obstacle: reason == CrashReason.ObstacleHit, loseControl: reason == CrashReason.ExternalTrigger);
				using (var run = new GameRun())
				{
					run.EnterSection();
					Host.PointerDown(Accelerate);
					run.Wait(3f);
					Host.PointerUp(Accelerate);
					Assert.Equal("Retry", run.Shown(TapLabel));
					Assert.Equal(reason, PlayerManager.player.locomotion.LastCrashReason);
					Assert.True(PlayerManager.player.ragDollTransform.gameObject.activeInHierarchy);
					Assert.False(Bike.Find("Model/mergedMesh").GetComponent<Renderer>().enabled);
					// The 1 m deep box centred at x 12 spans 11.5 to 12.5, so the bike stops
					// before it or inside it.
					Assert.InRange(Bike.position.x, 10f, 12.5f);
					float time = GameTime.trackTime;
					run.Wait(1f);
					// After a crash the track time stays frozen.
					Assert.Equal(time, GameTime.trackTime);

					run.Press("TapPanel");
					run.Wait(0.1f);
					AtStart(Bike.position);
					Assert.Equal("Start", run.Shown(TapLabel));
					Assert.False(PlayerManager.player.ragDollTransform.gameObject.activeInHierarchy);
					Assert.True(Bike.Find("Model/mergedMesh").GetComponent<Renderer>().enabled);
					// Retry clears the crash reason.
					Assert.Equal(CrashReason.None, PlayerManager.player.locomotion.LastCrashReason);
				}
			}
		}

		[Fact]
		public void PauseStopsTimeAndBikeResumeGoesOnRestartBeginsAgainAndQuitReturnsToTheRouteOverview()
		{
			TestSection.Write("Coast_1", "Bay", finish: 100f);
			using (var run = new GameRun())
			{
				run.EnterSection();
				Host.PointerDown(Accelerate);
				run.Wait(1f);
				run.Press("PlayScreen(Clone)/MenuButton");
				run.Wait(1f);
				// The pause menu's three entries, leaving out the Brake and Gas labels that stay
				// in the text list.
				Assert.Equal(new[] { "Resume", "Restart", "Quit" }, run.Texts().Where(t => t != "Brake" && t != "Gas"));
				float time = GameTime.trackTime;
				Vector3 position = Bike.position;
				run.Wait(1f);
				Assert.Equal(time, GameTime.trackTime);
				Assert.True((Bike.position - position).magnitude < 0.01f, "the bike stands: " + Bike.position);

				run.Press("Resume");
				run.Wait(1f);
				Assert.Null(run.Shown("Resume/Label"));
				Assert.True(GameTime.trackTime > time + 0.5f);
				Assert.True(Bike.position.x > position.x + 1f);

				Host.PointerUp(Accelerate);
				run.Press("PlayScreen(Clone)/MenuButton");
				run.Wait(1f);
				run.Press("Restart");
				run.Wait(1f);
				AtStart(Bike.position);
				Assert.Equal("Start", run.Shown(TapLabel));
				Assert.Equal(TimeText(0f, 99999f), run.Shown(TimeLabel));

				// resumed before the play screen's hide has ended, it stays shown
				run.Press("PlayScreen(Clone)/MenuButton");
				run.Wait(0.2f);
				run.Press("Resume");
				run.Wait(1f);
				// The run is back at its start, and its Start prompt is still shown.
				Assert.Equal("Start", run.Shown(TapLabel));

				run.Press("PlayScreen(Clone)/MenuButton");
				run.Wait(1f);
				run.Press("Quit");
				run.Wait(2f);
				InMenuAtTheRouteOverview(run);
			}
		}

		[Fact]
		public void QuitAfterTheFinishLeavesNoContinueForTheMenuOrTheNextSession()
		{
			TestSection.Write("Coast_1", "Bay", finish: 15f);
			TestSection.Write("Coast_2", "Bay", finish: 25f);
			using (var run = new GameRun())
			{
				run.EnterSection();
				Host.PointerDown(Accelerate);
				run.Wait(5f);
				Host.PointerUp(Accelerate);
				Assert.Equal("Continue", run.Shown(TapLabel));
				run.Press("PlayScreen(Clone)/MenuButton");
				run.Wait(1f);
				run.Press("Quit");
				run.Wait(2f);
				// Return after quitting a finished run does not continue to the next section. The
				// game stays in the route overview.
				Host.PressKey(KeyCode.Return);
				run.Wait(2f);
				InMenuAtTheRouteOverview(run);

				// Return on the next section's Start
				run.Press("SectionPoint(Clone)[0]");
				run.Wait(1f);
				Host.PressKey(KeyCode.Return);
				run.Wait(2f);
				// The first section is loaded, not Coast_2, so no continue from the finished run
				// was left over.
				Assert.Equal("Coast_1", RouteManager.GetCurrentSectionScene());
				AtStart(Bike.position);
			}
		}

		[Fact]
		public void SectionWithPlayTestStartsStraightIntoPlayWithoutTheMenu()
		{
			TestSection.Write("Section", "Bay", playTest: true);
			// The boot action loads the section scene additively instead of the menu. The PlayTest
			// component on its Track starts play directly.
			using (var run = new GameRun(boot => SceneManager.LoadSceneAsync("Section", LoadSceneMode.Additive)))
			{
				run.Wait(1.5f);
				Assert.True(Game.IsEditorTestMode);
				Assert.Null(CameraManager.menuCamera);
				// Only the play screen's texts are shown, in this order.
				Assert.Equal(new[] { "Brake", "Gas", TimeText(0f, 99999f), "Start", "Pause" }, run.Texts());
				AtStart(Bike.position);
				Host.PointerDown(Accelerate);
				run.Wait(1f);
				Assert.True(GameTime.trackTime > 0.5f);
				// The start is at x 2, so x > 2.5 means the bike has driven more than half a
				// metre.
				Assert.True(Bike.position.x > 2.5f);
			}
		}

		[Fact]
		public void EventOnAnObstacleReachesItsReceiversWithTheImpactEvenAsTheBikeCrashes()
		{
			// Two clips: "soft" with intensity 0, and "hard" with intensity 4 and a probability of
			// 0. The test expects the crash to play "hard".
			string clips = "\"m_audioClips\": [{\"audioClip\": {\"type\": \"AudioClip\", \"name\": \"soft\"}, \"intensity\": 0},"
				+ " {\"audioClip\": {\"type\": \"AudioClip\", \"name\": \"hard\"}, \"intensity\": 4, \"probability\": 0}]";
			string receivers = TestSection.Ahead("Gate", 12f, "{\"type\": \"TriggeredAudioSource\", \"m_audioClipGroup\": {" + clips + ", \"m_is3DSound\": true}}",
				"{\"type\": \"ParticleSystem\"}", "{\"type\": \"EventParticles\"}", "{\"type\": \"Animator\", \"m_enabled\": false,"
				+ " \"runtimeAnimatorController\": {\"type\": \"AnimatorController\", \"defaultState\": \"Open\", \"states\": [{\"name\": \"Open\"}]}}",
				"{\"type\": \"EventAnimation\"}");
			// The rock is a solid obstacle 6 m ahead, before the Gate at 12 m. Its TrackEvent
			// names the Gate as its receiver through "#Gate".
			string rock = TestSection.Ahead("Rock", 6f, TestSection.Box(false), "{\"type\": \"TrackObstacle\"}",
				"{\"type\": \"TrackEvent\", \"m_eventReceiver\": [\"#Gate\"]}");
			TestSection.Write("Coast_1", "Bay", more: rock + ",\n" + receivers);
			using (var run = new GameRun())
			{
				run.EnterSection();
				GameObject gate = GameObject.Find("Gate");
				Assert.False(gate.GetComponent<Animator>().enabled);
				Host.PointerDown(Accelerate);
				run.Wait(3f);
				Assert.Equal(CrashReason.ObstacleHit, PlayerManager.player.locomotion.LastCrashReason);
				// Internal reads the private m_playing field of the particle system.
				Assert.True((bool)GameRun.Internal(gate.GetComponent<ParticleSystem>(), "m_playing"));
				Assert.True(gate.GetComponent<Animator>().enabled);
				AudioSource source = gate.GetComponentInChildren<AudioSource>();
				// m_is3DSound sets the source's spatial blend to fully 3D, which is 1.
				Assert.Equal(1f, source.spatialBlend);
				Assert.Equal("hard", ((AudioClip)GameRun.Internal(source, "m_lastOneShotClip")).name);
			}
		}
	}
}
