/*
 * These xunit tests each open a GameRun, whose optional boot callback sets up the scene, and drive
 * it with Wait, Host.Frame, key presses and button presses. They then check values collected by
 * tween listeners, or read back from transforms and images. Every run is disposed when its using
 * block ends, so each test starts from a fresh scene.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using Tween;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace AstralStunt.Tests
{
	// TweenController's transitions and cancelling, the UI animations in the menus, and TweenTester's keys
	public class TweenTests
	{
		[Fact]
		public void EachTransitionShapesTheWayFromStartToEnd()
		{
			// the value halfway through a tween from 0 to 1: Anticipate first goes back, Overshoot goes past the end
			var halfway = new Dictionary<TweenTransition.Transition, float>
			{
				{ TweenTransition.Linear, 0.5f }, { TweenTransition.EaseIn, 0.25f }, { TweenTransition.EaseOut, 0.75f },
				{ TweenTransition.EaseBoth, 0.5f }, { TweenTransition.Anticipate, -0.1889f }, { TweenTransition.Overshoot, 1.1889f },
				{ TweenTransition.AnticipateAndEaseOut, 0.0667f }, { TweenTransition.EaseBothDouble, 0.5f }
			};
			using (var run = new GameRun(boot => { }))
			{
				var values = halfway.Keys.Select(transition =>
				{
					// one list per transition, filled by the listener StartTween calls with each
					// new value
					var list = new List<float>();
					TweenController.StartTween(0f, 1f, 1f, list.Add, transition);
					return list;
				}).ToList();
				// a little over the one-second tween, so every tween has reached its end
				run.Wait(1.1f);
				int i = 0;
				foreach (float half in halfway.Values)
				{
					// a value a frame, the first one frame on
					Assert.Equal(half, values[i][29], 3);
					// whatever its shape on the way, each transition lands exactly on the end
					// value
					Assert.Equal(1f, values[i++].Last());
				}
			}
		}

		[Fact]
		public void CancelledTweenStopsWhereItIsWithoutItsCompletionWhileAnotherRunsOn()
		{
			using (var run = new GameRun(boot => { }))
			{
				var values = new List<float>();
				var other = new List<float>();
				bool completed = false;
				// the completion callback only sets the flag, so the flag shows whether completion
				// ever ran
				TweenID id = TweenController.StartTween(0f, 10f, 1f, values.Add, () => completed = true);
				TweenController.StartTween(0f, 1f, 1f, other.Add);
				// a twin of the other (same start, end and listener, longer) cancelled at once leaves the other running
				TweenController.CancelTween(TweenController.StartTween(0f, 1f, 2f, other.Add));
				run.Wait(0.5f);
				TweenController.CancelTween(id);
				int count = values.Count;
				run.Wait(1f);
				Assert.Equal(count, values.Count);
				// cancelled halfway through a 0 to 10 tween, so the last value sits near 5
				Assert.InRange(values.Last(), 4.5f, 5.5f);
				Assert.False(completed);
				// the other tween shares its listener with the cancelled twin yet still reaches
				// its end
				Assert.Equal(1f, other.Last());
			}
		}

		[Fact]
		public void MenuButtonsSlideInAndOutTheSettingsBackgroundFadesAndSectionPointsScale()
		{
			using (var run = new GameRun())
			{
				run.Wait(0.1f);
				Host.PressKey(KeyCode.Return);
				var workshop = (RectTransform)GameObject.Find("WorkshopButton").transform;
				Assert.Equal(-180f, workshop.anchoredPosition.x, 3);
				float farthest = -180f;
				// two seconds of frames; the maximum catches the overshoot beyond the resting 120
				for (int frame = 0; frame < 120; frame++)
				{
					Host.Frame();
					farthest = Mathf.Max(farthest, workshop.anchoredPosition.x);
				}
				Assert.True(farthest > 130f, "slides in past its place: " + farthest);
				Assert.Equal(120f, workshop.anchoredPosition.x, 3);

				run.Press("SettingsButton");
				run.Wait(1f);
				// opening settings slides the button back out to its hidden -180
				Assert.Equal(-180f, workshop.anchoredPosition.x, 3);
				Image background = GameObject.Find("Background").GetComponent<Image>();
				Assert.Equal(0.8f, background.color.a, 3);
				run.Press("CloseButton");
				run.Wait(0.4f);
				// 0.4 s into fading the background from 0.8, so its alpha is partway down
				Assert.InRange(background.color.a, 0.2f, 0.7f);
				run.Wait(0.6f);
				Assert.Equal(0f, background.color.a);

				run.Press("RouteArea");
				run.Wait(1.5f);
				var points = Object.FindObjectsOfType<UIAnim_Scale>().Select(point => point.transform).ToList();
				// the route area shows exactly two scaling points
				Assert.Equal(2, points.Count);
				Assert.All(points, point => Assert.Equal(Vector3.one, point.localScale));
				run.Press("CloseButton");
				run.Wait(0.5f);
				Assert.All(points, point => Assert.Equal(Vector3.zero, point.localScale));
			}
		}

		[Fact]
		public void TweenTesterKeysOneToSixTweenItsHeightFromMinusTwoToTwo()
		{
			// y above its place after one second of the two: Linear, EaseIn, EaseOut, EaseBoth, Overshoot, Anticipate
			float[] halfway = { 0f, -1f, 1f, 0f, 2.7556f, -2.7556f };
			for (int i = 0; i < 6; i++)
			{
				// a fresh run per key, so the tester always starts at y 5
				using (var run = new GameRun(boot => { boot.transform.position = new Vector3(1f, 5f, 0f); boot.AddComponent<TweenTester>(); }))
				{
					Transform tester = Object.FindObjectOfType<TweenTester>().transform;
					// Alpha1 + i picks keys 1 to 6 in turn
					Host.PressKey(KeyCode.Alpha1 + i);
					run.Wait(59f / 60f);
					// for example, EaseIn at y 5 - 1 = 4 when halfway
					Assert.Equal(5f + halfway[i], tester.position.y, 3);
					run.Wait(1.1f);
					// every key ends the tween at +2, y 7
					Assert.Equal(new Vector3(1f, 7f, 0f), tester.position);
				}
			}
		}
	}
}
