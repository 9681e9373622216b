/*
 * Checks move orders. A secondary click plants a move beacon, which the nearest unit takes, walks
 * to and pops on arrival, leaving its post at the beacon. A drag box selects only the units inside
 * it and gives each one a move beacon that skips the pop check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MoveOrderTests : SceneTest
{
	[Fact]
	public void TheClosestUnitWalksToAClickedBeaconWhichPopsOnArrival()
	{
		Battlefield();
		Cursor();
		RTSUnit near = Unit(0, Vector3.zero), far = Unit(0, new Vector3(-30, 0, 0));
		Engine.Step(2);
		Click(KeyCode.Mouse1, 10, 5);
		RTSMoveCommandBeacon beacon = Object.FindObjectOfType<RTSMoveCommandBeacon>();
		Engine.Step();
		Assert.Same(near, beacon.subject);
		Assert.Same(beacon, near.navigationParameters.myMoveBeacon);
		Engine.Step(150);
		Assert.True(Gone(beacon));
		Vector3 p = near.transform.position;
		// Arrival is checked on the ground plane within 2 units, since the agent keeps its own y
		// while the beacon sits at y 2.
		Assert.True(Vector3.Distance(new Vector3(p.x, 0, p.z), new Vector3(10, 0, 5)) <= 2);
		Assert.Equal(new Vector3(10, 2, 5), near.navigationParameters.v3Post);
		Assert.Equal(new Vector3(-30, 0, 0), far.transform.position);
	}

	[Fact]
	public void ADragBoxSelectsTheUnitsInsideAndHoldsThemWithBeacons()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		RTSCommander commander = RTSUtils.FindCommander(0);
		commander.refreshFrameDelay = 1000;
		RTSUnit a = Unit(0, Vector3.zero), b = Unit(0, new Vector3(5, 0, 0)), outside = Unit(0, new Vector3(30, 0, 0));
		Engine.Step();
		Drag(-5, -5, 10, 5);
		Assert.Equal(new[] { a, b }, cursor.armyParameters.selectedUnits);
		Assert.True(a.indicators.selectionSwitch && b.indicators.selectionSwitch);
		Assert.False(outside.indicators.selectionSwitch);
		// Selection leaves the commander's army of three live units unchanged.
		Assert.Equal(3, commander.myArmy.Count(u => u != null));
		Engine.Step();
		Assert.True(a.navigationParameters.myMoveBeacon.skipPopCheck);
		Assert.True(b.navigationParameters.myMoveBeacon.skipPopCheck);
		Assert.Null(outside.navigationParameters.myMoveBeacon);
	}
}
