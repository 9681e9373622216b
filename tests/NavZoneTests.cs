/*
 * Checks nav zones. Holding a zone switches its capture activation and deactivation lists, and an
 * enemy unit entering takes the zone over. Units are then rated friendly or hostile by side. With
 * keepWhenNeutral an empty zone stays held, and without it the zone is held only once a unit
 * enters. A nav node hides its placeholder renderer.
 */
using UnityEngine;
using Xunit;

public class NavZoneTests : SceneTest
{
	static RTSNavZone Zone(bool keepWhenNeutral, out GameObject held, out GameObject lost)
	{
		Whiteboard();
		Commander(0, 1);
		RTSNavZone zone = Add<RTSNavZone>("Zone");
		zone.keepWhenNeutral = keepWhenNeutral;
		// A radius of 5 puts a unit moved to (2, 0, 0) inside the zone and the units at x 30 and
		// 40 outside it.
		zone.GetComponent<SphereCollider>().radius = 5;
		zone.captureActivationList = new[] { held = new GameObject("Held") };
		zone.captureDeactivationList = new[] { lost = new GameObject("Lost") };
		return zone;
	}

	[Fact]
	public void ControlSwitchesTheListsAndRatesUnitsByTheirSide()
	{
		RTSNavZone zone = Zone(true, out GameObject held, out GameObject lost);
		zone.gameObject.AddComponent<Renderer>();
		Engine.Step(2);
		// The zone's placeholder renderer is switched off once it starts.
		Assert.False(zone.renderer.enabled);
		Assert.True(held.activeSelf);
		Assert.False(lost.activeSelf);
		RTSUnit enemy = Dummy(1, new Vector3(40, 0, 0));
		RTSUnit ally = Dummy(0, new Vector3(30, 0, 0));
		// Before anyone enters, the zone rates both sides neutral, though its held list is already
		// active.
		Assert.True(zone.IsNeutral(ally) && zone.IsNeutral(enemy));
		enemy.transform.position = new Vector3(2, 0, 0);
		Engine.Step(2);
		Assert.False(held.activeSelf);
		Assert.True(lost.activeSelf);
		Assert.True(zone.IsHostile(ally) && !zone.IsFriendly(ally) && !zone.IsNeutral(ally));
		// After the team-1 unit enters, the zone is friendly to team 1 and hostile to team 0, and
		// neutral to neither.
		Assert.True(!zone.IsHostile(enemy) && zone.IsFriendly(enemy) && !zone.IsNeutral(enemy));
	}

	[Fact]
	public void WithoutKeepWhenNeutralAnEmptyZoneIsNotHeld()
	{
		Zone(false, out GameObject held, out GameObject lost);
		Engine.Step(2);
		Assert.False(held.activeSelf);
		Dummy(0, new Vector3(2, 0, 0));
		Engine.Step(2);
		Assert.True(held.activeSelf);
		Assert.False(lost.activeSelf);
	}

	[Fact]
	public void NavNodeHidesItsPlaceholder()
	{
		RTSNavNode node = Add<RTSNavNode>("Node");
		node.gameObject.AddComponent<Renderer>();
		Engine.Step();
		Assert.False(node.renderer.enabled);
	}
}
