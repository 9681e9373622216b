/*
 * Tests visual helpers: flipping a sprite toward a unit's destination, sorting order driven by
 * depth, and aiming turrets through a synchroniser. It also checks a nub that follows and faces
 * its anchor, and a mixed test of random rotation, text propagation and line targeting.
 */
using UnityEngine;
using Xunit;

public class VisualTests : SceneTest
{
	[Fact]
	public void BillboardFlipsTowardsTheUnitsHeading()
	{
		Add<Camera>("Main Camera").tag = "MainCamera";
		RTSUnit unit = Dummy(0, Vector3.zero);
		BillboardFlipper flipper = Child<BillboardFlipper>(unit);
		unit.navigationParameters.v3Destination = new Vector3(5, 0, 0);
		Engine.Step();
		// Heading toward positive x flips the child to an x scale of -1; heading toward negative x
		// restores 1.
		Assert.Equal(-1, flipper.transform.localScale.x);
		unit.navigationParameters.v3Destination = new Vector3(-5, 0, 0);
		Engine.Step();
		Assert.Equal(1, flipper.transform.localScale.x);
	}

	[Fact]
	public void SpriteDepthFollowsTheRootsDepth()
	{
		SpriteRenderer sprite = Add<SpriteRenderer>("Sprite");
		sprite.sortingOrder = 10;
		sprite.gameObject.AddComponent<RelativeSpriteDepth>();
		sprite.transform.position = new Vector3(0, 0, 3.7f);
		Engine.Step();
		// With a sorting order of 10 and z at 3.7, the order is expected to drop to 7.
		Assert.Equal(7, sprite.sortingOrder);
	}

	[Fact]
	public void SynchroniserAimsTheTurretsAtTheTargetsHitCentreAndStandsThemDown()
	{
		RTSUnit unit = Dummy(0, Vector3.zero);
		Child<RTSTurrentSynchroniser>(unit);
		TurretController turret = Child<TurretController>(unit.GetComponentInChildren<RTSTurrentSynchroniser>());
		RTSUnit enemy = Dummy(1, new Vector3(10, 0, 0));
		unit.combatParameters.attackTarget = enemy;
		Engine.Step(2);
		Assert.Same(enemy.transform, turret.target);
		// A target at x 10 turns the turret to face +x. Once the target is cleared, it is expected
		// to stop targeting and face +z again.
		Assert.Equal(new Vector3(1, 0, 0), turret.transform.forward);
		unit.combatParameters.attackTarget = null;
		Engine.Step(100);
		Assert.False(turret.targeting);
		Assert.Equal(new Vector3(0, 0, 1), turret.transform.forward);
	}

	[Fact]
	public void RotationNubKeepsItsOffsetAndFacesItsAnchor()
	{
		RotationNub nub = Add<RotationNub>("Nub");
		nub.anchor = new GameObject("Anchor").transform;
		nub.transform.position = new Vector3(0, 0, 2);
		Engine.Step();
		nub.anchor.position = new Vector3(3, 0, 0);
		Engine.Step();
		// The nub keeps its (0,0,2) offset as the anchor moves to (3,0,0); the anchor faces +z and
		// the nub faces back toward it.
		Assert.Equal(new Vector3(3, 0, 2), nub.transform.position);
		Assert.Equal(new Vector3(0, 0, 1), nub.anchor.forward);
		Assert.Equal(new Vector3(0, 0, -1), nub.transform.forward);
		Object.Destroy(nub.anchor.gameObject);
		Engine.Step(2);
		// Destroying the anchor is expected to destroy the nub within two frames.
		Assert.True(Gone(nub));
	}

	[Fact]
	public void RandomRotationTextPropagationAndLineTargeting()
	{
		RandomStartRotation spinner = Add<RandomStartRotation>("Spinner");
		spinner.yAxis = true;
		TextMesh text = Add<TextMesh>("Text");
		text.text = "Hi";
		text.fontSize = 20;
		text.gameObject.AddComponent<TextMeshPropagateText>();
		TextMesh grandchild = Child<TextMesh>(Child<TextMesh>(text));
		LineRendererTargeter targeter = Add<LineRendererTargeter>("Line");
		targeter.target = new GameObject("Target").transform;
		targeter.target.position = new Vector3(4, 0, 0);
		Engine.Step();
		// Spinning on the y axis only keeps the forward vector level.
		Assert.Equal(0, spinner.transform.forward.y, 4);
		Assert.NotEqual(Quaternion.identity, spinner.transform.rotation);
		// Text and font size reach the grandchild through the intermediate child.
		Assert.Equal("Hi", grandchild.text);
		Assert.Equal(20, grandchild.fontSize);
		Assert.Equal(new Vector3(4, 0, 0), targeter.GetComponent<LineRenderer>().GetPosition(1));
	}
}
