/*
 * Checks a commander's bookkeeping. One step lets the whiteboard gather units, zones and
 * commanders, and the commander then adopts its own team's units and zones and copies its standing
 * orders into each unit. Ally and enemy checks follow its own team, its allied teams and its
 * listed enemies. Negative orders are clamped to zero, and a zone that changes team drops out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CommanderTests : SceneTest
{
	[Fact]
	public void WhiteboardCollectsAndCommanderListsLinksAndOrdersItsUnits()
	{
		RTSWhiteboard board = Whiteboard();
		RTSCommander blue = Commander(0, 1);
		Commander(1, 0);
		RTSUnit first = Unit(0, new Vector3(-40, 0, 0)), second = Unit(0, new Vector3(-40, 0, 10));
		Unit(1, new Vector3(40, 0, 0));
		RTSNavZone zone = Add<RTSNavZone>("Zone");
		// After the step these reach every unit as combatParameters.combatHealth and
		// combatParameters.maxChaseRange.
		blue.standingOrders.combatHealth = 40;
		blue.standingOrders.chaseRange = 22;
		Engine.Step();
		Assert.Equal(3, board.allUnits.Length);
		Assert.Single(board.allZones);
		Assert.Equal(2, board.allCommanders.Length);
		Assert.Equal(2, blue.ArmySize);
		// Null slots are filtered out, so only the live entries and their order are compared.
		Assert.Equal(new[] { first, second }, blue.myArmy.Where(u => u != null));
		Assert.Same(blue, first.armyParameters.cdrMyCommander);
		Assert.Same(zone, blue.myZones[0]);
		Assert.Equal(40, first.combatParameters.combatHealth);
		Assert.Equal(22, second.combatParameters.maxChaseRange);
	}

	[Fact]
	public void AlliesAreItsOwnAndAlliedTeamsAndEnemiesOnlyTheListedOnes()
	{
		RTSCommander commander = Commander(0, 1);
		commander.alliedTeams = new[] { 2 };
		Assert.True(commander.IsAlly(0));
		Assert.True(commander.IsAlly(2));
		Assert.False(commander.IsAlly(3));
		// Team 3 is neither ally nor enemy, so falling outside the allies does not make a team
		// hostile.
		Assert.False(commander.IsEnemy(3));
		Assert.True(commander.IsEnemy(Dummy(1, Vector3.zero)));
		Assert.False(commander.IsAlly((RTSUnit)null));
		Assert.False(commander.IsEnemy((RTSUnit)null));
	}

	[Fact]
	public void NegativeStandingOrdersAreClampedToZero()
	{
		RTSCommander commander = Commander(0);
		commander.standingOrders = new RTSCommander.StandingOrders { bravery = -1, combatHealth = -2, chaseRange = -3, minCombatRange = -4 };
		Engine.Step();
		RTSCommander.StandingOrders orders = commander.standingOrders;
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { orders.bravery, orders.combatHealth, orders.chaseRange, orders.minCombatRange });
	}

	[Fact]
	public void AZoneThatChangesTeamLeavesTheCommandersZones()
	{
		Whiteboard();
		RTSCommander commander = Commander(0);
		RTSNavZone zone = Add<RTSNavZone>("Zone");
		Engine.Step();
		Assert.Same(zone, commander.myZones[0]);
		zone.intTeamNumber = 1;
		Engine.Step(12);
		// Every remaining slot must be null, which also holds if the list has been emptied.
		Assert.All(commander.myZones, z => Assert.True(z == null));
	}
}
