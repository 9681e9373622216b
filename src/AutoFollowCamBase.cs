using UnityEngine;

/// <summary>
/// Each frame, points this unit's follow target at the MoveCam found at start.
/// </summary>
[RequireComponent (typeof(RTSUnit))] 
/// <summary>
/// Auto follow cam base. To be used with RTS unit which should have following navigation 
/// </summary>
public class AutoFollowCamBase : MonoBehaviour {
	MoveCam c;
	RTSUnit u;
	/// <summary>
	/// Start this instance. Sets the follow target
	/// </summary>
	void Start () {
		c= FindObjectOfType(typeof(MoveCam)) as MoveCam;
		u = GetComponent(typeof(RTSUnit)) as RTSUnit;

		if(c!=null && u!=null){
			u.navigationParameters.followTarget = c.transform;
		}
	}
	/// <summary>
	/// Update this instance. Set the target in case Move cam was changed
	/// </summary>
	void Update () {
		if(c!=null && u!=null){
			u.navigationParameters.followTarget = c.transform;
			// Reset every frame so combat chasing can't pull the unit away from the camera
			// indefinitely.
			u.combatParameters.unlimitedChase=false;
		}

	}
}
