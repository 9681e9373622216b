/*
 * Drives the cursor with simulated clicks and key presses and checks which command beacons it
 * plants and where. Primary (Mouse0) and secondary (Mouse1) clicks plant different beacons, and
 * Shift switches to the alternate mode. Cast limits and cooldowns refuse plants, and a unit, a HUD
 * board or an excluded layer under the mouse changes or blocks the plant. Mode keys, offset pages,
 * the reset of the mode after a cast, clearing beacons into unit posts and finding a cursor by
 * team are also covered.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CursorTests : SceneTest
{
	static RTSCommandBeacon[] Planted() { return Object.FindObjectsOfType<RTSCommandBeacon>(); }

	[Fact]
	public void ClicksOnTheGroundPlantTheModesBeaconsAtTheCursor()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		Input.Press(KeyCode.LeftShift);
		Click(KeyCode.Mouse0, 10, 5);
		Input.Release(KeyCode.LeftShift);
		Click(KeyCode.Mouse1, -10, 5);
		RTSCommandBeacon plain = Planted().Single(b => !(b is RTSMoveCommandBeacon));
		RTSMoveCommandBeacon move = Object.FindObjectOfType<RTSMoveCommandBeacon>();
		// Beacons land two units above the clicked ground point: a click at (10, 5) plants at (10,
		// 2, 5).
		Assert.Equal(new Vector3(10, 2, 5), plain.transform.position);
		Assert.True(plain.altMode);
		Assert.Equal(new Vector3(-10, 2, 5), move.transform.position);
		Assert.False(move.altMode);
		Assert.Same(cursor, move.myCursor);
		Assert.Same(RTSUtils.FindCommander(0), move.myCommander);
		Assert.Equal(-2, cursor.GetCastsLeft(1));
	}

	[Fact]
	public void CastLimitCooldownAndSpacingRefusePlants()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		// The limit of 1 sits at index 1, the slot that secondary clicks draw on, so the second
		// secondary click is refused and 0 casts remain.
		cursor.outputParameters.castLimits = new[] { -1, 1, -1, -1 };
		// A one-unit cooldown on beacon 0 refuses the second primary click made right after the
		// first, so the count reaches only 2: one secondary and one primary.
		cursor.cmdBcnBeacons[0].castDelay = 1;
		Click(KeyCode.Mouse1, 10, 5);
		Click(KeyCode.Mouse1, 20, 5);
		Assert.Single(Planted());
		Assert.Equal(0, cursor.GetCastsLeft(1));
		Click(KeyCode.Mouse0, -10, 5);
		Click(KeyCode.Mouse0, -20, 5);
		Assert.Equal(2, Planted().Length);
		// Once the cooldown has run out, the next click plants at (-20, 5), where a plant was
		// refused earlier, and the count stops at 3.
		Engine.Step(50);
		Click(KeyCode.Mouse0, -20, 5);
		Click(KeyCode.Mouse0, -20.5f, 5);
		Assert.Equal(3, Planted().Length);
	}

	[Fact]
	public void OverAUnitTheTargetModesBeaconIsPlanted()
	{
		Battlefield();
		Cursor();
		// A team-1 dummy under the click makes the primary mode plant its Target beacon rather
		// than its ground beacon.
		Dummy(1, new Vector3(10, 0, 5));
		Click(KeyCode.Mouse0, 10, 5);
		Assert.Equal("Target(Clone)", Planted().Single().name);
	}

	[Fact]
	public void OverAHudBoardOrAnExclusionAreaNothingIsPlanted()
	{
		Battlefield();
		// The mask 1 << 11 covers layer 11, the exclusion box's layer, so a click on that box
		// plants nothing.
		Cursor().inputParameters.exclusionMask = 1 << 11;
		BoxCollider board = Add<BoxCollider>("Board"), exclusion = Add<BoxCollider>("Exclusion");
		board.gameObject.layer = GuiLayer;
		board.transform.position = new Vector3(1010, 0, 5);
		exclusion.gameObject.layer = 11;
		exclusion.transform.position = new Vector3(-10, 0, 5);
		Click(KeyCode.Mouse0, 10, 5);
		Click(KeyCode.Mouse0, -10, 5);
		Assert.Empty(Planted());
	}

	[Fact]
	public void ModeKeysAndOffsetPagesChooseTheModeAndItResetsAfterTheCast()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		cursor.inputParameters.primaryModeKeys = new[] { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 };
		cursor.inputParameters.offsetKeys = new[] { KeyCode.Q, KeyCode.W };
		// Offset amounts shift the mode index per page: with page 1 chosen by Tab, mode 0 becomes
		// mode 1.
		cursor.inputParameters.offsetAmounts = new[] { 0, 1 };
		RTSCursorOffsetPageSync pages = Add<RTSCursorOffsetPageSync>("Pages");
		pages.myCursor = cursor;
		pages.targets = new[] { new GameObject("Page0"), new GameObject("Page1") };
		Engine.Step();
		Input.Press(KeyCode.Alpha3);
		Engine.Step();
		Input.Release(KeyCode.Alpha3);
		Engine.Step();
		// Alpha3, the third mode key, selects mode 2, and the choice holds after the key is
		// released.
		Assert.Equal(2, cursor.PrimaryCursorMode);
		Click(KeyCode.Mouse0, 10, 5);
		Assert.Equal("Plain(Clone)", Planted().Single().name);
		// The cast returns the primary mode to 0.
		Assert.Equal(0, cursor.PrimaryCursorMode);
		Input.Press(KeyCode.Tab);
		Engine.Step();
		Assert.Equal(1, cursor.OffsetIndex);
		Assert.Equal(1, cursor.PrimaryCursorMode);
		// One more step lets the page sync show page 1 and hide page 0.
		Engine.Step();
		Assert.False(pages.targets[0].activeSelf);
		Assert.True(pages.targets[1].activeSelf);
	}

	[Fact]
	public void WithoutSelectionBoxOrOffsetPagesTheCursorStartsAndTakesModeKeys()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		Object.FindObjectOfType<SelectionBoxManager>().gameObject.SetActive(false);
		cursor.inputParameters.primaryModeKeys = new[] { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 };
		// castOnModeSelect makes choosing mode 2 plant its beacon at once at the mouse position
		// with no click, even with the selection box off and Tab held, and the mode then returns
		// to 0.
		cursor.cmdBcnBeacons[2].castOnModeSelect = true;
		Mouse(10, 5);
		Engine.Step();
		Input.Press(KeyCode.Tab);
		Input.Press(KeyCode.Alpha3);
		Engine.Step();
		Input.Release(KeyCode.Alpha3);
		Engine.Step();
		Assert.Equal(new Vector3(10, 2, 5), Planted().Single().transform.position);
		Assert.Equal(0, cursor.PrimaryCursorMode);
	}

	[Fact]
	public void KeysAreReadOnEveryFrameWhateverItsFixedSteps()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		// With a 0.01-second frame, the click is still caught and cast in mode 2.
		Time.deltaTime = 0.01f;
		Engine.Step();
		cursor.PrimaryCursorMode = 2;
		Click(KeyCode.Mouse0, 10, 5);
		Assert.Equal("Plain(Clone)", Planted().Single().name);
		Assert.Equal(0, cursor.PrimaryCursorMode);
	}

	[Fact]
	public void APrimaryModeOutsideTheBeaconsDoesNotStopASecondaryPlant()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		// Mode 7 has no beacon, yet a secondary click still plants the move beacon.
		cursor.PrimaryCursorMode = 7;
		Click(KeyCode.Mouse1, 10, 5);
		Assert.NotNull(Object.FindObjectOfType<RTSMoveCommandBeacon>());
	}

	[Fact]
	public void ClearCommandBeaconsPostsSubjectsThereAndFindCursorAndSetActive()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		RTSUnit unit = Dummy(0, Vector3.zero);
		Click(KeyCode.Mouse1, 10, 5);
		Planted()[0].subject = unit;
		cursor.ClearCommandBeacons();
		Engine.Step();
		Assert.Empty(Planted());
		// Clearing removes the beacons and leaves the subject's post at the beacon's position.
		Assert.Equal(new Vector3(10, 2, 5), unit.navigationParameters.v3Post);
		Assert.Same(cursor, RTSCursor.FindCursor(0));
		// This scene has no team-1 cursor, so the lookup gives null.
		Assert.Null(RTSCursor.FindCursor(1));
		Click(KeyCode.Mouse0, -10, 5);
		cursor.SetActive(false);
		Assert.False(cursor.gameObject.activeSelf);
	}
}
