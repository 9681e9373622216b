using System;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds test scenes the way the example does: GameObjects, components and their public fields,
/// then frames of the stand-in's loop. Each test starts from an empty scene.
/// </summary>
public abstract class SceneTest
{
	protected const int TerrainLayer = 8, UnitLayer = 9, GuiLayer = 10;

	protected SceneTest() { Engine.Clear(); }

	protected static T Add<T>(string name = "Object") where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static T Child<T>(Component parent, string name = "Child") where T : Component
	{
		T c = Add<T>(name);
		c.transform.parent = parent.transform;
		c.transform.localPosition = Vector3.zero;
		return c;
	}

	protected static T Prefab<T>(string name = "Prefab") where T : Component
	{
		T c = Add<T>(name);
		Engine.KeepAsPrefab(c.gameObject);
		return c;
	}

	protected static RTSWhiteboard Whiteboard()
	{
		RTSWhiteboard board = Add<RTSWhiteboard>("Whiteboard");
		board.terrainMask = 1 << TerrainLayer;
		board.unitMask = 1 << UnitLayer;
		board.guiMask = 1 << GuiLayer;
		return board;
	}

	protected static RTSCommander Commander(int team, params int[] enemies)
	{
		RTSCommander commander = Add<RTSCommander>("Commander" + team);
		commander.intTeamNumber = team;
		commander.enemyTeams = enemies;
		return commander;
	}

	/// <summary>Two enemy commanders, a whiteboard, cameras and ground.</summary>
	protected static void Battlefield()
	{
		Whiteboard();
		Commander(0, 1);
		Commander(1, 0);
		Add<Camera>("Main Camera").tag = "MainCamera";
		Camera.main.transform.position = new Vector3(0, 50, 0);
		Camera hud = Add<Camera>("HUD Camera");
		hud.tag = "HUDCam";
		hud.transform.position = new Vector3(1000, 50, 0);
		BoxCollider ground = Add<BoxCollider>("Ground");
		ground.gameObject.layer = TerrainLayer;
		ground.size = new Vector3(200, 1, 200);
		ground.transform.position = new Vector3(0, -0.5f, 0);
	}

	protected static RTSUnit Unit(int team, Vector3 position, int damage = 0, float radarRadius = 20)
	{
		RTSUnit unit = Add<RTSUnit>("Unit" + team);
		unit.gameObject.layer = UnitLayer;
		unit.transform.position = position;
		unit.armyParameters.intTeamNumber = team;
		if (damage > 0) unit.gameObject.AddComponent<RTSWeapon>().damage = damage;
		Child<RTSRadar>(unit, "Radar").GetComponent<SphereCollider>().radius = radarRadius;
		return unit;
	}

	/// <summary>A unit whose RTSUnit never runs: radars and queries see it, it stays where it is put.</summary>
	protected static RTSUnit Dummy(int team, Vector3 position, int threat = 1)
	{
		RTSUnit unit = Add<RTSUnit>("Dummy" + team);
		unit.enabled = false;
		unit.gameObject.layer = UnitLayer;
		unit.transform.position = position;
		unit.armyParameters.intTeamNumber = team;
		unit.combatParameters.threatRating = threat;
		return unit;
	}

	/// <summary>A team 0 cursor with a selection box; beacons: plain, move (1), plain, target (3).</summary>
	protected static RTSCursor Cursor()
	{
		Add<SelectionBoxManager>("Selection Box");
		RTSCursor cursor = Add<RTSCursor>("Cursor");
		cursor.cmdBcnBeacons = new[] { Prefab<RTSCommandBeacon>("Plain"), Prefab<RTSMoveCommandBeacon>("Move"),
			Prefab<RTSCommandBeacon>("Plain"), Prefab<RTSCommandBeacon>("Target") };
		return cursor;
	}

	/// <summary>Moves the mouse over a world point under the main camera at (0, 50, 0).</summary>
	protected static void Mouse(float x, float z) { Input.mousePosition = new Vector3(x, z, 0); }

	protected static void Click(KeyCode key, float x, float z)
	{
		Mouse(x, z);
		Input.Press(key);
		Engine.Step();
		Input.Release(key);
		Engine.Step();
	}

	/// <summary>Drags the primary button from one world point to another.</summary>
	protected static void Drag(float fromX, float fromZ, float toX, float toZ)
	{
		Mouse(fromX, fromZ);
		Input.Press(KeyCode.Mouse0);
		Engine.Step();
		Mouse(toX, toZ);
		Engine.Step(2);
		Input.Release(KeyCode.Mouse0);
		Engine.Step();
	}

	protected static bool Gone(UnityEngine.Object o) { return o == null; }
}
