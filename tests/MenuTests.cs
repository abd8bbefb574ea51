/*
 * Checks the main menu scene by feeding Session the same tap, key and wait commands a player would
 * give, then reading the menu manager's fields, PlayerPrefs and the Engine's sound and draw logs.
 * Each test starts with Play.Menu, which resets the engine and leaves the menu on its splash
 * screen. Most tests then tap past the splash and walk through main, options, credits, exit and
 * level screens. The tests cover buying levels with points, how long an unlock is kept, the point
 * and time records in PlayerPrefs, and the loading texture.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Tapping anywhere leaves the splash, as the first test shows, so the point (900, 600) does
	/// not matter.
	/// </summary>
	static MainMenuManager MainMenu()
	{
		MainMenuManager m = Play.Menu();
		Session.Run("tap 900 600");
		return m;
	}

	[Fact]
	public void SplashLeavesForTheMainMenuOnAnyTouch()
	{
		MainMenuManager m = Play.Menu();
		Assert.True(m.SplashScreenHolder.gameObject.activeSelf);
		Session.Run("tap 900 600");
		Assert.Equal(CurrentMenu.MainMenu, m.currentMenu);
		Assert.True(m.MainMenuHolder.gameObject.activeSelf);
		Assert.False(m.SplashScreenHolder.gameObject.activeSelf);
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndBackButtonsReturn()
	{
		MainMenuManager m = MainMenu();
		Play.Tap(m.optionsBttn);
		Assert.True(m.OptionsMenuHolder.gameObject.activeSelf);
		Assert.False(m.MainMenuHolder.gameObject.activeSelf);
		Play.Tap(m.optionsBackBttn);
		Play.Tap(m.creditsBttn);
		Assert.True(m.CreditMenuHolder.gameObject.activeSelf);
		Play.Tap(m.creditsBack);
		Play.Tap(m.startBttn);
		Assert.True(m.LevelMenuHolder.gameObject.activeSelf);
		Play.Tap(m.backBttn);
		Assert.True(m.MainMenuHolder.gameObject.activeSelf);
		// At least one of the taps above must have played the menu click sound.
		Assert.Contains("menuClick", Engine.sounds);
	}

	[Fact]
	public void ExitMenuDeclinesConfirmsAndHeldEscapeForcesIt()
	{
		MainMenuManager m = MainMenu();
		Play.Tap(m.exitBttn);
		Assert.True(m.ExitMenuHolder.gameObject.activeSelf);
		Play.Tap(m.declineQuitBttn);
		Assert.Equal(CurrentMenu.MainMenu, m.currentMenu);
		// Escape opens the confirmation screen instead of quitting, so quit stays false until the
		// confirm button is tapped.
		Session.Run("key Escape");
		Assert.True(m.ExitMenuHolder.gameObject.activeSelf);
		Assert.False(Engine.quit);
		Play.Tap(m.confirmQuitBttn);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LevelTwoIsBoughtWithPointsStaysUnlockedAfterAReloadAndBeginLoadsIt()
	{
		MainMenuManager m = MainMenu();
		Play.Tap(m.startBttn);
		Assert.Equal("Current Balance: $0", m.currentBalance.text);
		Session.Run("key Backspace");
		// The 0.1 s wait comes before the balance label is read, and by then it shows the 5000
		// points that Backspace added.
		Session.Run("wait 0.1");
		Assert.Equal("Current Balance: $5000", m.currentBalance.text);
		Play.Tap(m.level02Bttn);
		// Level 2 costs 2500, so 5000 becomes 2500. The texture and the PlayerPrefs flag below
		// show the unlock.
		Assert.Equal("Current Balance: $2500", m.currentBalance.text);
		Assert.Equal("PH_hallway", m.currentMap);
		Assert.True(m.levelHighlight02.gameObject.activeSelf);
		Assert.Equal("Level02", m.level02Bttn.texture.name);
		Assert.Equal(1, PlayerPrefs.GetInt("level02Unlocked"));

		// Reloading the scene leaves the old manager reference stale, so a new one is found after
		// a frame. Selecting level 2 again costs nothing, because the balance stays at 2500.
		Application.LoadLevel("MainMenuScene");
		Session.Frame();
		m = Play.Find<MainMenuManager>();
		Session.Run("tap 900 600");
		Play.Tap(m.startBttn);
		Play.Tap(m.level02Bttn);
		Assert.Equal("Current Balance: $2500", m.currentBalance.text);
		Assert.Equal("PH_hallway", m.currentMap);
		Play.Tap(m.beginBttn);
		Assert.Equal("PH_hallway", Application.loadedLevelName);
	}

	[Fact]
	public void PurchaseRefusedForWantOfPointsOnlyPlaysTheSound()
	{
		MainMenuManager m = MainMenu();
		Play.Tap(m.startBttn);
		Engine.sounds.Clear();
		Play.Tap(m.level03Bttn);
		// With $0 the purchase fails, so the map stays PH_ATRIUM, which is also what begin loads
		// without any selection. Because the sounds were cleared just before, only the click from
		// this tap is recorded.
		Assert.Equal("PH_ATRIUM", m.currentMap);
		Assert.False(m.levelHighlight03.gameObject.activeSelf);
		Assert.Equal("Level03Locked", m.level03Bttn.texture.name);
		Assert.Equal(new[] { "menuClick" }, Engine.sounds);
	}

	[Fact]
	public void UnlockIsSavedOnlyWhileTheLevelMenuShows()
	{
		MainMenuManager m = MainMenu();
		Play.Tap(m.startBttn);
		PlayerPointsController.instance.AddPlayerPoints(2500);
		Session.Run("wait 0.1");
		// Level 2 and back touched in one frame: the purchase is made, but the menu has left.
		Engine.touches = new[] {
			new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(640, 500) },
			new Touch { fingerId = 1, phase = TouchPhase.Began, position = new Vector2(140, 70) } };
		// One frame with both touches: the points drop from 2500 to 0 and are saved, but no unlock
		// key is written until the level menu is shown again by tapping start.
		Engine.Frame(1 / 60f);
		Session.Run("wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("Player Points"));
		Assert.False(PlayerPrefs.HasKey("level02Unlocked"));
		Play.Tap(m.startBttn);
		Assert.Equal(1, PlayerPrefs.GetInt("level02Unlocked"));
	}

	[Fact]
	public void LevelFourOnPageTwoBecomesTheMap()
	{
		MainMenuManager m = MainMenu();
		Play.Tap(m.startBttn);
		PlayerPointsController.instance.AddPlayerPoints(2500);
		Session.Run("wait 0.1");
		Play.Tap(m.level02Bttn);
		Play.Tap(m.forwardBttn);
		Assert.True(m.levelSet02.gameObject.activeSelf);
		Assert.False(m.levelSet01.gameObject.activeSelf);
		// On page two, selecting level 4 lights the first highlight slot.
		Play.Tap(m.level04Bttn);
		Assert.True(m.levelHighlight01.gameObject.activeSelf);
		Assert.Equal("PH_ATRIUM", m.currentMap);
		Play.Tap(m.backwardBttn);
		Assert.True(m.levelSet01.gameObject.activeSelf);
		Play.Tap(m.level02Bttn);
		Assert.Equal("PH_hallway", m.currentMap);
	}

	[Fact]
	public void BackspaceAddsFiveThousandPoints()
	{
		Play.Menu();
		Session.Run("key Backspace");
		Session.Run("wait 0.1");
		Assert.Equal(5000, PlayerPointsController.instance.playerPoints);
		Assert.Equal(5000, PlayerPrefs.GetInt("Player Points"));
	}

	[Fact]
	public void SubtractingPointsNeverGoesBelowZero()
	{
		Play.Menu();
		PlayerPointsController.instance.AddPlayerPoints(2000);
		// 2000 minus 3000 is clamped, so 0 is stored instead of -1000.
		PlayerPointsController.instance.SubtractPlayerPoints(3000);
		Assert.Equal(0, PlayerPrefs.GetInt("Player Points"));
	}

	[Fact]
	public void CompareLevelTimeKeepsTheHighest()
	{
		Play.Menu();
		PlayerPointsController.instance.CompareLevelTime(30);
		PlayerPointsController.instance.CompareLevelTime(20);
		Assert.Equal(30, PlayerPrefs.GetFloat("Highest Time"));
	}

	[Fact]
	public void LoadingTextureCoversTheScreenWhileALevelLoads()
	{
		MainMenuManager m = MainMenu();
		Play.Tap(m.startBttn);
		// Down presses without a release. One frame later the level has loaded and the full
		// 1280x720 loading texture is drawn, and by the next frame it is gone.
		Play.Down(m.beginBttn);
		Session.Frame();
		Assert.Equal("PH_ATRIUM", Application.loadedLevelName);
		Assert.Contains("draw Loading [0, 0, 1280, 720]", Engine.drawn);
		Session.Frame();
		Assert.DoesNotContain("draw Loading [0, 0, 1280, 720]", Engine.drawn);
	}
}
