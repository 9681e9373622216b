/*
 * Tests RTSWeapon firing modes against a team 1 unit at x 5: hitscan with no damage object, a
 * projectile prefab, and a laser prefab. Gunner builds the battlefield, a shooting dummy at x -5
 * with damage 2, and the target. It then steps one frame before aiming the weapon.
 */
using UnityEngine;
using Xunit;

public class ShotTests : SceneTest
{
	static RTSWeapon Gunner(RTSBullet damageObj, out RTSUnit target)
	{
		Battlefield();
		RTSWeapon weapon = Dummy(0, new Vector3(-5, 0, 0)).gameObject.AddComponent<RTSWeapon>();
		weapon.damage = 2;
		weapon.damageObj = damageObj;
		target = Unit(1, new Vector3(5, 0, 0));
		Engine.Step();
		weapon.SetTarget(target);
		return weapon;
	}

	[Fact]
	public void HitscanWeaponFiresOncePerGunDelay()
	{
		// Passing null as damageObj gives hitscan fire.
		RTSWeapon weapon = Gunner(null, out RTSUnit target);
		for (int i = 0; i < 50; i++)
		{
			weapon.Fire();
			Engine.Step();
		}
		// 50 Fire calls take health from 10 to 6, so only two shots of 2 land; the gun delay
		// blocks the rest.
		Assert.Equal(6, target.GetComponent<Killable>().health);
		// Being hit makes the target pick the weapon's master as its attack target.
		Assert.Same(weapon.myMaster, target.combatParameters.attackTarget);
	}

	[Fact]
	public void ProjectileFliesToTheHitCentreAndDamagesOnArrival()
	{
		RTSWeapon weapon = Gunner(Prefab<RTSProjectile>("Shell"), out RTSUnit target);
		target.refPoints.hitCentre = Child<Transform>(target);
		weapon.Fire();
		Engine.Step();
		RTSProjectile shell = Object.FindObjectOfType<RTSProjectile>();
		// After one frame the shell has moved 0.4 from the shooter at x -5, and no damage has been
		// dealt yet.
		Assert.Equal(new Vector3(-4.6f, 0, 0), shell.transform.position);
		Assert.Equal(10, target.GetComponent<Killable>().health);
		Engine.Step(30);
		Assert.True(Gone(shell));
		Assert.Equal(8, target.GetComponent<Killable>().health);
	}

	[Fact]
	public void LaserDamagesAtOnceAndLingersAsABeam()
	{
		RTSWeapon weapon = Gunner(Prefab<RTSLaser>("Laser"), out RTSUnit target);
		weapon.Fire();
		Engine.Step();
		RTSLaser laser = Object.FindObjectOfType<RTSLaser>();
		Assert.Equal(8, target.GetComponent<Killable>().health);
		LineRenderer beam = laser.GetComponent<LineRenderer>();
		Assert.Equal(new Vector3(-5, 0, 0), beam.GetPosition(0));
		Assert.Equal(target.transform.position, beam.GetPosition(1));
		// The beam object is expected to be destroyed within 15 frames.
		Engine.Step(15);
		Assert.True(Gone(laser));
	}
}
