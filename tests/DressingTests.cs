/*
 * Checks how a unit sets up its indicators. Prefabs named in its indicators are spawned as its
 * children: a health bar, a selection tag shown only while selectionSwitch is on, and a minimap
 * marker raised to y 10. A nav marker child follows the unit's post. Marker components placed
 * under the unit register themselves on it, and the health bar scales with remaining health.
 */
using UnityEngine;
using Xunit;

public class DressingTests : SceneTest
{
	[Fact]
	public void UnitSpawnsItsTagHealthBarAndMarkerAndMovesItsNavMarker()
	{
		RTSUnit unit = Unit(0, new Vector3(4, 0, 4));
		unit.indicators.selectionTag = Prefab<Transform>("Tag").gameObject;
		unit.indicators.healthBar = Prefab<HealthBar>("Bar").gameObject;
		unit.indicators.minimapMarker = Prefab<Transform>("Marker").gameObject;
		RTSNavMarker navMarker = Add<RTSNavMarker>("Nav");
		navMarker.transform.parent = unit.transform;
		Engine.Step(2);
		Assert.Same(unit.transform, unit.GetComponentInChildren<HealthBar>().transform.parent);
		// The indicator fields end up holding the spawned copies rather than the prefabs, as the
		// Bar(Clone) name shows.
		Assert.Equal("Bar(Clone)", unit.indicators.healthBar.name);
		Assert.Equal(new Vector3(4, 10, 4), unit.indicators.minimapMarker.transform.position);
		Assert.False(unit.transform.Find("Tag(Clone)").gameObject.activeSelf);
		unit.indicators.selectionSwitch = true;
		unit.navigationParameters.v3Post = new Vector3(9, 0, 9);
		Engine.Step();
		Assert.True(unit.transform.Find("Tag(Clone)").gameObject.activeSelf);
		Assert.Equal(new Vector3(9, 0, 9), navMarker.transform.position);
	}

	[Fact]
	public void ChildrenRegisterOnTheirUnitAndTheHealthBarScales()
	{
		RTSUnit unit = Unit(0, Vector3.zero);
		Transform graphics = Child<RTSGraphicsRoot>(unit, "Graphics").transform;
		RTSHitCentre hit = Child<RTSHitCentre>(graphics);
		RTSMinimapMarker marker = Child<RTSMinimapMarker>(graphics);
		RTSSelectionTag rtsTag = Child<RTSSelectionTag>(graphics);
		RTSHealthbar bar = Child<RTSHealthbar>(graphics);
		bar.gameObject.AddComponent<HealthBar>();
		SelectionTag tag = Child<SelectionTag>(unit);
		tag.transform.position = new Vector3(0, 2, 0);
		Engine.Step();
		Assert.Same(graphics, unit.indicators.graphicsRoot);
		Assert.Same(hit.transform, unit.refPoints.hitCentre);
		Assert.Same(marker.gameObject, unit.indicators.minimapMarker);
		Assert.Same(bar.gameObject, unit.indicators.healthBar);
		Assert.Same(tag.gameObject, unit.indicators.selectionTag);
		// The offset is the tag's position relative to the unit at the origin.
		Assert.Equal(new Vector3(0, 2, 0), unit.indicators.selectionTagOffset);
		// Only the SelectionTag child fills selectionTag; the RTSSelectionTag child is not taken
		// for it.
		Assert.NotSame(rtsTag.gameObject, unit.indicators.selectionTag);
		unit.GetComponent<Killable>().health = 4;
		Engine.Step();
		// After health drops to 4, the bar's x scale must read 0.4 to three decimal places.
		Assert.Equal(0.4f, bar.transform.localScale.x, 3);
	}
}
