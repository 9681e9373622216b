using UnityEngine;

/// <summary>
/// The beacon RTSCursor plants for a mode; it holds the mode's settings and its order.
/// </summary>
public class RTSCommandBeacon : MonoBehaviour {
	public LayerMask cursorClickable;
	public float minProximity = 2;
	public float castDelay;
	public bool resetAfterCast = true;
	public bool targetUnitOnClick = true;
	public bool castOnModeSelect;
	public bool altMode;
	
	public RTSCommander myCommander;
	public RTSCursor myCursor;
	public RTSUnit subject;
	}
