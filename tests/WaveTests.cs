/*
 * Checks the infected waves in the first level by advancing Session time and reading GameManager's
 * count and the infected found in the scene. It covers when waves spawn and where, counting each
 * death only once, how the infected chase and hit, the ragdoll and its removal, speed by health,
 * loot rolls fixed by Random.seed, pickups, and the DestroyObjectTimer delays.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests
{
	static InfectedController[] Infected() { return Object.FindObjectsOfType<InfectedController>(); }

	[Fact]
	public void WavesSpawnAfterWaitToWaveAndEachDeathLowersTheCount()
	{
		Play.Level();
		// No infected exist at 4.8 s, and four exist by 5.1 s, each within 0.5 units of an
		// InfectedSpawn point.
		Session.Run("wait 4.8");
		Assert.Empty(Infected());
		Session.Run("wait 0.3");
		Assert.Equal(4, Infected().Length);
		Assert.Equal(4, GameManager.instance.currentInfected);
		Vector3[] points = GameObject.FindGameObjectsWithTag("InfectedSpawn").Select(p => p.transform.position).ToArray();
		Assert.All(Infected(), i => Assert.Contains(points, p => Vector3.Distance(p, i.transform.position) < 0.5f));

		// A head shot counts its death once, and a dead infected counts no more.
		Infected()[0].ApplyDamage(100);
		// Damaging an infected that is already dead leaves the count at 3 instead of 2.
		Infected()[0].ApplyDamage(100);
		Assert.Equal(3, GameManager.instance.currentInfected);
		foreach (InfectedController i in Infected().Skip(1)) i.ApplyDamage(100);
		// Once all four are dead, a new wave of four is counted within 5.2 s.
		Session.Run("wait 5.2");
		Assert.Equal(4, GameManager.instance.currentInfected);
	}

	[Fact]
	public void InfectedChasesHitsOnceASecondAndDiesAsARagdollThatIsRemoved()
	{
		SurvivorController s = Play.Level();
		InfectedController i = Play.Infected(0, 0, 3);
		while (s.survivorHealth == 100) Session.Frame();
		Assert.InRange(i.targetDistance, 0.9f, 1);
		Assert.InRange(s.survivorHealth, 76, 90);
		Assert.Contains(Engine.sounds, n => n.StartsWith("grunt"));
		float health = s.survivorHealth;
		// No second hit comes within 0.9 s, but one has landed by 1.1 s, so hits come once a
		// second.
		Session.Run("wait 0.9");
		Assert.Equal(health, s.survivorHealth);
		Session.Run("wait 0.2");
		Assert.InRange(health - s.survivorHealth, 10, 24);

		i.ApplyDamage(100);
		Assert.False(i.GetComponent<Rigidbody>().isKinematic);
		Assert.False(i.GetComponent<NavMeshAgent>().enabled || i.GetComponent<Animation>().enabled);
		// The kill leaves the extra ammo between 101 and 109.
		Assert.InRange(s.currentWeapon.currentExtraAmmo, 101, 109);
		Assert.Contains("headshot", Engine.sounds);
		Assert.Contains(Object.FindObjectsOfType<DestroyObjectTimer>(), d => d.name == "BloodSpout(Clone)");
		Session.Run("wait 4.9");
		// Here the bool conversion of a Unity object is used: the body still exists at 4.9 s and
		// is destroyed by 5.1 s.
		Assert.True(i);
		Session.Run("wait 0.2");
		Assert.False(i);
	}

	[Fact]
	public void PaceFollowsTheHealthBand()
	{
		Play.Level();
		InfectedController i = Play.Infected(0, 0, 20);
		// At 50 health the infected walks at speed 0.6. After 20 more damage, at 30 health, it
		// limps.
		i.ApplyDamage(50);
		Session.Run("wait 0.1");
		Assert.Equal(InfectedMovementState.Walking, i.infectedMovementState);
		Assert.Equal(0.6f, i.GetComponent<NavMeshAgent>().speed);
		i.ApplyDamage(20);
		Session.Run("wait 0.1");
		Assert.Equal(InfectedMovementState.Limping, i.infectedMovementState);
	}

	[Theory]
	[InlineData(0, "HealthPickup(Clone)")]
	[InlineData(4, "AmmoPickup(Clone)")]
	[InlineData(1, null)]
	public void LootRollLeavesAHealthOrAnAmmoPickupOrNone(int seed, string pickup)
	{
		Play.Level();
		InfectedController i = Play.Infected(0, 0, 20);
		// The seed is set after spawning but before the kill, so the loot roll is repeatable: seed
		// 0 gives health, 4 gives ammo and 1 gives nothing.
		Random.seed = seed;
		i.ApplyDamage(100);
		Assert.Equal(pickup, Object.FindObjectsOfType<ObjectPickup>().Select(p => p.name).SingleOrDefault());
	}

	[Fact]
	public void PickupsGiveHealthOrAmmoPlayTheirSoundAndAreRemoved()
	{
		SurvivorController s = Play.Level();
		InfectedController prefab = GameManager.instance.infectedPrefabs[0].GetComponent<InfectedController>();
		// The pickups are placed 0.5 units ahead on z. Health goes from 50 to between 55 and 69,
		// ammo from 50 to between 55 and 59, and each pickup is destroyed.
		s.survivorHealth = 50;
		GameObject health = (GameObject)Object.Instantiate(prefab.healthPickup, new Vector3(0, 0, 0.5f), Quaternion.identity);
		Session.Run("wait 0.1");
		Assert.InRange(s.survivorHealth, 55, 69);
		Assert.Contains("pickup", Engine.sounds);
		Assert.False(health);

		s.currentWeapon.currentExtraAmmo = 50;
		GameObject ammo = (GameObject)Object.Instantiate(prefab.ammoPickup, new Vector3(0, 0, 0.5f), Quaternion.identity);
		Session.Run("wait 0.1");
		Assert.InRange(s.currentWeapon.currentExtraAmmo, 55, 59);
		Assert.False(ammo);
	}

	[Fact]
	public void DestroyObjectTimerRemovesAfterItsFixedOrRandomDelay()
	{
		SurvivorController s = Play.Level();
		Object decal = Object.Instantiate(s.defaultDecal);
		// Seed 3 fixes the random delay of the blood, so it goes between 0.45 and 1.55 s. The
		// decal's fixed delay ends between 4.9 and 5.1 s in total.
		Random.seed = 3;
		Object blood = Object.Instantiate(s.hitBloodPartical);
		Session.Run("wait 0.45");
		Assert.True(blood);
		Session.Run("wait 1.1");
		Assert.False(blood);
		Session.Run("wait 3.35");
		Assert.True(decal);
		Session.Run("wait 0.2");
		Assert.False(decal);
	}
}
