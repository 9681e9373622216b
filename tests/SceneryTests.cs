/*
 * Covers small scenery components, one per test: a crowd clearer pushing units, a unit following a
 * moving camera, a waypoint visitor, a click sound with a volume readout, and a timer bonus. Each
 * test builds a minimal scene, steps frames, and checks positions, text or values.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : SceneTest
{
	[Fact]
	public void CrowdClearerPushesAnEnteringUnitAway()
	{
		CrowdClearer clearer = Add<CrowdClearer>("Clearer");
		clearer.GetComponent<SphereCollider>().radius = 3;
		// Both team 0 dummies are within radius 3 of the clearer; only the one at x 2 is expected
		// to be pushed, to x 2.5 with a 1.5 break time.
		RTSUnit alone = Dummy(0, new Vector3(-2, 0, 0)), unit = Dummy(0, new Vector3(2, 0, 0));
		Engine.Step();
		Assert.Equal(0, alone.navigationParameters.breakTime);
		Assert.Equal(new Vector3(2.5f, 0, 0), unit.navigationParameters.v3Destination);
		Assert.Equal(1.5f, unit.navigationParameters.breakTime);
		Assert.False(unit.navigationParameters.manPost);
	}

	[Fact]
	public void UnitWithAutoFollowWalksAfterTheMovingCamera()
	{
		MoveCam cam = Add<MoveCam>("Camera");
		RTSUnit unit = Unit(0, Vector3.zero);
		unit.gameObject.AddComponent<AutoFollowCamBase>();
		Input.SetAxis("Horizontal", 1);
		Engine.Step(200);
		// Holding the horizontal axis at 1 for 200 frames is expected to move the camera to x 40,
		// checked to two decimal places.
		Assert.Equal(40, cam.transform.position.x, 2);
		Assert.Same(cam.transform, unit.navigationParameters.followTarget);
		// The unit follows the camera transform but lags behind it, so the test only requires x
		// beyond 20.
		Assert.True(unit.transform.position.x > 20);
	}

	[Fact]
	public void NodeVisitorWalksItsVisitList()
	{
		NodeVisitor visitor = Add<NodeVisitor>("Visitor");
		Transform first = new GameObject("A").transform, second = new GameObject("B").transform;
		first.position = new Vector3(2, 0, 0);
		second.position = new Vector3(2, 0, 3);
		visitor.visitList = new[] { first, second };
		visitor.stepList = new[] { 1f, 1f };
		visitor.stayTimeList = new[] { 0f, 0f };
		visitor.moveSwitch = true;
		// At a step of 1 per frame, the distance of 2 to the first node takes two frames; the 3
		// units to the second fit in the next ten.
		Engine.Step(2);
		Assert.Equal(first.position, visitor.transform.position);
		Engine.Step(10);
		Assert.Equal(second.position, visitor.transform.position);
	}

	[Fact]
	public void ClickPlaysTheSoundAndVolumeIsShown()
	{
		Add<Camera>("Main Camera").tag = "MainCamera";
		Camera.main.transform.position = new Vector3(0, 50, 0);
		ClickPlaySound button = Add<BoxCollider>("Button").gameObject.AddComponent<ClickPlaySound>();
		MainVolumeDisplay volume = Add<MainVolumeDisplay>("Volume");
		// A volume of 0.5 is expected to be shown with two decimals as "0.50".
		AudioListener.volume = 0.5f;
		Click(KeyCode.Mouse0, 0, 0);
		Assert.True(button.audio.isPlaying);
		Assert.Equal("0.50", volume.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void TimerBonusAddsToTheCountingDownTimer()
	{
		Timer timer = Add<Timer>("Timer");
		timer.timer = 5;
		Add<TimerBonus>("Bonus");
		// After 50 frames the timer is expected near 14 from its start of 5; after 1000 more
		// frames it is expected to rest at 0.
		Engine.Step(50);
		Assert.Equal(14, timer.timer, 3);
		Engine.Step(1000);
		Assert.Equal(0, timer.timer);
	}
}
