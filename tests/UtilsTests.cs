/*
 * Tests static helpers on RTSUtils, RTSWhiteboard and GenUtils. These cover commander lookup,
 * units and move beacons not linked to each other, and closest-unit queries. They also cover type
 * filters, priority rows, least-recently-ordered picks, copies, null culling, list enabling and
 * random offsets. Typed builds team 0 dummies with a given type, priority, order count and x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UtilsTests : SceneTest
{
	static RTSUnit Typed(string type, int priority = 1, int orders = 0, float x = 0)
	{
		RTSUnit unit = Dummy(0, new Vector3(x, 0, 0));
		unit.combatParameters.type = type;
		unit.combatParameters.targetPriority = priority;
		unit.armyParameters.orderCount = orders;
		return unit;
	}

	[Fact]
	public void SceneQueriesFindCommandersFreeUnitsAndFreeBeacons()
	{
		Whiteboard();
		RTSCommander commander = Commander(0);
		RTSUnit free = Dummy(0, new Vector3(4, 0, 0)), ordered = Dummy(0, new Vector3(1, 0, 0));
		RTSMoveCommandBeacon beacon = Add<RTSMoveCommandBeacon>("Beacon");
		beacon.myCommander = commander;
		beacon.type = "Tank";
		RTSMoveCommandBeacon held = Add<RTSMoveCommandBeacon>("Held");
		held.myCommander = commander;
		// held is tied to ordered as its subject, so ordered counts as having a move beacon and
		// held as having a subject.
		held.skipPopCheck = true;
		held.subject = ordered;
		Engine.Step(2);
		Assert.Same(commander, RTSWhiteboard.FindCommander(0));
		Assert.Null(RTSUtils.FindCommander(5));
		Assert.Equal(new[] { free }, RTSUtils.FindUnitsWithoutMoveBeacons(0));
		Assert.Equal(new[] { beacon }, RTSUtils.FindMoveCommandBeaconsWithoutSubject(0));
		RTSUnit[] both = { free, ordered };
		// ordered at x 1 is the closest, but free at x 4 is the closest without a beacon.
		Assert.Same(ordered, RTSWhiteboard.FindClosestUnit(Vector3.zero, ref both));
		Assert.Same(free, RTSWhiteboard.FindClosestUnitWithoutMoveBeacon(Vector3.zero, ref both));
		// The commander's BoxCollider has no RTSUnit and is left out of the result.
		Assert.Equal(new[] { free, ordered }, RTSUtils.GetRTSUnits(new Collider[] { free.collider, commander.gameObject.AddComponent<BoxCollider>(), ordered.collider }));
	}

	[Fact]
	public void FilterForTypeIgnoresCaseAndAnyKeepsEveryUnit()
	{
		RTSUnit anyUnit = Typed("Any"), tank = Typed("Tank"), jeep = Typed("jeep");
		RTSUnit[] units = { tank, null, jeep, anyUnit };
		// Matching ignores case and skips the null slot; "any" returns every non-null unit.
		Assert.Equal(new[] { tank }, RTSUtils.FilterForType(ref units, "TANK"));
		Assert.Equal(new[] { tank, jeep, anyUnit }, RTSUtils.FilterForType(ref units, "any"));
		RTSMoveCommandBeacon anyBeacon = Add<RTSMoveCommandBeacon>(), jeepBeacon = Add<RTSMoveCommandBeacon>(), lastBeacon = Add<RTSMoveCommandBeacon>();
		jeepBeacon.type = "Jeep";
		RTSMoveCommandBeacon[] beacons = { anyBeacon, jeepBeacon, lastBeacon };
		Assert.Equal(new[] { jeepBeacon }, RTSUtils.FilterForType(ref beacons, "JEEP"));
		// Filtering by "Any" returns the whole beacon array.
		Assert.Equal(beacons, RTSUtils.FilterForType(ref beacons, "Any"));
	}

	[Fact]
	public void PrioritySortBucketsByRowAndHighestPriorityKeepsTheFirstOnATie()
	{
		RTSUnit low = Typed("a", 1), high = Typed("b", 3), alsoHigh = Typed("c", 3), none = Typed("d", 0);
		RTSUnit[] units = { low, high, none, alsoHigh };
		// Five rows, each as long as the 4-unit input; row 0 holds priority 1 and row 2 holds
		// priority 3, while priority 0 lands in no row.
		RTSUnit[][] rows = RTSUtils.PrioritySort(ref units);
		Assert.Equal(5, rows.Length);
		Assert.Equal(new[] { low, null, null, null }, rows[0]);
		Assert.Equal(new[] { high, alsoHigh, null, null }, rows[2]);
		Assert.All(rows[1].Concat(rows[3]).Concat(rows[4]), u => Assert.Null(u));
		// On a tie the earlier unit wins; an argument of 2 returns the row at index 2, the
		// priority 3 units, without nulls.
		Assert.Same(high, RTSUtils.FindHighestPriority(ref units));
		Assert.Equal(new[] { high, alsoHigh }, RTSUtils.FilterByTargetPriority(ref units, 2));
	}

	[Fact]
	public void LeastRecentlyOrderedKeepsTheFirstOnATieAndCanSkipUnitsWithBeacons()
	{
		RTSUnit first = Typed("Tank", orders: 1), second = Typed("tank", orders: 1), busy = Typed("Tank", orders: 0), jeep = Typed("Jeep", orders: 0);
		busy.navigationParameters.myMoveBeacon = Add<RTSMoveCommandBeacon>();
		RTSUnit[] units = { first, second, busy, jeep };
		// busy has the lowest count and comes before jeep. Skipping beacon holders gives jeep, and
		// filtering by "TANK" leaves first and second tied at 1, with first winning.
		Assert.Same(busy, RTSUtils.FindLeastRecentlyOrdered(ref units));
		Assert.Same(jeep, RTSUtils.FindLeastRecentlyOrderedWithoutMoveBeacon(ref units));
		Assert.Same(first, RTSUtils.FindLeastRecentlyOrderedWithoutMoveBeacon(ref units, "TANK"));
	}

	[Fact]
	public void CopiesAndListHelpers()
	{
		RTSUnit a = Typed("a"), b = Typed("b");
		RTSUnit[] units = { a, b };
		// Changing the copy is expected to leave the source array untouched.
		RTSUnit[] copy = RTSUtils.DeepCopyUnitList(ref units);
		copy[0] = null;
		Assert.Same(a, units[0]);
		Object.Destroy(b.gameObject);
		// One frame lets the destroyed object compare equal to null.
		Engine.Step();
		Assert.Equal(new[] { a }, GenUtils.CullNulls(ref units));
		GameObject[] list = { new GameObject(), null };
		RTSUtils.EnableList(ref list, false);
		Assert.False(list[0].activeSelf);
		for (int i = 0; i < 50; i++)
		{
			Vector3 p = RTSUtils.PositionOffset(new Vector3(10, 3, 10), 2, 5);
			// Across 50 draws the offset is expected to keep y and stay within 5 of the centre on
			// x and z.
			Assert.True(p.y == 3 && p.x >= 5 && p.x <= 15 && p.z >= 5 && p.z <= 15);
		}
	}
}
