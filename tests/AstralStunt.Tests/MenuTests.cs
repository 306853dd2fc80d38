/*
 * Drives the menus through a GameRun, which boots the game, advances frames with Wait, clicks
 * named UI objects with Press and returns visible text with Shown, or null when that object is
 * hidden. Each test opens its own run in a using block, and most first reach the main menu with
 * ToMainMenu. A fixed Wait follows every press so that the transition ends before anything is
 * checked. Game state is read straight from the static managers: RouteManager, CameraManager,
 * SaveManager, PlayerManager and InputManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace AstralStunt.Tests
{
	// the menu jobs, driven as the player does: the game started on its boot object, frames, clicks on named UI objects
	public class MenuTests
	{
		[Fact]
		public void BootShowsTheSplashScreenThenTheMainMenuAfterTwoSeconds()
		{
			using (var run = new GameRun())
			{
				// Booting must have created the state machine object with its Animator and the
				// main canvas before any screen is checked.
				Assert.NotNull(GameObject.Find("GameStateMachine").GetComponent<Animator>());
				Assert.NotNull(UIManager.MainCanvas);
				Assert.Equal("AstralStunt", run.Shown("SplashScreen(Clone)/Title"));
				// At 1.9 s the splash is still up and the menu button's label is not yet shown. By
				// 3.4 s, after the second wait, the splash is gone and the menu is shown.
				run.Wait(1.9f);
				Assert.Null(run.Shown("WorkshopButton/Label"));
				run.Wait(1.5f);
				Assert.Null(run.Shown("SplashScreen(Clone)/Title"));
				Assert.Equal("Workshop", run.Shown("WorkshopButton/Label"));
				Assert.Equal("Settings", run.Shown("SettingsButton/Label"));
			}
		}

		[Fact]
		public void SplashScreenGivesWayAtOnceOnAClickOrTheEscapeKey()
		{
			// Both ways of skipping run in a fresh GameRun each, so the first skip cannot leave
			// state behind for the second.
			foreach (Action skip in new Action[] { Host.Click, () => Host.PressKey(KeyCode.Escape) })
			{
				using (var run = new GameRun())
				{
					run.Wait(0.2f);
					skip();
					// The skip comes at 0.2 s and the check at 1.4 s in total. That is earlier
					// than the 1.9 s at which the unskipped splash is still showing, so the menu
					// can only be there because of the skip.
					run.Wait(1.2f);
					Assert.Null(run.Shown("SplashScreen(Clone)/Title"));
					Assert.Equal("Workshop", run.Shown("WorkshopButton/Label"));
				}
			}
		}

		[Fact]
		public void MainMenuShowsTheRoutePreviewAndTheArrowsSwitchRouteWrappingAtBothEnds()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				// The route list holds three routes here: Coast, Desert and testRoute. A fresh run
				// starts on index 0.
				Assert.Equal(0, RouteManager.currentRoute);
				Assert.Equal("Coast(Clone)", RoutePreview.CurrentPreview.name);
				run.Press("ArrowRight");
				run.Wait(1f);
				Assert.Equal(1, RouteManager.currentRoute);
				Assert.Equal("Desert(Clone)", RoutePreview.CurrentPreview.name);
				// On route 1 the preview's first child sits at local x 25, and back on route 0 it
				// sits at 0.
				Assert.Equal(25f, CameraManager.menuCamera.transform.GetChild(0).localPosition.x, 3);
				run.Press("ArrowRight");
				run.Wait(1f);
				Assert.Equal("testRoute(Clone)", RoutePreview.CurrentPreview.name);
				run.Press("ArrowRight");
				run.Wait(1f);
				// Three presses of the right arrow from 0 go 0 → 1 → 2 → 0, so the last step wraps
				// past the end.
				Assert.Equal(0, RouteManager.currentRoute);
				Assert.Equal(0f, CameraManager.menuCamera.transform.GetChild(0).localPosition.x, 3);
				run.Press("ArrowLeft");
				run.Wait(1f);
				// The left arrow from 0 wraps to the last index, 2.
				Assert.Equal(2, RouteManager.currentRoute);
			}
		}

		[Fact]
		public void SettingsOpenWithVersionQualityAndInputAndClose()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				run.Press("SettingsButton");
				run.Wait(1f);
				// The expected date is a fixed base day plus 1302 days, the same number as the
				// last field of the build string, formatted with the current culture's long date
				// pattern.
				string date = new DateTime(2013, 5, 20).AddDays(1302).ToLongDateString();
				Assert.Equal("Build v0.7.2.1.1302\n" + date, run.Shown("VersionLabel"));
				Assert.Equal("Quality Level:\nGood", run.Shown("QualityLabel"));
				Assert.Equal("Input: TouchOrMouse", run.Shown("InputLabel"));
				// The main menu's buttons are hidden while the settings screen is open.
				Assert.Null(run.Shown("WorkshopButton/Label"));
				run.Press("CloseButton");
				run.Wait(1f);
				Assert.Null(run.Shown("QualityLabel"));
				Assert.Equal("Workshop", run.Shown("WorkshopButton/Label"));
			}
		}

		[Fact]
		public void QualityStepsUpAndDownClampedAtBothEnds()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				run.Press("SettingsButton");
				run.Wait(1f);
				// The level starts at Good. Two presses reach Beautiful and then Fantastic, and
				// the third press must stay at Fantastic, which is the top.
				foreach (string level in new[] { "Beautiful", "Fantastic", "Fantastic" })
				{
					run.Press("QualityUp");
					run.Wait(0.5f);
					Assert.Equal("Quality Level:\n" + level, run.Shown("QualityLabel"));
				}
				// Six presses down from the top are more than the steps down to Fastest in the
				// platform's default quality list, so the last press checks that the level stays
				// at index 0.
				for (int i = 0; i < 6; i++)
				{
					run.Press("QualityDown");
					run.Wait(0.5f);
				}
				Assert.Equal("Quality Level:\nFastest", run.Shown("QualityLabel"));
				Assert.Equal(0, QualitySettings.GetQualityLevel());
			}
		}

		[Fact]
		public void PostEffectsAndInputMethodToggle()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				run.Press("SettingsButton");
				run.Wait(1f);
				// The post effect is drawn by a renderer on the FullscreenEffectQuad under the
				// menu camera, so turning the effect off shows up as that renderer being disabled.
				Renderer quad = CameraManager.menuCamera.GetComponentInChildren<FullscreenEffectQuad>().GetComponent<Renderer>();
				Assert.True(quad.enabled);
				run.Press("PostFXToggle");
				run.Wait(0.5f);
				Assert.False(quad.enabled);
				Assert.Equal(0, SaveManager.Settings.Current.postFXLevel);

				Assert.IsType<InputMethod_UI>(InputManager.input);
				run.Press("InputToggle");
				run.Wait(0.5f);
				Assert.Equal("Input: Controller", run.Shown("InputLabel"));
				Assert.IsType<InputMethod_Gamepad>(InputManager.input);
				// The controller mode hides the on-screen accelerate button.
				Assert.Null(run.Shown("AccelerateButton/Label"));
				run.Wait(1f);
				run.Press("InputToggle");
				run.Wait(0.5f);
				Assert.Equal("Input: TouchOrMouse", run.Shown("InputLabel"));
				Assert.IsType<InputMethod_UI>(InputManager.input);
			}
		}
	
		/// <summary>
		/// Reads the bar of each of the five stat meters, always in the same row order, so that two
		/// readings can be compared element by element.
		/// </summary>
		static float[] MeterBars()
		{
			var bars = new List<float>();
			foreach (string row in new[] { "Speed", "Acceleration", "Brakes", "Grip", "Handling" })
			{
				// The comparison uses the x of the bar's anchorMax.
				bars.Add(((RectTransform)GameObject.Find(row + "_meter").transform.Find("Bar")).anchorMax.x);
			}
			return bars.ToArray();
		}

		[Fact]
		public void WorkshopBuildsTheBikeFromItsPartsAndSwitchingAPartRebuildsIt()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				run.Press("WorkshopButton");
				run.Wait(2f);
				Transform bike = PlayerManager.player.playerTransform;
				Assert.True(bike.gameObject.activeInHierarchy);
				// The bike's skinned mesh is built from its parts. The vertex count and the lack
				// of any "Invalid mesh name" log line show that every part's mesh was found.
				Assert.Equal(18, bike.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh.vertexCount);
				Assert.DoesNotContain(Host.Log, line => line.Contains("Invalid mesh name"));
				Assert.Equal("Touring", run.Shown("Frame_partSelection/Part"));
				float[] bars = MeterBars();
				// a label whose key is set in the inspector shows its text from its start
				var label = new GameObject("Label").AddComponent<UnityEngine.UI.Text>();
				// The key is written into the private field before the next frame, so the label's
				// start has to pick it up rather than read it on creation.
				GameRun.Set(label.gameObject.AddComponent<LocalizedLabel>(), "m_locaKeyString", "speed");
				run.Wait(0.1f);
				Assert.Equal("Speed", label.text);

				run.Press("Frame_partSelection/Next");
				run.Wait(0.5f);
				Assert.Equal("Cross", run.Shown("Frame_partSelection/Part"));
				Assert.Equal("FR_CROSS", PlayerManager.player.activeVehicleParams.GetPart(0));
				// The platform's overloaded == makes a destroyed object compare equal to null.
				// Switching a part therefore replaces the bike object instead of changing it in
				// place.
				Assert.True(bike == null, "the old bike is destroyed");
				// The new frame changes at least one meter's bar.
				Assert.NotEqual(bars, MeterBars());

				run.Press("CloseButton");
				run.Wait(1f);
				Assert.Null(run.Shown("Frame_partSelection/Part"));
				Assert.Equal("Workshop", run.Shown("WorkshopButton/Label"));
			}
		}

		[Fact]
		public void RouteOverviewShowsOnePointPerSectionAndAPointEntersPlay()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				run.Press("RouteArea");
				run.Wait(1.5f);
				// The Coast route's overview lists two sections.
				Assert.Equal(2, run.Texts().Count(text => text == "Section"));
				run.Press("CloseButton");
				run.Wait(1f);
				Assert.Equal(0, run.Texts().Count(text => text == "Section"));

				run.Press("RouteArea");
				run.Wait(1.5f);
				// The [1] suffix picks the second SectionPoint clone, which is the route's second
				// section.
				run.Press("SectionPoint(Clone)[1]");
				run.Wait(1f);
				Assert.Equal("Coast_2", RouteManager.GetCurrentSectionScene());
				Assert.True(CameraManager.playCamera.gameObject.activeInHierarchy);
				Assert.False(CameraManager.menuCamera.gameObject.activeInHierarchy);
				Assert.NotNull(PlayerManager.player.playerTransform);
				Assert.NotNull(PlayerManager.player.ragDollTransform);
				// No scene file named Coast_2 exists for this run, so loading it logs this error.
				// The play cameras and the bike are still set up.
				Assert.Contains("Error: Scene 'Coast_2' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.", Host.Log);
			}
		}
	}
}
