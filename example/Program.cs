// Plays the engine's part: builds one small scene from the scripts, as a scene in the engine would
// hold them, runs about ten seconds of its frames and prints what happens.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Layer numbers become bit masks below: layer 8 gives 1 &lt;&lt; 8 = 256 for the terrain mask,
	/// and layer 9 gives 512 for the unit mask.
	/// </summary>
	const int TerrainLayer = 8, UnitLayer = 9;

	static void Main()
	{
		var board = new GameObject("Whiteboard").AddComponent<RTSWhiteboard>();
		board.terrainMask = 1 << TerrainLayer;
		board.unitMask = 1 << UnitLayer;
		// Each commander lists the other team as its only enemy, so team 0 fights team 1 and the
		// reverse, each with a chase range of 30.
		Commander(0, 1);
		Commander(1, 0);
		// Camera.main is looked up by the MainCamera tag, so mouse positions are read through the
		// first camera; the second sits far off at x 1000.
		Camera("Main Camera", "MainCamera", new Vector3(0, 50, 0));
		Camera("HUD Camera", "HUDCam", new Vector3(1000, 50, 0));
		var ground = new GameObject("Ground");
		ground.layer = TerrainLayer;
		// A box 1 high centred at y -0.5 puts the ground's top face at y 0, where the units stand.
		ground.transform.position = new Vector3(0, -0.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
		new GameObject("Selection Box").AddComponent<SelectionBoxManager>();

		var cursor = new GameObject("Cursor").AddComponent<RTSCursor>();
		cursor.targetTagIndex = 0;
		// Both beacons, like the health bar, are kept out of the scene, so they run only as copies
		// made by Instantiate.
		cursor.cmdBcnBeacons = new[] { Beacon<RTSCommandBeacon>("Target Beacon"), Beacon<RTSMoveCommandBeacon>("Move Beacon") };

		var healthBar = new GameObject("Health Bar");
		healthBar.AddComponent<HealthBar>();
		Engine.KeepAsPrefab(healthBar);
		RTSUnit[] units =
		{
			Unit("Blue 1", 0, new Vector3(-12, 0, -4), healthBar), Unit("Blue 2", 0, new Vector3(-12, 0, 4), healthBar),
			Unit("Blue 3", 0, new Vector3(-16, 0, 0), healthBar),
			Unit("Red 1", 1, new Vector3(12, 0, -4), healthBar), Unit("Red 2", 1, new Vector3(12, 0, 4), healthBar),
			Unit("Red 3", 1, new Vector3(16, 0, 0), healthBar),
		};
		Zone(0, new Vector3(-25, 0, 0));
		Zone(1, new Vector3(25, 0, 0));

		var display = new GameObject("Chase Range Display").AddComponent<StandingOrdersDisplay>();
		display.type = RTSWhiteboard.StandingOrderType.ChaseRange;
		var counter = new GameObject("Blue Counter").AddComponent<RTSUnitCounter>();
		counter.type = "Any";

		for (int second = 1; second <= 10; second++)
		{
			if (second == 2)
			{
				// One secondary-button click on the ground orders the closest blue unit there.
				Input.mousePosition = new Vector3(-16, 20, 0);
				// Press makes the button count as down for the one Step that follows; Release then
				// marks it up for the first frame of the next Step.
				Input.Press(KeyCode.Mouse1);
				Engine.Step();
				Input.Release(KeyCode.Mouse1);
				Console.WriteLine("Move order given at (-16, 20)");
			}
			// 50 frames at the default 0.02 s delta make one second per pass of the loop.
			Engine.Step(50);
			Console.WriteLine("t=" + second + "s  blue units: " + counter.GetComponent<TextMesh>().text
				+ "  chase range: " + display.GetComponent<TextMesh>().text);
			// Destroyed units compare equal to null through the engine's equality operator, so
			// they drop out here and in the survivor list.
			foreach (RTSUnit u in units.Where(u => u != null))
			{
				RTSUnit target = u.combatParameters.attackTarget;
				Console.WriteLine("  " + u.name + " team " + u.armyParameters.intTeamNumber + " at " + u.transform.position
					+ " health " + u.GetComponent<Killable>().health + " target " + (target != null ? target.name : "none"));
			}
		}
		Console.WriteLine("Survivors: " + string.Join(", ", units.Where(u => u != null).Select(u => u.name)));
	}

	static void Commander(int team, int enemy)
	{
		var commander = new GameObject("Commander " + team).AddComponent<RTSCommander>();
		commander.intTeamNumber = team;
		commander.enemyTeams = new[] { enemy };
		commander.standingOrders.chaseRange = 30;
	}

	static void Camera(string name, string tag, Vector3 position)
	{
		var cam = new GameObject(name);
		cam.tag = tag;
		cam.transform.position = position;
		cam.AddComponent<Camera>();
	}

	static RTSCommandBeacon Beacon<T>(string name) where T : RTSCommandBeacon
	{
		var beacon = new GameObject(name).AddComponent<T>();
		Engine.KeepAsPrefab(beacon.gameObject);
		return beacon;
	}

	static RTSUnit Unit(string name, int team, Vector3 position, GameObject healthBar)
	{
		var go = new GameObject(name);
		go.layer = UnitLayer;
		go.transform.position = position;
		var unit = go.AddComponent<RTSUnit>();
		unit.armyParameters.intTeamNumber = team;
		unit.indicators.healthBar = healthBar;
		// Blue units deal 2 damage and red units 1.
		go.AddComponent<RTSWeapon>().damage = 2 - team;
		// The radar is a child at the unit's own position with a sphere of radius 30.
		var radar = new GameObject(name + " Radar");
		radar.transform.parent = go.transform;
		radar.transform.localPosition = Vector3.zero;
		radar.AddComponent<SphereCollider>().radius = 30;
		radar.AddComponent<RTSRadar>();
		return unit;
	}

	static void Zone(int team, Vector3 position)
	{
		var zone = new GameObject("Zone " + team);
		zone.transform.position = position;
		zone.AddComponent<RTSNavZone>().intTeamNumber = team;
		zone.GetComponent<SphereCollider>().radius = 10;
	}
}
