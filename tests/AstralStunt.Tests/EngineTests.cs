/*
 * Tests frames, waits, events, restart and saving through the full game, since a GameRun with no
 * boot action adds Game. Waits advance game time in frames, so the time checks use ranges or
 * moments well past the deadline.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AstralStunt.Tests
{
	// the stand-in's frames, coroutines and saving, shown through the game's own code
	public class EngineTests
	{
		[Fact]
		public void TweenRunsFromStartToEndOverFramesAndCallsItsCompletion()
		{
			using (var run = new GameRun())
			{
				var values = new List<float>();
				bool completed = false;
				// The tween runs from 2 to 4 over 0.5 s; halfway, at 0.25 s, about 3 is expected,
				// and the range allows for frame steps and the curve.
				TweenController.StartTween(2f, 4f, 0.5f, values.Add, () => completed = true);
				run.Wait(0.25f);
				Assert.False(completed);
				Assert.InRange(values.Last(), 2.5f, 3.5f);
				// 0.25 + 0.3 = 0.55 s, past the 0.5 s end.
				run.Wait(0.3f);
				Assert.True(completed);
				Assert.Equal(4f, values.Last());
				Assert.True(values.SequenceEqual(values.OrderBy(v => v)), "the tween only rises");
			}
		}

		[Fact]
		public void DelayedCallFiresAfterItsDelayAndPauseFadesTheGameTimeScale()
		{
			using (var run = new GameRun())
			{
				bool called = false;
				GameTime.CallDelayed(() => called = true, 0.5f);
				// The call fires between 0.4 s and 0.6 s, just after its 0.5 s delay.
				run.Wait(0.4f);
				Assert.False(called);
				run.Wait(0.2f);
				Assert.True(called);

				GameTime.Pause();
				run.Wait(0.5f);
				Assert.False(GameTime.playing);
				// Within 0.5 s the pause fades the scale to near zero, not straight to 0.
				Assert.True(GameTime.TimeScale < 0.001f);
				GameTime.Play();
				run.Wait(0.5f);
				Assert.Equal(1f, GameTime.TimeScale);
			}
		}

		[Fact]
		public void GameTimeFadeStartedByNameIsStoppedByNameWhenTheModeChangesAgain()
		{
			using (var run = new GameRun())
			{
				int played = 0;
				EventManager.AddListener(EventCollection.TimePlay, () => played++);
				GameTime.Pause();
				run.Wait(0.5f);
				GameTime.Play();
				// Only 0.05 s of play passes before the second Pause; the test expects no TimePlay
				// event and the scale to end near zero.
				run.Wait(0.05f);
				GameTime.Pause();
				run.Wait(1f);
				Assert.Equal(0, played);
				Assert.True(GameTime.TimeScale < 0.001f);
			}
		}

		[Fact]
		public void ValueSavedThroughSaveManagerIsReadFromTheFileOnTheNextStart()
		{
			using (var run = new GameRun())
			{
				DriverParameter driver = PlayerManager.player.driverParams;
				driver.name = "Ada";
				driver.fame = 7;
				SaveManager.Driver.Save(driver);
				// Restart boots Game again on the same DataPath; NotSame shows the driver was
				// built anew from the saved file.
				run.Restart();
				Assert.NotSame(driver, PlayerManager.player.driverParams);
				Assert.Equal("Ada", PlayerManager.player.driverParams.name);
				Assert.Equal(7, PlayerManager.player.driverParams.fame);
			}
		}

		[Fact]
		public void EventManagerAllowsFiveEventsAFrameAndThrowsOnTheSixth()
		{
			using (var run = new GameRun())
			{
				// The wait lets the boot frames' events pass before the count starts.
				run.Wait(0.1f);
				for (int i = 0; i < 5; i++)
				{
					EventManager.TriggerEvent(EventCollection.InputOk);
				}
				Assert.Throws<System.StackOverflowException>(() => EventManager.TriggerEvent(EventCollection.InputOk));
				// After a frame the count starts over, and five more triggers pass.
				StandIn.Host.Frame();
				for (int i = 0; i < 5; i++)
				{
					EventManager.TriggerEvent(EventCollection.InputOk);
				}
			}
		}
	}
}
