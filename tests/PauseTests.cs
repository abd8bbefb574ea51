/*
 * Checks the in-level pause menu, both its touch buttons and its OnGUI window, after Play.Level
 * has reached the first level. Pausing must set the time scale to zero, switch off look, motor and
 * touch input, and show the buttons. Resuming must undo all of this. Window buttons are found in
 * Engine.drawn by their text and tapped at their logged rectangle.
 */
using UnityEngine;
using Xunit;

public class PauseTests
{
	/// <summary>
	/// This is looked up on every call because retrying reloads the level and replaces the manager.
	/// </summary>
	static PauseMenuManager Pause() { return PauseMenuManager.instance; }

	/// <summary>Taps the OnGUI window button with this text, by the rect it was drawn at.</summary>
	static void TapWindow(string text)
	{
		// Takes the last bracketed "x, y, w, h" of the first matching draw entry and taps 10 px
		// inside its corner. For example, [472, 306, 300, 40] becomes a tap at 482 316. If no
		// button has that text, drawn is null and this throws.
		string drawn = Engine.drawn.Find(d => d.StartsWith("button \"" + text + "\""));
		string[] r = drawn.Substring(drawn.LastIndexOf('[') + 1).TrimEnd(']').Split(',');
		Session.Run("tap " + (float.Parse(r[0]) + 10) + " " + (float.Parse(r[1]) + 10));
	}

	[Fact]
	public void PauseButtonStopsTimeAndSwitchesOffLookMovementAndTouchUntilResumed()
	{
		SurvivorController s = Play.Level();
		Play.Tap(Pause().pauseButton);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Pause().resumeButton.gameObject.activeSelf && Pause().exitButton.gameObject.activeSelf && Pause().retryButton.gameObject.activeSelf);
		Assert.False(Pause().primaryMouseLook.enabled || Pause().secondaryMouseLook.enabled);
		Assert.False(Pause().primaryCharacterMotor.enabled || Pause().primaryFPSInputController.enabled);
		Assert.Contains("button \"Awaken to the Real World\" [472, 306, 300, 40]", Engine.drawn);
		// While paused, tapping the weapon HUD leaves activeWeapon at 0.
		Play.Tap(Play.Find<TouchInputControls>().weaponNameHUD);
		Assert.Equal(0, s.activeWeapon);

		Play.Tap(Pause().resumeButton);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Pause().primaryMouseLook.enabled && Pause().primaryCharacterMotor.enabled);
		Assert.False(Pause().exitButton.gameObject.activeSelf);
	}

	[Fact]
	public void WindowButtonsResumeLoadTheMainMenuAndExit()
	{
		Play.Level();
		Play.Tap(Pause().pauseButton);
		TapWindow("Awaken to the Real World");
		Assert.False(Pause().gamePaused);
		Play.Tap(Pause().pauseButton);
		TapWindow("Exit to Desktop");
		Assert.True(Engine.quit);
		// The quit flag is cleared by hand. The window is still drawn, so the main menu button can
		// be tapped next.
		Engine.quit = false;
		TapWindow("Go to the Main Menu");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void TouchExitLoadsLevelZeroAndRetryReloadsTheLevel()
	{
		Play.Level();
		Play.Tap(Pause().pauseButton);
		PauseMenuManager first = Pause();
		Play.Tap(Pause().retryButton);
		Assert.Equal("PH_ATRIUM", Application.loadedLevelName);
		Assert.NotSame(first, Pause());
		Assert.False(Pause().gamePaused);
		Play.Tap(Pause().pauseButton);
		Play.Tap(Pause().exitButton);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void AfterDeathTheWindowOffersTheHologramWorldAndNoResume()
	{
		SurvivorController s = Play.Level();
		// Taking 100 damage kills the survivor, and one frame lets the window redraw without its
		// resume button.
		s.ApplySurvivorDamage(100);
		Session.Frame();
		Assert.DoesNotContain("button \"Awaken to the Real World\" [472, 306, 300, 40]", Engine.drawn);
		Assert.Single(Engine.drawn, d => d.StartsWith("button \"Go to the Main Menu\""));
		Assert.False(Pause().resumeButton.gameObject.activeSelf);
		TapWindow("Awaken to the Hologram World");
		Assert.Equal("DebugMainScene", Application.loadedLevelName);
	}
}
