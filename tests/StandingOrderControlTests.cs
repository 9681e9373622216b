/*
 * Tests standing-order controls. A CommanderSpinMod knob is dragged with the mouse or auto-spun to
 * change the team 0 commander's orders, and display components show those orders as text. Unit
 * counters count the team's units of a type.
 */
using UnityEngine;
using Xunit;

public class StandingOrderControlTests : SceneTest
{
	/// <summary>
	/// The knob sits at height 1 on a box collider so mouse drags over it hit it, and it is bound
	/// to team 0.
	/// </summary>
	static CommanderSpinMod Knob(CommanderSpinMod.ModType type)
	{
		CommanderSpinMod knob = Add<BoxCollider>("Knob").gameObject.AddComponent<CommanderSpinMod>();
		knob.transform.position = new Vector3(0, 1, 0);
		knob.intTeamNumber = 0;
		knob.modType = type;
		return knob;
	}

	/// <summary>Drags the mouse rightwards across the knob.</summary>
	static void SpinRight()
	{
		Mouse(0, 0);
		Input.Press(KeyCode.Mouse0);
		Engine.Step();
		// Eight moves of 50, from x 50 to x 400, with one frame each.
		for (int x = 50; x <= 400; x += 50)
		{
			Mouse(x, 0);
			Engine.Step();
		}
		Input.Release(KeyCode.Mouse0);
		Engine.Step();
	}

	[Fact]
	public void SpinningTheKnobRaisesTheOrderAndTheDisplayShowsIt()
	{
		Battlefield();
		RTSCommander commander = RTSUtils.FindCommander(0);
		Knob(CommanderSpinMod.ModType.ChaseRange);
		StandingOrdersDisplay display = Add<StandingOrdersDisplay>("Display");
		display.type = RTSWhiteboard.StandingOrderType.ChaseRange;
		Engine.Step();
		SpinRight();
		// 15 is the starting chase range, as the display test confirms.
		Assert.True(commander.standingOrders.chaseRange > 15);
		Assert.Equal(commander.standingOrders.chaseRange.ToString(), display.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void AutoSpinStepsTheOrderTenTimesFromItsStartAndThenLeavesTheDirectionToTheKnob()
	{
		Battlefield();
		RTSCommander commander = RTSUtils.FindCommander(0);
		CommanderSpinMod knob = Knob(CommanderSpinMod.ModType.ChaseRange);
		knob.AutoSpin(1);
		// Stops once the chase range reaches 18, with 300 frames as an upper bound.
		for (int i = 0; i < 300 && commander.standingOrders.chaseRange < 18; i++) Engine.Step();
		knob.AutoSpin(-1);
		Engine.Step(300);
		// Spinning back down is expected to settle at 8, ten steps below 18.
		Assert.Equal(8, commander.standingOrders.chaseRange);
		SpinRight();
		Assert.True(commander.standingOrders.chaseRange > 8);
	}

	[Fact]
	public void RangeAndHealthDisplaysShowTheCommandersOrders()
	{
		Commander(0);
		ChaseRangeDisplay chase = Add<ChaseRangeDisplay>();
		CombatRangeDisplay range = Add<CombatRangeDisplay>();
		CombatHealthDisplay health = Add<CombatHealthDisplay>();
		Engine.Step();
		// Expected defaults: chase range 15, combat range 2, combat health 10.
		Assert.Equal("15", chase.GetComponent<TextMesh>().text);
		Assert.Equal("2", range.GetComponent<TextMesh>().text);
		Assert.Equal("10", health.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void UnitCounterCountsTheTeamsUnitsOfItsTypeAndLightsItsIconAtZero()
	{
		RTSUnit tank = Dummy(0, Vector3.zero);
		tank.combatParameters.type = "Tank";
		Dummy(0, Vector3.zero).combatParameters.type = "tank";
		Dummy(1, Vector3.zero).combatParameters.type = "Tank";
		RTSUnitCounter tanks = Add<RTSUnitCounter>("Tanks");
		tanks.type = "TANK";
		RTSUnitCounter jeeps = Add<RTSUnitCounter>("Jeeps");
		jeeps.type = "Jeep";
		new GameObject("waitIcon").transform.parent = jeeps.transform;
		Engine.Step(12);
		// Type matching ignores case but not team: the two team 0 tanks count, the team 1 tank
		// does not.
		Assert.Equal("2", tanks.GetComponent<TextMesh>().text);
		Assert.Equal("0", jeeps.GetComponent<TextMesh>().text);
		// The child named "waitIcon" is expected to be picked up as waitIcon and shown when the
		// count is zero.
		Assert.True(jeeps.waitIcon.activeSelf);
	}
}
