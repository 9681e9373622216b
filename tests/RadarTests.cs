/*
 * Exercises RTSRadar by placing enemy dummies, stepping frames with Engine.Step, and reading back
 * the radar's enemy count, threat total and chosen target. Some tests rely on units entering and
 * leaving the radar's sphere. Others write localEnemies directly, so FindTarget and Init are
 * tested without any collider detection.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RadarTests : SceneTest
{
	[Fact]
	public void DropsDeadAndFarUnitsAndSeesAReturningOneAgain()
	{
		// Team 0 with team 1 as its enemy; the expected counts depend on the team 1 dummies being
		// treated as enemies.
		Commander(0, 1);
		RTSRadar radar = Add<RTSRadar>("Radar");
		radar.GetComponent<SphereCollider>().radius = 20;
		RTSUnit dying = Dummy(1, new Vector3(5, 0, 0), threat: 2);
		RTSUnit leaving = Dummy(1, new Vector3(0, 0, 5), threat: 3);
		Engine.Step(20);
		Assert.Equal(2, radar.EnemyCount);
		// The threat ratings 2 and 3 add up to 5.
		Assert.Equal(5, radar.EnemyThreatRating);
		Object.Destroy(dying.gameObject);
		// At 35 units the unit is outside the radius of 20, so it is expected to drop out along
		// with the destroyed one.
		leaving.transform.position = new Vector3(35, 0, 0);
		Engine.Step(20);
		Assert.Equal(0, radar.EnemyCount);
		Assert.Equal(0, radar.EnemyThreatRating);
		leaving.transform.position = new Vector3(0, 0, 5);
		Engine.Step(20);
		Assert.Equal(1, radar.EnemyCount);
	}

	[Fact]
	public void AUnitSeenBeforeTheCommanderIsFoundIsSeenWhenItComesBack()
	{
		RTSRadar radar = Add<RTSRadar>("Radar");
		radar.GetComponent<SphereCollider>().radius = 20;
		RTSUnit enemy = Dummy(1, new Vector3(5, 0, 0));
		// This frame runs before any commander exists, so the enemy is first met while no enemy
		// teams are known.
		Engine.Step();
		Commander(0, 1);
		enemy.transform.position = new Vector3(35, 0, 0);
		Engine.Step(20);
		enemy.transform.position = new Vector3(5, 0, 0);
		Engine.Step();
		Assert.Equal(1, radar.EnemyCount);
	}

	[Fact]
	public void FindTargetTakesTheClosestOfTheHighestPriorityRow()
	{
		RTSRadar radar = Add<RTSRadar>("Radar");
		RTSUnit near = Dummy(1, new Vector3(1, 0, 0));
		RTSUnit far = Dummy(1, new Vector3(9, 0, 0));
		RTSUnit middle = Dummy(1, new Vector3(5, 0, 0));
		far.combatParameters.targetPriority = 3;
		middle.combatParameters.targetPriority = 3;
		// The array is assigned directly; near keeps its unchanged priority while far and middle
		// share priority 3.
		radar.localEnemies = new[] { near, far, middle };
		// Of the two priority 3 units, middle at distance 5 beats far at 9; near is closer but
		// sits in a lower priority row.
		Assert.Same(middle, radar.FindTarget());
	}

	[Fact]
	public void InitClearsEveryStoredSlot()
	{
		RTSRadar radar = Add<RTSRadar>("Radar");
		// Writing index 55 requires the array to have at least 56 slots; after Init, no target is
		// expected.
		radar.localEnemies[55] = Dummy(1, new Vector3(3, 0, 0));
		radar.Init();
		Assert.Null(radar.FindTarget());
	}
}
