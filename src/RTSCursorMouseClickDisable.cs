/*
 * Switches off selection-box mode on the cursor of team cursorTeamNumber while the inherited
 * disableMode flag is set. It clears that flag when the left mouse button is released.
 */
using UnityEngine;

public class RTSCursorMouseClickDisable : MouseClickDisable
{
	/*Script Description: Simple mouseover component for disabling some cursor functionality*/
	//Variables
	public int cursorTeamNumber;

	//Component finders
	void Start()
	{
		RefreshDeacivateList();
	}
	
	//Procedures
	void Update()
	{
		// This check runs first, so on release the flag is cleared before the repeated call below.
		if( Input.GetMouseButtonUp(0) && disableMode )
		{
			ActivateList( true );
			disableMode = false;
		}
		
		if ( disableMode )
		{ ActivateList( false ); }
	}
	
	void ActivateList( bool mode )
	{
		if ( disableList != null )
		{
			for ( int i = 0; i < disableList.Length; i++ )
			{
				if ( disableList[i] != null )
				{
					RTSCursor myCursor = disableList[i].GetComponent<RTSCursor>();
					if ( myCursor != null && myCursor.inputParameters.selectionBox != null )
					{
						myCursor.inputParameters.selectionBox.DisableSelectionMode();
					}
				}
			}
		}
	}
	
	public void RefreshDeacivateList()
	{
		RTSCursor[] cursors = FindObjectsOfType<RTSCursor>();
		foreach ( RTSCursor cursor in cursors )
		{
			if ( cursor.armyParameters.teamNumber == cursorTeamNumber )
			{
				// Each match replaces the list, so with several matching cursors the last one
				// found wins; with none, the list is left as it was.
				disableList = new GameObject[1];
				disableList[0] = cursor.gameObject; 
			}
		}
	}
}
