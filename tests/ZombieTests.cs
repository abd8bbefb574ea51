/*
 * Checks the single ZombieController in the first level, with GameManager disabled, by moving the
 * player along x and reading the zombie's position, distance and the player's Rigidbody. It covers
 * waking, speed at each distance, the hit with its push, the money dropped on death, and removal
 * past a distance limit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZombieTests
{
	/// <summary>The level without its waves; the zombie stands at x = -15.</summary>
	static ZombieController Level()
	{
		Play.Level();
		GameManager.instance.enabled = false;
		return Play.Find<ZombieController>();
	}

	static void PlayerAt(float x) { SurvivorController.instance.transform.position = new Vector3(x, 0, 0); }

	[Fact]
	public void ZombieWakesRunsInHurtsAndPushesThePlayerAndLeavesMoneyWhenKilled()
	{
		ZombieController z = Level();
		// At 4 units away the zombie stays asleep for 3 s and does not move from x = -15.
		PlayerAt(-11);
		Session.Run("wait 3");
		Assert.False(z.aiActivated);
		Assert.Equal(-15, z.transform.position.x);

		// Frames are stepped, at most 600, until the first hit. It takes 10 health and pushes the
		// player along +x at 115000 to 140000.
		for (int n = 0; n < 600 && SurvivorController.instance.survivorHealth == 100; n++) Session.Frame();
		Assert.True(z.aiActivated);
		Assert.Equal(90, SurvivorController.instance.survivorHealth);
		Assert.InRange(z.playerRigidbody.velocity.x, 50000 * 2.3f, 50000 * 2.8f);
		Assert.True(z.transform.forward.x > 0.99f);
		Session.Run("wait 0.3");
		Assert.InRange(z.playerRigidbody.velocity.z, 14.9f, 15.1f);

		Vector3 at = z.transform.position;
		z.ApplyDamage(100);
		Session.Frame();
		Assert.False(z);
		Transform money = Object.FindObjectsOfType<Transform>().Single(t => t.name == "Money(Clone)");
		// The money appears one unit above the spot where the zombie died.
		Assert.Equal(at + new Vector3(0, 1, 0), money.position);
	}

	[Fact]
	public void ZombieLimpsWalksOrRunsByDistance()
	{
		ZombieController z = Level();
		// After 9 s at 8.5 units away, the zombie moves 0.2 to 0.4 per second. At 6 units it moves
		// 0.4 to 0.6, and from 4 units it closes to between 2 and 2.5 within 0.5 s.
		PlayerAt(-6.5f);
		Session.Run("wait 9");
		float x = z.transform.position.x;
		Session.Run("wait 1");
		Assert.InRange(z.transform.position.x - x, 0.2f, 0.4f);

		PlayerAt(z.transform.position.x + 6);
		Session.Run("wait 0.1");
		x = z.transform.position.x;
		Session.Run("wait 1");
		Assert.InRange(z.transform.position.x - x, 0.4f, 0.6f);

		PlayerAt(z.transform.position.x + 4);
		Session.Run("wait 0.5");
		Assert.InRange(z.distanceToPlayer, 2, 2.5f);
	}

	[Fact]
	public void ZombieBeyondTheDistanceLimitIsRemoved()
	{
		ZombieController z = Level();
		Session.Run("wait 0.1");
		Assert.True(z);
		// At x = 40 the player is 55 units away, and within 0.1 s the zombie is destroyed.
		PlayerAt(40);
		Session.Run("wait 0.1");
		Assert.False(z);
	}
}
