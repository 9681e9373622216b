using UnityEngine;

public class RTSCursorMouseOverDisable : MouseOverDisable
{
	/*Script Description: Simple mouseover component for disabling some cursor functionality*/
	//Variables
	public int cursorTeamNumber;

	//Functions
	//Component finders
	void Start()
	{
		RTSCursor[] cursors = FindObjectsOfType<RTSCursor>();
		foreach ( RTSCursor cursor in cursors )
		{
			// Only the last cursor found for cursorTeamNumber is kept as the single target.
			if ( cursor.armyParameters.teamNumber == cursorTeamNumber )
			{
				disableList = new GameObject[1];
				disableList[0] = cursor.gameObject; 
			}
		}
	}
}
