/*
 * Each test changes something in one GameRun, calls Restart so that the game boots again on the
 * same saved data, and checks the change in the new session. The cases are the settings, a part
 * switched in the workshop, the driver colour saved under a comma-decimal culture, the version
 * compatibility step and a section's best time.
 */
using System.Globalization;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

namespace AstralStunt.Tests
{
	// what one run of the game saves is in force when the game starts again on the same data
	public class SaveTests
	{
		[Fact]
		public void SettingsChosenInOneRunAreInForceInTheNext()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				run.Press("SettingsButton");
				run.Wait(1f);
				run.Press("QualityUp");
				run.Wait(0.5f);
				run.Press("PostFXToggle");
				run.Wait(0.5f);
				run.Press("InputToggle");
				run.Wait(1.5f);
				// The language is set in the saved settings directly, with no menu press. It takes
				// effect after the restart and shows as German workshop texts.
				SaveManager.Settings.Current.language = (int)LocalizationManager.Language.de;

				run.Restart();
				run.ToMainMenu();
				run.Press("SettingsButton");
				run.Wait(1f);
				Assert.Equal("Quality Level:\nBeautiful", run.Shown("QualityLabel"));
				Assert.Equal("Input: Controller", run.Shown("InputLabel"));
				Assert.IsType<InputMethod_Gamepad>(InputManager.input);
				Assert.False(CameraManager.menuCamera.GetComponentInChildren<FullscreenEffectQuad>().GetComponent<Renderer>().enabled);
				run.Press("CloseButton");
				run.Wait(1f);
				run.Press("WorkshopButton");
				run.Wait(2f);
				Assert.Equal("Rahmen", run.Shown("Frame_partSelection/Type"));
				Assert.Equal("Tourenrad", run.Shown("Frame_partSelection/Part"));
			}
		}

		[Fact]
		public void PartSwitchedInTheWorkshopIsOnTheBikeInTheNextRun()
		{
			using (var run = new GameRun())
			{
				run.ToMainMenu();
				run.Press("WorkshopButton");
				run.Wait(2f);
				run.Press("Frame_partSelection/Next");
				run.Wait(0.5f);

				run.Restart();
				Assert.Equal("FR_CROSS", PlayerManager.player.activeVehicleParams.GetPart(0));
				run.ToMainMenu();
				run.Press("WorkshopButton");
				run.Wait(2f);
				Assert.Equal("Cross", run.Shown("Frame_partSelection/Part"));
			}
		}

		[Fact]
		public void DriverSavedWhereTheDecimalSeparatorIsACommaIsTheSameInTheNextRun()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// A clone of the invariant culture that uses "," as the decimal separator, made
			// current for the whole run.
			var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			comma.NumberFormat.NumberDecimalSeparator = ",";
			comma.NumberFormat.NumberGroupSeparator = ".";
			CultureInfo.CurrentCulture = comma;
			try
			{
				using (var run = new GameRun())
				{
					run.ToMainMenu();
					run.Press("WorkshopButton");
					run.Wait(2f);
					// The driver is saved as a string that holds an "sC=" entry.
					Assert.Contains("sC=", PlayerPrefs.GetString("usr_driver", ""));
					run.Restart();
					// The skin colour read back after the restart is exactly the colour that was
					// saved, even though the culture uses a comma for decimals.
					Assert.Equal(new Color(1f, 0.875f, 0.75f, 1f), PlayerManager.player.driverParams.skinColor);
				}
			}
			finally
			{
				// Restores the culture even when an assertion fails, so that other tests keep
				// theirs.
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void SettingsOfAnOlderVersionRunTheCompatibilityStepAndTheSameVersionDoesNot()
		{
			using (var run = new GameRun())
			{
				SaveManager.Settings.Current.input_Mode = InputManager.InputType.Controller;
				run.Restart();
				// A restart on the same version logs no upgrade and keeps the Controller mode.
				Assert.DoesNotContain(Host.Log, line => line.StartsWith("Version upgrade"));
				Assert.Equal(InputManager.InputType.Controller, SaveManager.Settings.Current.input_Mode);

				// the settings as version 0.7.1 saved them
				string prefs = Path.Combine(run.DataPath, "PlayerPrefs.json");
				// The saved version number in the prefs file is lowered from 2 to 1.
				File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("subVn=2", "subVn=1"));
				run.Restart();
				Assert.Contains("Version upgrade 0.1 -> 0.2 - Checking for compatibility...", Host.Log);
				// The compatibility step resets the input to TouchOrMouse with ConstantInverse,
				// replacing the saved Controller mode.
				Assert.Equal(InputManager.InputType.TouchOrMouse, SaveManager.Settings.Current.input_Mode);
				Assert.Equal(InputMethod_UI.UIControlMode.ConstantInverse, SaveManager.Settings.Current.inputUI_Mode);
			}
		}

		[Fact]
		public void BestTimeOfASectionIsTheBestOfTheNextRun()
		{
			TestSection.Write("Coast_1", "Bay", finish: 15f);
			try
			{
				using (var run = new GameRun())
				{
					run.EnterSection();
					Host.PointerDown("AccelerateButton");
					run.Wait(5f);
					Host.PointerUp("AccelerateButton");
					float best = GameTime.trackTime;
					Assert.InRange(best, 2f, 4.5f);

					run.Restart();
					run.EnterSection();
					// The best is shown with one decimal and is followed directly by its colour
					// tag.
					Assert.StartsWith("Time: 0.0\nBest: " + best.ToString("0.0") + "<", run.Shown("LiveTime/TimeLabel"));
				}
			}
			finally
			{
				// This class has no Dispose, so the scene written for this test is removed here.
				TestSection.Delete();
			}
		}
	}
}
