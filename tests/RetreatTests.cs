/*
 * Checks how RTSUnit retreats on small battlefields where enemy dummies face a single unit. After
 * stepping frames, the tests read the unit's follow target, post, post history and retreat flag.
 * Other tests cover following a distant transform, switching the attack target when damaged, and
 * restoring combat parameters.
 */
using UnityEngine;
using Xunit;

public class RetreatTests : SceneTest
{
	/// <summary>
	/// Builds a nav zone owned by a team at a position, with a sphere radius of 5.
	/// </summary>
	static RTSNavZone Zone(int team, Vector3 position)
	{
		RTSNavZone zone = Add<RTSNavZone>("Zone" + team);
		zone.intTeamNumber = team;
		zone.transform.position = position;
		zone.GetComponent<SphereCollider>().radius = 5;
		return zone;
	}

	static void Enemies(float x, int count)
	{
		// Places count team 1 dummies in a column at the given x, with z starting at -1 and rising
		// by 1.
		for (int i = 0; i < count; i++) Dummy(1, new Vector3(x, 0, i - 1));
	}

	[Fact]
	public void OutnumberedUnitRetreatsToTheNearestFriendlyZone()
	{
		Battlefield();
		// This zone is 30 units away and the second is 60, so this one is expected to become the
		// follow target.
		RTSNavZone near = Zone(0, new Vector3(-30, 0, 0));
		Zone(0, new Vector3(0, 0, 60));
		RTSUnit unit = Unit(0, Vector3.zero);
		Enemies(5, 3);
		Engine.Step(300);
		Assert.Same(near.transform, unit.navigationParameters.followTarget);
		// Being within 10 units counts as arrival, which leaves room for the zone radius of 5.
		Assert.True(Vector3.Distance(unit.transform.position, near.transform.position) < 10);
	}

	[Fact]
	public void WithoutAZoneItFallsBackAndMakesThatItsPost()
	{
		Battlefield();
		RTSUnit unit = Unit(0, Vector3.zero);
		Enemies(3, 3);
		Engine.Step();
		Assert.True(unit.isRetreating());
		// With the enemies at x 3 and no zone, the new post is expected at x -5, away from them,
		// and the starting position becomes history slot 0.
		Assert.Equal(new Vector3(-5, 0, 0), unit.navigationParameters.v3Post);
		Assert.Equal(Vector3.zero, unit.navigationParameters.prevPosts[0]);
	}

	[Fact]
	public void FightsWhileBraveEnoughAndHealthyThenFleesWhenHealthDropsBelowCombatHealth()
	{
		Battlefield();
		RTSUnit unit = Unit(0, Vector3.zero);
		// One enemy against one unit is not expected to cause a retreat while the unit's health is
		// as built.
		Enemies(3, 1);
		Engine.Step(3);
		Assert.False(unit.isRetreating());
		unit.GetComponent<Killable>().health = 5;
		// With health lowered to 5 and combatHealth raised to 60, the unit is expected to be
		// retreating within two more frames.
		RTSUtils.FindCommander(0).standingOrders.combatHealth = 60;
		Engine.Step(2);
		Assert.True(unit.isRetreating());
	}

	[Fact]
	public void PostHistoryShiftsOnSetPostAndPopsOnSetPrevPost()
	{
		RTSUnit unit = Unit(0, new Vector3(1, 0, 1));
		Engine.Step();
		unit.SetPost(new Vector3(2, 0, 2));
		// Passing false is expected to clear manPost; the earlier post (2,0,2) shifts into history
		// slot 0.
		unit.SetPost(new Vector3(3, 0, 3), false);
		Assert.False(unit.navigationParameters.manPost);
		Assert.Equal(new Vector3(2, 0, 2), unit.navigationParameters.prevPosts[0]);
		// Popping restores (2,0,2) as the post and brings the starting post (1,0,1) back to slot
		// 0; slot 9 reads zero.
		unit.SetPrevPost();
		Assert.Equal(new Vector3(2, 0, 2), unit.navigationParameters.v3Post);
		Assert.Equal(new Vector3(1, 0, 1), unit.navigationParameters.prevPosts[0]);
		Assert.Equal(Vector3.zero, unit.navigationParameters.prevPosts[9]);
	}

	[Fact]
	public void FollowsAFarTargetByMovingItsPostNearIt()
	{
		RTSUnit unit = Unit(0, Vector3.zero);
		Transform leader = new GameObject("Leader").transform;
		leader.position = new Vector3(30, 0, 0);
		unit.navigationParameters.followTarget = leader;
		Engine.Step(200);
		// The 7.1 tolerance reflects that both the post and the unit end near the leader, not on
		// it.
		Assert.True(Vector3.Distance(unit.navigationParameters.v3Post, leader.position) <= 7.1f);
		Assert.True(Vector3.Distance(unit.transform.position, leader.position) <= 7.1f);
	}

	[Fact]
	public void DamageTurnsItOnTheAttackerOutsideItsRadarUnlessReturnFireIsOffAndResetRestoresCombatParams()
	{
		// Damage 1 gives the unit a weapon, and a radar radius of 2 leaves the attacker at x 9
		// outside its radar.
		RTSUnit unit = Unit(0, Vector3.zero, damage: 1, radarRadius: 2);
		unit.combatParameters.minCombatDistance = 4;
		RTSUnit first = Unit(1, new Vector3(9, 0, 0), radarRadius: 2), second = Dummy(1, new Vector3(60, 0, 0));
		Engine.Step();
		// Damage from a unit outside the radar still makes that unit the attack target.
		unit.TakeDamage(first, 2);
		Assert.Same(first, unit.combatParameters.attackTarget);
		unit.combatParameters.returnFire = false;
		// With returnFire off, damage from the second attacker only lowers health; 7 after hits of
		// 2 and 1 implies a starting health of 10.
		unit.TakeDamage(second, 1);
		Assert.Same(first, unit.combatParameters.attackTarget);
		Assert.Equal(7, unit.GetComponent<Killable>().health);
		Engine.Step(3);
		Assert.Same(first, unit.combatParameters.attackTarget);
		// Three frames of firing with damage 1 are expected to take first from 10 to 9.
		Assert.Equal(9, first.GetComponent<Killable>().health);
		// Reset is expected to keep the minCombatDistance of 4, turn returnFire back on, clear the
		// target, and leave the type as "Unit0", the object's name.
		unit.ResetCombatParams();
		Assert.Equal(4, unit.combatParameters.minCombatDistance);
		Assert.True(unit.combatParameters.returnFire);
		Assert.Null(unit.combatParameters.attackTarget);
		Assert.Equal("Unit0", unit.combatParameters.type);
	}
}
