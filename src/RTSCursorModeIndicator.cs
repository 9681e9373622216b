/*
 * Shows its "highlight" child only while the cursor's primary mode, or its secondary mode when
 * primaryMode is false, equals this mode.
 */
using UnityEngine;

public class RTSCursorModeIndicator : MonoBehaviour
{
	public RTSCursor myCursor;
	public int mode;
	public GameObject highlighter;
	public bool primaryMode = true;
	
	// Use this for initialization
	void Start () 
	{
		if ( myCursor == null)
		{ myCursor = FindObjectOfType<RTSCursor>(); }
		
		// Replaces any highlighter set in the inspector with the child named "highlight".
		highlighter = transform.Find("highlight").gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( myCursor != null && highlighter != null )
		{
			if ( primaryMode )
			{ highlighter.SetActive( myCursor.PrimaryCursorMode == mode ); }
			else
			{ highlighter.SetActive( myCursor.SecondaryCursorMode == mode ); }
		}
	}
}
