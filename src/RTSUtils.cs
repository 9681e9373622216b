/*
 * Provides static lookups and selections over commanders, units and move beacons. Searches that
 * return arrays allocate one as long as the input, pack matches from index 0, then pass it to
 * GenUtils.CullNulls to drop the unused tail. The single-unit pickers skip null entries and keep
 * the first of any tie, because they compare strictly. RTSWhiteboard forwards some calls here.
 */
using UnityEngine;

//Place all your RTS utility functions here
public class RTSUtils : MonoBehaviour
{
	void Start()
	{
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Returns the first commander with a matching team number, or null; the scan order is whatever
	/// FindObjectsOfType yields.
	/// </summary>
	public static RTSCommander FindCommander( int teamNo )
	{
		RTSCommander[] commanders = FindObjectsOfType<RTSCommander>();
		foreach( RTSCommander commander in commanders )
		{
			if ( commander.intTeamNumber == teamNo )
			{ return commander; }
		}
		
		return null;
	}
	
	/// <summary>
	/// Collects the members of the team commander's army that have no move beacon, in army order.
	/// </summary>
	public static RTSUnit[] FindUnitsWithoutMoveBeacons( int teamNo )
	{
		RTSCommander myCommander = FindCommander( teamNo );
		
		RTSUnit[] unitsWoBeacons = new RTSUnit[myCommander.myArmy.Length];
		int validIndex = 0;
		foreach ( RTSUnit unit in myCommander.myArmy )
		{
			if ( unit != null && unit.navigationParameters.myMoveBeacon == null )
			{
				unitsWoBeacons[validIndex] = unit;
				validIndex++;
			}
		}
		
		return GenUtils.CullNulls<RTSUnit>( ref unitsWoBeacons );
	}
	
	public static RTSMoveCommandBeacon[] FindMoveCommandBeaconsWithoutSubject( int teamNo )
	{
		RTSMoveCommandBeacon[] beacons = FindObjectsOfType<RTSMoveCommandBeacon>();
		RTSMoveCommandBeacon[] beaconsWoSubj = new RTSMoveCommandBeacon[beacons.Length];
		int validIndex = 0;
		foreach ( RTSMoveCommandBeacon beacon in beacons )
		{
			if ( beacon != null && beacon.subject == null && beacon.TeamNumber == teamNo )
			{
				beaconsWoSubj[validIndex] = beacon;
				validIndex++;
			}
		}
		return GenUtils.CullNulls<RTSMoveCommandBeacon>( ref beaconsWoSubj );
	}
	
	/// <summary>
	/// Keeps the RTSUnit components of the given colliders and drops colliders that have none.
	/// </summary>
	public static RTSUnit[] GetRTSUnits( Collider[] l )
	{
		RTSUnit[] units = new RTSUnit[l.Length];
		int validIndex = 0;
		foreach ( Collider col in l )
		{
			RTSUnit unit = col.GetComponent<RTSUnit>();
			if ( unit != null )
			{
				units[validIndex] = unit;
				validIndex++;
			}
		}
		return GenUtils.CullNulls<RTSUnit>( ref units );
	}
	
	/// <summary>
	/// Returns the nearest non-null unit to refPos by straight-line distance, or null for an empty
	/// or all-null list.
	/// </summary>
	public static RTSUnit FindClosestUnit( Vector3 refPos, ref RTSUnit[] list )
	{
		float shortestDistance = float.MaxValue;
		RTSUnit closestUnit = null; 
		foreach( RTSUnit unit in list )
		{
			if ( unit != null )
			{
				float unitRefDist = Vector3.Distance( unit.transform.position, refPos );
				if ( unitRefDist < shortestDistance )
				{
					shortestDistance = unitRefDist;
					closestUnit = unit;
				}
			}
		}
		
		return closestUnit;
	}
	
	/// <summary>
	/// Narrows the list to units of the given type first, then picks the nearest one without a move
	/// beacon.
	/// </summary>
	public static RTSUnit FindClosestUnitWithoutMoveBeacon( Vector3 refPos, ref RTSUnit[] list, string type )
	{
		RTSUnit[] typedUnits = FilterForType( ref list, type );
		return FindClosestUnitWithoutMoveBeacon( refPos, ref typedUnits );
	}
	
	public static RTSUnit FindClosestUnitWithoutMoveBeacon( Vector3 refPos, ref RTSUnit[] list )
	{
		float shortestDistance = float.MaxValue;
		RTSUnit closestUnit = null; 
		foreach( RTSUnit unit in list )
		{
			if ( unit != null )
			{
				float unitRefDist = Vector3.Distance( unit.transform.position, refPos );
				// Units with a beacon are skipped without lowering shortestDistance, so a nearer
				// unit with a beacon never hides a farther one without.
				if ( unitRefDist < shortestDistance && unit.navigationParameters.myMoveBeacon == null )
				{
					shortestDistance = unitRefDist;
					closestUnit = unit;
				}
			}
		}
		
		return closestUnit;
	}
	
	/// <summary>
	/// Picks the unit with the lowest orderCount; the earliest one wins a tie.
	/// </summary>
	public static RTSUnit FindLeastRecentlyOrdered( ref RTSUnit[] list )
	{
		int leastOrderCount = int.MaxValue;
		RTSUnit lastOrderedUnit = null;
		foreach( RTSUnit unit in list )
		{
			if ( unit != null )
			{
				if ( unit.armyParameters.orderCount < leastOrderCount )
				{
					leastOrderCount = unit.armyParameters.orderCount;
					lastOrderedUnit = unit;
				}
			}
		}
		
		return lastOrderedUnit;
	}
	
	public static RTSUnit FindLeastRecentlyOrderedWithoutMoveBeacon( ref RTSUnit[] list, string type )
	{
		RTSUnit[] typedUnits = FilterForType( ref list, type );
		return FindLeastRecentlyOrderedWithoutMoveBeacon( ref typedUnits );
	}
	
	/// <summary>
	/// Works like FindLeastRecentlyOrdered, but only units with no move beacon can be chosen.
	/// </summary>
	public static RTSUnit FindLeastRecentlyOrderedWithoutMoveBeacon( ref RTSUnit[] list )
	{
		int leastOrderCount = int.MaxValue;
		RTSUnit lastOrderedUnit = null;
		foreach( RTSUnit unit in list )
		{
			if ( unit != null )
			{
				if ( unit.armyParameters.orderCount < leastOrderCount && unit.navigationParameters.myMoveBeacon == null )
				{
					leastOrderCount = unit.armyParameters.orderCount;
					lastOrderedUnit = unit;
				}
			}
		}
		
		return lastOrderedUnit;
	}
	
	/// <summary>
	/// Picks the unit with the highest targetPriority; starting from int.MinValue means any
	/// non-null unit beats the start value.
	/// </summary>
	public static RTSUnit FindHighestPriority( ref RTSUnit[] list )
	{
		int highestPriority = int.MinValue;
		RTSUnit highestPriorityUnit = null;
		foreach( RTSUnit unit in list )
		{
			if ( unit != null )
			{
				if ( highestPriority < unit.combatParameters.targetPriority )
				{
					highestPriority = unit.combatParameters.targetPriority;
					highestPriorityUnit = unit;
				}
			}	
		}
		
		return highestPriorityUnit;
	}
	
	/// <summary>
	/// Buckets units by targetPriority: priority p lands in bucket p-1, so the buckets cover 1 to
	/// RTSWhiteboard.maxTargetPriority, and units at 0 or below are left out. Each bucket is as
	/// long as the list, filled from index 0 and null after its last unit. For priorities 2, 0, 2,
	/// 5, bucket 1 holds two units and bucket 4 holds one.
	/// </summary>
	public static RTSUnit[][] PrioritySort( ref RTSUnit[] list )
	{
		RTSUnit[][] orderedByPriority = new RTSUnit[RTSWhiteboard.maxTargetPriority][];
		for( int i = 0; i < RTSWhiteboard.maxTargetPriority; i++ )
		{
			orderedByPriority[i] = new RTSUnit[list.Length];
		}
		
		// Holds the next free slot in each bucket.
		int[] currOpenIndex = new int[RTSWhiteboard.maxTargetPriority];
		foreach( RTSUnit unit in list ) //for every unit in the list
		{
			if ( unit != null && unit.combatParameters.targetPriority > 0 )
			{
				orderedByPriority[unit.combatParameters.targetPriority-1][currOpenIndex[unit.combatParameters.targetPriority-1]] = unit;
				currOpenIndex[unit.combatParameters.targetPriority-1]++;
			}
		}
		
		return orderedByPriority;
	}
	
	/// <summary>
	/// Keeps units whose targetPriority is at least priority, in input order.
	/// </summary>
	public static RTSUnit[] FilterByTargetPriority( ref RTSUnit[] list, int priority )
	{
		RTSUnit[] orderedUnits = new RTSUnit[list.Length];
		int currInd = 0;
		foreach( RTSUnit unit in list )
		{
			if ( unit.combatParameters.targetPriority >= priority )
			{
				orderedUnits[currInd] = unit;
				currInd++;
			}
		}
		
		return GenUtils.CullNulls<RTSUnit>( ref orderedUnits );
	}
	
	/// <summary>
	/// Type matching ignores case; for "any" the result is the whole list without its nulls.
	/// </summary>
	public static RTSUnit[] FilterForType( ref RTSUnit[] list, string type )
	{
		// Sized to the input so every match fits before CullNulls trims it.
		RTSUnit[] orderedList = new RTSUnit[list.Length];
		
		//for the case where "ANY" type is specified, just return original list
		if ( type.ToLower() == "Any".ToLower() )
		{ orderedList = DeepCopyUnitList( ref list ); return GenUtils.CullNulls<RTSUnit>( ref orderedList ); }
		int currIndex = 0;
		foreach( RTSUnit unit in list )
		{
			if ( unit != null && unit.combatParameters.type.ToLower() == type.ToLower() )
			{
				orderedList[currIndex] = unit;
				currIndex++;
			}
		}
		
		return GenUtils.CullNulls<RTSUnit>( ref orderedList );
	}
	
	/// <summary>
	/// Applies the same filter to move beacons, matching each beacon's type without regard to case;
	/// "any" returns the whole list minus its nulls.
	/// </summary>
	public static RTSMoveCommandBeacon[] FilterForType( ref RTSMoveCommandBeacon[] list, string type )
	{
		RTSMoveCommandBeacon[] orderedList = new RTSMoveCommandBeacon[list.Length];
		if ( type.ToLower() == "Any".ToLower() )
		{ orderedList = GenUtils.DeepCopy<RTSMoveCommandBeacon>( ref list ); return GenUtils.CullNulls<RTSMoveCommandBeacon>( ref orderedList ); }
		
		int currIndex = 0;
		foreach( RTSMoveCommandBeacon beacon in list )
		{
			if ( beacon != null && beacon.type.ToLower() == type.ToLower() )
			{
				orderedList[currIndex] = beacon;
				currIndex++;
			}
		}
		
		return GenUtils.CullNulls<RTSMoveCommandBeacon>( ref orderedList );
	}
	
	/// <summary>
	/// Wraps GenUtils.DeepCopy for unit arrays.
	/// </summary>
	public static RTSUnit[] DeepCopyUnitList( ref RTSUnit[] original )
	{
		return GenUtils.DeepCopy<RTSUnit>( ref original );
	}
	
	/// <summary>
	/// Wraps GenUtils.SetActiveObjects.
	/// </summary>
	public static void EnableList( ref GameObject[] list, bool mode )
	{
		GenUtils.SetActiveObjects( ref list, mode );
	}
	
	/// <summary>
	/// Picks random half-widths between minRange and maxRange for x and z, then a point inside that
	/// box around anchor, with y unchanged. The result can fall nearer than minRange: with a range
	/// of 2 to 4 and a half-width of 3, the x offset can be anything from -3 to 3.
	/// </summary>
	public static Vector3 PositionOffset( Vector3 anchor, float minRange, float maxRange )
	{
		float randRangeX = Random.Range( minRange, maxRange );
		float randRangeZ = Random.Range( minRange, maxRange );
		Vector3 randomOffset = new Vector3( Random.Range( -randRangeX, randRangeX ), 0, 
			Random.Range( -randRangeZ, randRangeZ ) );
		return anchor + randomOffset;
	}
}
