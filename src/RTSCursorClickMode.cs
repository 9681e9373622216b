/*
 * Clicking this object makes mode the cursor's primary mode. At start it hands the same cursor and
 * mode to a sibling RTSCursorModeIndicator, so that its highlight matches.
 */
using UnityEngine;

public class RTSCursorClickMode : MonoBehaviour 
{	
	public RTSCursor myCursor;
	public int mode;
	
	// Use this for initialization
	void Start ()
	{
		if ( myCursor == null)
		{ myCursor = FindObjectOfType<RTSCursor>(); }
		RTSCursorModeIndicator rtsmi = GetComponent<RTSCursorModeIndicator>();
		if ( rtsmi != null )
		{
			rtsmi.myCursor = myCursor;
			rtsmi.mode = mode;
		}
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnMouseDown() 
	{
		if ( myCursor != null )
		{ 
			myCursor.PrimaryCursorMode = mode; 
		}
	}
}
