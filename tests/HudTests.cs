/*
 * Builds HUD widgets beside a cursor and checks the effect of each. Cast counters and clock
 * displays show the casts and cooldown left and light their icons. A click-mode button on a
 * GUI-layer board sets the primary mode and lights its indicator. A pickup touched by a
 * Hero-tagged collider raises a cast limit and is destroyed. Click-disable and mouse-over-disable
 * boards cancel a selection drag or deactivate the cursor.
 */
using UnityEngine;
using Xunit;

public class HudTests : SceneTest
{
	static T Hud<T>(string name, string iconName = null) where T : Component
	{
		T hud = Add<T>(name);
		// The optional empty child named iconName gives the widget an icon object to switch on and
		// off.
		if (iconName != null) new GameObject(iconName).transform.parent = hud.transform;
		return hud;
	}

	static BoxCollider Board(float x, float z)
	{
		BoxCollider board = Add<BoxCollider>("Board");
		board.gameObject.layer = GuiLayer;
		board.transform.position = new Vector3(x, 1, z);
		// A 4 by 4 board on the GUI layer lies under the mouse when the mouse is set to the
		// board's x and z.
		board.size = new Vector3(4, 1, 4);
		return board;
	}

	[Fact]
	public void CastCountAndClockShowWhatIsLeftAndLightTheirIcons()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		cursor.outputParameters.castLimits = new[] { -1, 2, -1, -1 };
		cursor.cmdBcnBeacons[0].castDelay = 1;
		RTSCursorCastCount count = Hud<RTSCursorCastCount>("Count", "waitIcon");
		count.mode = 1;
		RTSCursorCastCount unlimited = Hud<RTSCursorCastCount>("Unlimited");
		RTSCursorClockDisplay clock = Hud<RTSCursorClockDisplay>("Clock", "highlight");
		Hud<RTSCursorClockDisplay>("Iconless");
		// Console output is captured for the first step only, so the test can require that no
		// "Error in" line is logged while widgets without icons, such as Iconless, start up.
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		Engine.Step();
		System.Console.SetOut(console);
		Assert.DoesNotContain("Error in", log.ToString());
		// The counter whose mode is left unset is destroyed at start, while the mode-1 counter
		// stays.
		Assert.True(Gone(unlimited));
		Assert.Equal("2", count.GetComponent<TextMesh>().text);
		Assert.False(count.waitIcon.activeSelf);
		Click(KeyCode.Mouse1, 10, 5);
		Click(KeyCode.Mouse1, 20, 5);
		Assert.Equal("0", count.GetComponent<TextMesh>().text);
		// With the limit of 2 spent, the counter reads 0 and its wait icon lights.
		Assert.True(count.waitIcon.activeSelf);
		Click(KeyCode.Mouse0, -10, 5);
		// Of the 1-second cooldown, 0.98 remains, so 0.02 seconds has passed by the time the text
		// is read.
		Assert.Equal("0.98", clock.GetComponent<TextMesh>().text);
		Assert.True(clock.waitIcon.activeSelf);
		Engine.Step(50);
		// Once the cooldown has run out, the text is emptied and the icon is switched off.
		Assert.Equal("", clock.GetComponent<TextMesh>().text);
		Assert.False(clock.waitIcon.activeSelf);
	}

	[Fact]
	public void ClickModeButtonSetsThePrimaryModeAndItsIndicatorLights()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		BoxCollider button = Board(40, 40);
		button.gameObject.AddComponent<RTSCursorModeIndicator>();
		new GameObject("highlight").transform.parent = button.transform;
		button.gameObject.AddComponent<RTSCursorClickMode>().mode = 2;
		Engine.Step();
		Mouse(40, 40);
		Input.Press(KeyCode.Mouse0);
		// Holding Mouse0 over the button for two steps selects mode 2 and turns on the indicator's
		// highlight child.
		Engine.Step(2);
		Assert.Equal(2, cursor.PrimaryCursorMode);
		Assert.True(button.transform.Find("highlight").gameObject.activeSelf);
	}

	[Fact]
	public void CastLimitPickupRaisesTheLimitWhenAHeroTouchesIt()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		cursor.outputParameters.castLimits = new[] { -1, 1, -1, -1 };
		RTSCursorCastLimitPickup pickup = Add<BoxCollider>("Pickup").gameObject.AddComponent<RTSCursorCastLimitPickup>();
		pickup.mode = 1;
		pickup.limIncrease = 2;
		BoxCollider hero = Add<BoxCollider>("Hero");
		hero.tag = "Hero";
		hero.transform.position = new Vector3(20, 0, 0);
		Engine.Step();
		// The hero starts 20 units away and is moved onto the pickup at the origin, so the touch
		// is a new overlap that raises the limit from 1 by limIncrease 2 to 3.
		hero.transform.position = Vector3.zero;
		Engine.Step();
		Assert.Equal(3, cursor.outputParameters.castLimits[1]);
		Assert.True(Gone(pickup));
	}

	[Fact]
	public void ClickingAClickDisableBoardCancelsTheSelectionDrag()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		Board(0, 0).gameObject.AddComponent<RTSCursorMouseClickDisable>();
		Unit(0, new Vector3(20, 0, 0));
		Engine.Step();
		// The drag starts on the board at the origin and spans the unit at (20, 0). The board
		// cancels the drag, so nothing is selected.
		Drag(0, 0, 30, 5);
		Assert.Empty(cursor.armyParameters.selectedUnits);
	}

	[Fact]
	public void MouseOverDisableBoardDeactivatesTheCursorWhileTheMouseIsOverIt()
	{
		Battlefield();
		RTSCursor cursor = Cursor();
		Board(-30, -30).gameObject.AddComponent<RTSCursorMouseOverDisable>();
		Engine.Step();
		Mouse(-30, -30);
		Engine.Step();
		// The cursor stays off while the mouse rests on the board and comes back on once the mouse
		// leaves it.
		Assert.False(cursor.gameObject.activeSelf);
		Mouse(30, 30);
		Engine.Step();
		Assert.True(cursor.gameObject.activeSelf);
	}
}
