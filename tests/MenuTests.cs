using UnityEngine;
using Xunit;

public class MenuTests
{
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
	public void SubtractingPointsNeverGoesBelowZero()
	{
		Play.Menu();
		PlayerPointsController.instance.AddPlayerPoints(2000);
		PlayerPointsController.instance.SubtractPlayerPoints(3000);
		Assert.Equal(0, PlayerPrefs.GetInt("Player Points"));
	}
}
