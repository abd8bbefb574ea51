/*
 * Level tests drive a full level built by Play.Level. They feed scripted touch input through
 * Session.Run as strings such as "down id x y", "move id x y", "wait seconds" and "up id", step
 * single frames with Session.Frame, and tap HUD elements with Play.Tap. Results are checked
 * through HUD text, the player's transform, weapon ammo, saved player points, the sound names kept
 * in Engine.sounds and the draw calls kept in Engine.drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static TouchInputControls Touch { get { return Play.Find<TouchInputControls>(); } }

	[Fact]
	public void HudShowsAmmoWeaponHealthAndPoints()
	{
		Play.Level();
		Assert.Equal("25 / 100", Touch.weaponAmmoHUD.text);
		Assert.Equal("Rifle", Touch.weaponNameHUD.text);
		Assert.Equal("100+", Touch.playerHealth.text);
		Assert.Equal("$0", Touch.playerPoints.text);
	}

	[Fact]
	public void MovePadWalksThePlayerAndRightDragTurnsTheView()
	{
		SurvivorController s = Play.Level();
		Session.Run("down 0 300 300");
		// The move pad outline is a 128 by 128 square centred on the touch: 300 - 64 = 236 on both
		// axes.
		Assert.Equal(new Rect(236, 236, 128, 128), Touch.moveOutline.GetScreenRect());
		Session.Run("move 0 300 400");
		Session.Run("wait 1");
		Session.Run("up 0");
		// Holding the pad 100 pixels forward for one second walks the player between 3 and 4 units
		// along z, and the height stays 0 because the stub controller treats y = 0 as ground.
		Assert.InRange(s.transform.position.z, 3f, 4f);
		Assert.Equal(0, s.transform.position.y);
		Session.Run("down 1 900 300");
		Session.Run("move 1 930 300");
		Session.Run("wait 1");
		Vector3 facing = s.transform.forward;
		Session.Run("wait 1");
		Session.Run("up 1");
		Assert.NotEqual(0, s.transform.rotation.eulerAngles.y);
		// The first second of a held right drag turns the view, but once the finger stays still
		// the facing changes by under 0.01, so turning follows the drag's movement, not its held
		// offset.
		Assert.True((s.transform.forward - facing).magnitude < 0.01f);
	}

	[Fact]
	public void HoldingShootFiresAtTheWeaponsRateAndAWallHitLeavesADecal()
	{
		SurvivorController s = Play.Level();
		Play.Down(Touch.shootButton);
		Session.Frame();
		Assert.True(s.currentWeapon.muzzleFlash.activeSelf);
		Session.Run("wait 0.5");
		Session.Run("up 0");
		// Half a second of holding fires between 5 and 7 rounds, leaving room for frame timing at
		// the weapon's rate.
		Assert.InRange(25 - s.currentWeapon.currentMagazine, 5, 7);
		Assert.Contains("RifleFire", Engine.sounds);
		DestroyObjectTimer[] left = Object.FindObjectsOfType<DestroyObjectTimer>();
		Assert.Contains(left, d => d.name == "Decal(Clone)" && d.transform.position.z > 24 && d.transform.position.z < 26);
		Assert.Contains(left, d => d.name == "HitParticle(Clone)");
	}

	[Fact]
	public void BodyHitDamagesTheInfectedAndAHeadHitKillsIt()
	{
		SurvivorController s = Play.Level();
		InfectedController body = Play.Infected(0, 0, 8);
		Play.Tap(Touch.shootButton);
		Assert.Equal(90, body.infectedHealth);
		Assert.Equal(10, PlayerPrefs.GetInt("Player Points"));
		// The hit marker is a 32 by 32 square centred on a 1280 by 720 screen: 640 - 16 = 624 and
		// 360 - 16 = 344.
		Assert.Contains("draw HitMarker [624, 344, 32, 32]", Engine.drawn);
		Assert.Contains(Object.FindObjectsOfType<DestroyObjectTimer>(), d => d.name == "Blood(Clone)");
		Session.Run("wait 0.5");
		Assert.Equal("$10", Touch.playerPoints.text);

		Object.Destroy(body.gameObject);
		InfectedController head = Play.Infected(0, -0.25f, 8);
		Play.Tap(Touch.shootButton);
		Assert.True(head.dead);
		// A head kill takes the saved points from 10 to 30, so it is worth 20.
		Assert.Equal(30, PlayerPrefs.GetInt("Player Points"));
		Assert.Equal(Vector3.zero, head.infectedHeadTransform.localScale);
	}

	[Fact]
	public void ReloadRefillsTheMagazineOnceTheAnimationEnds()
	{
		SurvivorController s = Play.Level();
		Play.Down(Touch.shootButton);
		Session.Run("wait 0.3");
		Session.Run("up 0");
		int fired = 25 - s.currentWeapon.currentMagazine;
		Play.Tap(Touch.reloadButton);
		Assert.Contains("RifleReload", Engine.sounds);
		// The magazine is unchanged right after the tap; it is refilled only once the reload
		// animation has run.
		Assert.Equal(25 - fired, s.currentWeapon.currentMagazine);
		Session.Run("wait 1");
		Assert.Equal(25, s.currentWeapon.currentMagazine);
		Assert.Equal(100 - fired, s.currentWeapon.currentExtraAmmo);
	}

	[Fact]
	public void ReloadWithFewerSpareRoundsThanNeededEmptiesTheSpare()
	{
		SurvivorController s = Play.Level();
		s.currentWeapon.currentMagazine = 20;
		s.currentWeapon.currentExtraAmmo = 3;
		Play.Tap(Touch.reloadButton);
		Session.Run("wait 1.1");
		// Only 3 spare rounds exist for the 5 missing, so 20 + 3 = 23 and the spare drops to 0.
		Assert.Equal(23, s.currentWeapon.currentMagazine);
		Assert.Equal(0, s.currentWeapon.currentExtraAmmo);
	}

	[Fact]
	public void EmptyMagazineReloadsByItselfAndWithNoAmmoLeftDryFirePlays()
	{
		SurvivorController s = Play.Level();
		s.currentWeapon.currentMagazine = 1;
		Play.Tap(Touch.shootButton);
		Session.Run("wait 1.1");
		Assert.Equal(25, s.currentWeapon.currentMagazine);
		// Firing the last round starts a reload by itself: 25 rounds are drawn from the 100 spare,
		// leaving 75.
		Assert.Equal(75, s.currentWeapon.currentExtraAmmo);

		s.currentWeapon.currentMagazine = 0;
		s.currentWeapon.currentExtraAmmo = 0;
		Engine.sounds.Clear();
		Play.Tap(Touch.shootButton);
		Assert.Contains("dryFire", Engine.sounds);
		Assert.DoesNotContain("RifleFire", Engine.sounds);
	}

	[Fact]
	public void LogicControllerClampsBothAmmoPools()
	{
		SurvivorController s = Play.Level();
		s.currentWeapon.currentMagazine = 40;
		s.currentWeapon.currentExtraAmmo = 150;
		s.LogicController();
		Assert.Equal(25, s.currentWeapon.currentMagazine);
		Assert.Equal(100, s.currentWeapon.currentExtraAmmo);
		s.currentWeapon.currentMagazine = -2;
		s.currentWeapon.currentExtraAmmo = -5;
		s.LogicController();
		Assert.Equal(0, s.currentWeapon.currentMagazine);
		Assert.Equal(0, s.currentWeapon.currentExtraAmmo);
	}

	[Fact]
	public void TappingTheWeaponNameSwitchesWeapons()
	{
		SurvivorController s = Play.Level();
		Play.Tap(Touch.weaponNameHUD);
		Session.Frame();
		Assert.Equal("Pistol", Touch.weaponNameHUD.text);
		Assert.True(s.WeaponList[1].weaponTransform.gameObject.activeSelf);
		Assert.False(s.WeaponList[0].weaponTransform.gameObject.activeSelf);
		Play.Tap(Touch.weaponNameHUD);
		Session.Frame();
		Assert.Equal("Rifle", Touch.weaponNameHUD.text);
		Assert.True(s.WeaponList[0].weaponTransform.gameObject.activeSelf);

		s.WeaponList[0].currentMagazine = 20;
		s.WeaponList[1].currentMagazine = 5;
		Play.Tap(Touch.reloadButton);
		Play.Tap(Touch.weaponNameHUD);
		Session.Run("wait 1");
		// Switching weapons mid-reload leaves both magazines as they were after the wait, so the
		// reload is not completed.
		Assert.Equal(5, s.WeaponList[1].currentMagazine);
		Assert.Equal(20, s.WeaponList[0].currentMagazine);
	}

	[Fact]
	public void AimEasesToTheScopeAndBackTo60WithTheVignetteDrawn()
	{
		SurvivorController s = Play.Level();
		Play.Tap(Touch.aimButton);
		Session.Run("wait 1");
		Assert.InRange(s.playerCamera.camera.fieldOfView, 40, 40.1f);
		Assert.Contains("draw Vignette [0, 0, 1280, 720]", Engine.drawn);
		Play.Tap(Touch.aimButton);
		Session.Run("wait 1");
		Assert.InRange(s.playerCamera.camera.fieldOfView, 59.9f, 60);
		Assert.DoesNotContain("draw Vignette [0, 0, 1280, 720]", Engine.drawn);
	}

	[Fact]
	public void DamageOverlayThickensAndDeathStopsThePlayer()
	{
		SurvivorController s = Play.Level();
		foreach (int overlays in new[] { 1, 2, 3 })
		{
			s.ApplySurvivorDamage(25);
			Session.Frame();
			// Each 25 damage adds one more damage overlay draw, and the fourth hit, 100 in all,
			// kills the player.
			Assert.Equal(overlays, Engine.drawn.Count(d => d.StartsWith("draw Damage")));
		}
		s.ApplySurvivorDamage(25);
		Session.Frame();
		Assert.False(s.GetComponent<CharacterController>().enabled);
		Assert.False(s.GetComponent<CharacterMotor>().enabled);
		Assert.True(PauseMenuManager.instance.deathScreen);
		Assert.True(PauseMenuManager.instance.gameOver.gameObject.activeSelf);
		Assert.False(PauseMenuManager.instance.resumeButton.gameObject.activeSelf);
	}
}
