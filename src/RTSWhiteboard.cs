using UnityEngine;

//Note: This is game specific in that it is assured that a given game will have at
//		at most two teams. This is used in FindCommander calls in RTSCombatZone
public class RTSWhiteboard : MonoBehaviour
{
	public RTSUnit[] allUnits;
	public RTSNavZone[] allZones;
	public RTSCommander[] allCommanders;
	public int[] moveBeaconCount;
	public LayerMask beaconMask, guiMask, unitMask, terrainMask;
	public int refreshFrameDelay = 15;
	
	public string hudCamTag = "HUDCam";
	
	/// <summary>
	/// Number of rows PrioritySort creates; a targetPriority above this has no row.
	/// </summary>
	public static int maxTargetPriority = 5; 
	
	public enum StandingOrderType
	{
		Bravery,
		ChaseRange,
		CombatRange,
		CombatHealth
	};
	
	private int frameCount = 0;
	
	void Start()
	{
		//we assume this will be refreshed every once and a while
		allUnits = FindObjectsOfType<RTSUnit>();
		allZones = FindObjectsOfType<RTSNavZone>();
		allCommanders = FindObjectsOfType<RTSCommander>();
		// One beacon counter per commander found at start; commanders added later get no slot.
		moveBeaconCount = new int[allCommanders.Length];
	}
	
	void Update()
	{
		//This is kind of a hack-ish solution...
		if ( frameCount >= refreshFrameDelay )
		{
			allUnits = FindObjectsOfType<RTSUnit>();
			allZones = FindObjectsOfType<RTSNavZone>();
			frameCount = 0;
		}
		frameCount++;
	}
	
	//a mirror into the reusable functions in RTSUtils
	public static RTSCommander FindCommander( int teamNo )
	{ return RTSUtils.FindCommander( teamNo ); }
	
	public static RTSUnit FindClosestUnit( Vector3 refPos, ref RTSUnit[] list )
	{ return RTSUtils.FindClosestUnit( refPos, ref list ); }
	
	public static RTSUnit FindClosestUnitWithoutMoveBeacon( Vector3 refPos, ref RTSUnit[] list )
	{ return RTSUtils.FindClosestUnitWithoutMoveBeacon( refPos, ref list ); }
}
