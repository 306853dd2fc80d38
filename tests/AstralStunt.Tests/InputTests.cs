/*
 * Tests the input methods chosen by the saved setting at boot, each on a test section written with
 * TestSection.Write. Saved sets the input and touch modes, then restarts so the game boots with
 * them. Tests drive drags, pointer presses, keys, axes and screen size through Host. They read the
 * bike's InputSteer and InputAccelerate, the player's yaw, the PlayScreen bar sizes and event
 * counts. The last test uses Host.Reset alone, without a GameRun.
 */
using System;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace AstralStunt.Tests
{
	// the input methods (touch, gamepad through Rewired, debug) as the saved setting chooses them at boot, on a section the
	// test writes; the screen's orientation; the input sandbox scripts
	public class InputTests : IDisposable
	{
		const string SteerField = "SteerField";
		const string TapLabel = "TapPanel/TapLabel";

		public void Dispose()
		{
			// xUnit disposes the class after each test, so the section written at a test's start
			// is removed even when the test fails.
			TestSection.Delete();
		}

		static ILocomotion Bike
		{
			get { return PlayerManager.player.locomotion; }
		}

		static float Yaw
		{
			// Riding straight keeps this at 90, which the tests use as the starting heading.
			get { return PlayerManager.player.playerTransform.eulerAngles.y; }
		}

		// the PlayScreen's bar of that name: its width (steer bars) or height (acceleration bars)
		static Vector2 Bar(string name)
		{
			return ((RectTransform)GameObject.Find(name).transform).sizeDelta;
		}

		// starts again on these saved settings
		static void Saved(GameRun run, InputManager.InputType input, InputMethod_UI.UIControlMode touch = InputMethod_UI.UIControlMode.DirectClick)
		{
			SaveManager.Settings.Current.input_Mode = input;
			SaveManager.Settings.Current.inputUI_Mode = touch;
			// The settings are changed before Restart, so the next boot reads them.
			run.Restart();
		}

		[Fact]
		public void TouchInConstantModesSteersByTheDragWidthAndTheHoldButtonsAccelerateAndBrakeEscapeAndReturnAreBackAndEnter()
		{
			TestSection.Write("Coast_1", "Bay", finish: 100f);
			// For the same rightward drag, Constant (sign -1) and ConstantInverse (+1) steer in
			// opposite directions.
			foreach (float sign in new[] { -1f, 1f })
			{
				using (var run = new GameRun())
				{
					Saved(run, InputManager.InputType.TouchOrMouse, sign < 0f ? InputMethod_UI.UIControlMode.Constant : InputMethod_UI.UIControlMode.ConstantInverse);
					Transform input = InputManager.input.transform;
					Assert.Same(UIManager.MainCanvas.transform, input.parent);
					// The input object is expected on the main canvas at sibling index 2.
					Assert.Equal(2, input.GetSiblingIndex());
					int back = 0, enter = 0;
					EventManager.AddListener(EventCollection.ButtonBack, () => back++);
					EventManager.AddListener(EventCollection.ButtonEnter, () => enter++);
					Host.PressKey(KeyCode.Return);
					Host.PressKey(KeyCode.KeypadEnter);
					Host.PressKey(KeyCode.Escape);
					// Return and KeypadEnter both count as ButtonEnter; Escape counts as
					// ButtonBack.
					Assert.Equal(2, enter);
					Assert.Equal(1, back);

					run.EnterSection();
					Host.Drag(SteerField, new Vector2(10f, 0f));
					// The two drags add up to 200 px to the right.
					Host.Drag(SteerField, new Vector2(190f, 0f));
					run.Wait(1f);
					Assert.Null(run.Shown(TapLabel));
					// 200 of the field's 768 pixels
					Assert.Equal(sign * 200f / 768f, Bike.InputSteer, 3);
					// Bar width is steer times 49: 200/768 is about 0.260, and 0.260 × 49 is about
					// 12.76. In Constant mode the bar is on the left.
					Assert.Equal(200f / 768f * 49f, Bar(sign < 0f ? "SteerLeft" : "SteerRight").x, 0.1f);
					// Constant mode ends with yaw below 85, and the inverse mode above 95.
					Assert.True(sign * (Yaw - 90f) > 5f, "turned: " + Yaw);
					Host.PointerUp(SteerField);
					Host.PointerDown("AccelerateButton");
					run.Wait(1f);
					Assert.Equal(0f, Bike.InputSteer, 3);
					// the button rises by half a second; the input follows it and adds 0.01
					Assert.InRange(Bike.InputAccelerate, 0.45f, 0.51f);
					// Bar height is accelerate times 43; for example 0.48 gives about 20.6.
					Assert.Equal(Bike.InputAccelerate * 43f, Bar("AccelUp").y, 0.5f);
					Host.PointerUp("AccelerateButton");
					Host.PointerDown("BrakeButton");
					run.Wait(1f);
					// The brake mirrors the accelerate range below zero.
					Assert.InRange(Bike.InputAccelerate, -0.5f, -0.45f);
				}
			}
		}

		[Fact]
		public void TouchInDragModesSteersTowardsTheTouchThroughThePlayCameraWhereTheTouchImagesShow()
		{
			TestSection.Write("Coast_1", "Bay", finish: 100f);
			foreach (var mode in new[] { InputMethod_UI.UIControlMode.DragTouchCentered, InputMethod_UI.UIControlMode.DragPlayerCentered })
			{
				using (var run = new GameRun())
				{
					Saved(run, InputManager.InputType.TouchOrMouse, mode);
					run.EnterSection();
					Image touch = GameObject.Find("TouchImage").GetComponent<Image>();
					// The touch image stays hidden until a touch begins.
					Assert.False(touch.enabled);
					// from the field's middle (640, 180) 10 pixels, a frame, then 190 more to the right
					Host.Drag(SteerField, new Vector2(10f, 0f));
					// The frame between the drags makes the touch-centered start 640 + 10 = 650,
					// while the finger ends at 640 + 200 = 840.
					Host.Frame();
					Host.Drag(SteerField, new Vector2(190f, 0f));
					run.Wait(0.5f);
					Assert.Null(run.Shown(TapLabel));
					Assert.InRange(Bike.InputSteer, 0.2f, 0.9f);
					Assert.Equal(Bike.InputSteer * 49f, Bar("SteerRight").x, 0.5f);
					Assert.Equal(0f, Bike.InputAccelerate);
					Assert.True(Yaw > 95f, "turned right: " + Yaw);
					Assert.True(touch.enabled);
					// where the touch began (relative) or where the finger is
					Assert.Equal(mode == InputMethod_UI.UIControlMode.DragTouchCentered ? 650f : 840f, touch.rectTransform.anchoredPosition.x);
					Assert.Equal(180f, touch.rectTransform.anchoredPosition.y);

					// 400 px back puts the finger at 440, left of the middle, so steering turns
					// left.
					Host.Drag(SteerField, new Vector2(-400f, 0f));
					run.Wait(0.5f);
					Assert.InRange(Bike.InputSteer, -0.9f, -0.2f);
					Assert.Equal(-Bike.InputSteer * 49f, Bar("SteerLeft").x, 0.5f);
					Host.PointerUp(SteerField);
					run.Wait(0.5f);
					Assert.Equal(0f, Bike.InputSteer, 3);
					// Releasing zeroes the steering and hides the touch image.
					Assert.False(touch.enabled);
				}
			}
		}

		[Fact]
		public void GamepadGivesBackAndEnterInTheMenuAndSteersAcceleratesJumpsAndPausesInPlay()
		{
			TestSection.Write("Coast_1", "Bay", finish: 100f);
			using (var run = new GameRun())
			{
				Saved(run, InputManager.InputType.Controller);
				Assert.IsType<InputMethod_Gamepad>(InputManager.input);
				// Choosing Controller brings up the Rewired input manager object.
				Assert.NotNull(GameObject.Find("RewiredInputManager(Clone)"));
				int back = 0, enter = 0, pause = 0;
				EventManager.AddListener(EventCollection.ButtonBack, () => back++);
				EventManager.AddListener(EventCollection.ButtonEnter, () => enter++);
				EventManager.AddListener(EventCollection.Input_Pause, () => pause++);
				run.ToMainMenu();
				Assert.Equal("Workshop", run.Shown("WorkshopButton/Label"));
				Host.PressKey(KeyCode.Escape);
				// The one Enter is the Return that ToMainMenu pressed to skip the splash screen.
				Assert.Equal(1, enter);
				Assert.Equal(1, back);

				run.EnterSection();
				Host.SetAxis("Vertical", 1f);
				run.Wait(1f);
				Assert.Null(run.Shown(TapLabel));
				Assert.Equal(0f, Bike.InputSteer, 3);
				Assert.InRange(Bike.InputAccelerate, 0.99f, 1f);
				// At full throttle the bike moves more than 3 units along x in a second and keeps
				// its heading.
				Assert.True(PlayerManager.player.playerTransform.position.x > 3f);
				Assert.Equal(90f, Yaw, 1);
				// the menu's map is off in play
				Host.PressKey(KeyCode.Return);
				Assert.Equal(2, enter);
				// In play, Return still counts as ButtonEnter and raises no pause.
				Assert.Equal(0, pause);
				// the stick to the camera's right
				Host.SetAxis("Vertical", 0f);
				Host.SetAxis("Horizontal", 1f);
				run.Wait(0.5f);
				Assert.InRange(Bike.InputSteer, 0.5f, 1f);
				Assert.True(Yaw > 95f, "turned right: " + Yaw);
				Host.SetAxis("Horizontal", 0f);
				Host.PressKey(KeyCode.Space);
				run.Wait(0.1f);
				// Space lifts the bike above 0.2 within 0.1 s.
				Assert.True(PlayerManager.player.playerTransform.position.y > 0.2f, "jumped");
				Host.PressKey(KeyCode.Escape);
				run.Wait(1f);
				// Escape in play raises Input_Pause, not ButtonBack, so back stays 1 and the pause
				// menu shows Resume.
				Assert.Equal(1, pause);
				Assert.Equal("Resume", run.Shown("Resume/Label"));
				Assert.Equal(1, back);
			}
		}

		[Fact]
		public void DebugInputStartsTheRunByItselfAndRidesStraightAtHalfThrottle()
		{
			// The 15-unit finish is short enough to reach within six seconds at half throttle.
			TestSection.Write("Coast_1", "Bay", finish: 15f);
			using (var run = new GameRun())
			{
				Saved(run, InputManager.InputType.Debug);
				Assert.IsType<InputMethod_Debug>(InputManager.input);
				int restart = 0;
				EventManager.AddListener(EventCollection.Input_RestartSection, () => restart++);
				// the section is loaded and ready within a few frames of the second that EnterSection waits
				run.EnterSection();
				Assert.Null(run.Shown(TapLabel));
				// The track time is expected between 0.5 and 0.75 s.
				Assert.InRange(GameTime.trackTime, 0.5f, 0.75f);
				Assert.Equal(0.5f, Bike.InputAccelerate);
				Assert.Equal(0f, Bike.InputSteer);
				run.Wait(6f);
				Assert.Equal("Continue", run.Shown(TapLabel));
				Assert.Equal(90f, Yaw, 1);
				// Reaching the finish raised Input_RestartSection once.
				Assert.Equal(1, restart);

				// a restart from the pause doesn't leave the section restarting on that event at the next finish
				run.Press("PlayScreen(Clone)/MenuButton");
				run.Wait(1f);
				run.Press("Restart");
				run.Wait(6f);
				// The count goes from 1 to 3, one for the Restart press and one for the next
				// finish, with no extra.
				Assert.Equal(3, restart);
				Assert.Equal("Continue", run.Shown(TapLabel));
			}
		}

		[Fact]
		public void TurningTheScreenRaisesTheOrientationChangeAndTheMenuEffectQuadTakesItsShape()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				int changes = 0;
				EventManager.AddListener(EventCollection.ChangeDeviceOrientation, () => changes++);
				Transform quad = CameraManager.menuCamera.GetComponentInChildren<FullscreenEffectQuad>().transform;
				// The boot screen is landscape, so the quad takes a 16:9 shape.
				Assert.Equal(16f / 9f, quad.localScale.x / quad.localScale.y, 3);
				Host.SetScreen(720, 1280);
				run.Wait(0.3f);
				// Turning to 720 by 1280 raises one ChangeDeviceOrientation, and the quad turns to
				// 9:16.
				Assert.Equal(1, changes);
				Assert.False(DeviceOrientationInfo.isLandscape);
				Assert.Equal(new Vector2(720f, 1280f), DeviceOrientationInfo.screenResolution);
				Assert.Equal(9f / 16f, quad.localScale.x / quad.localScale.y, 3);
				Host.SetScreen(1280, 720);
				run.Wait(0.3f);
				Assert.Equal(2, changes);
				Assert.True(DeviceOrientationInfo.isLandscape);
			}
		}

		[Fact]
		public void DoubleClickOnAnEventDispatcherRaisesItsEventOnce()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				int route = 0;
				EventManager.AddListener(EventCollection.Input_EnterRoute, () => route++);
				run.Press("RouteArea");
				run.Wait(0.2f);
				run.Press("RouteArea");
				// The second press 0.2 s after the first raises no second Input_EnterRoute.
				Assert.Equal(1, route);
			}
		}

		[Fact]
		public void SandboxJoystickDrivesAnimatorFloatsAndRewireTestDrawsTheTurnAxes()
		{
			// No GameRun is used, so there is no Game and no data folder, only a reset Host.
			Host.Reset();
			var go = new GameObject("Rider");
			var animator = go.AddComponent<Animator>();
			go.AddComponent<Joystick2Anim>();
			new GameObject("Rewire").AddComponent<RewireTest01>();
			Host.SetAxis("Horizontal", 0.5f);
			Host.SetAxis("Vertical", -1f);
			Host.Frame();
			// GetFloat is reached by reflection because it is non-public on this Animator.
			MethodInfo getFloat = typeof(Animator).GetMethod("GetFloat", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal(0.5f, (float)getFloat.Invoke(animator, new object[] { Animator.StringToHash("Steering") }));
			Assert.Equal(-1f, (float)getFloat.Invoke(animator, new object[] { Animator.StringToHash("Acceleration") }));
			Assert.NotNull(GameObject.Find("RewiredInputManager(Clone)"));
			FieldInfo end = typeof(Debug).GetField("s_lineEnd", BindingFlags.Static | BindingFlags.NonPublic);
			// The Debug static s_lineEnd holds the end of the drawn line: Horizontal on x and
			// Vertical on z.
			Assert.Equal(new Vector3(0.5f, 0f, -1f), (Vector3)end.GetValue(null));
		}
	}
}
