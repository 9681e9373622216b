using UnityEngine;

/// <summary>
/// Takes the closest free unit of its team and type as subject, becomes its move beacon, and pops
/// once the subject has arrived, unless skipPopCheck holds it in place.
/// </summary>
public class RTSMoveCommandBeacon : RTSCommandBeacon {
	public string type = "Any";
	public bool skipPopCheck;
	
	public int TeamNumber{
		get{
			if(myCommander != null){
				return myCommander.intTeamNumber;
				}
			return -1;
			}
		}
	
	/// <summary>
	/// Measured on the x-z plane, since the beacon floats at the cursor's surface offset.
	/// </summary>
	public bool SubjectArrived{
		get{
			if(subject == null){
				return false;
				}
			Vector3 offset = subject.transform.position - transform.position;
			offset.y = 0;
			return offset.magnitude <= minProximity;
			}
		}
	
	void Update () {
		if(subject == null && myCommander != null){
			RTSUnit[] freeUnits = RTSUtils.FindUnitsWithoutMoveBeacons(TeamNumber);
			subject = RTSUtils.FindClosestUnitWithoutMoveBeacon(transform.position, ref freeUnits, type);
			}
		if(subject != null){
			subject.navigationParameters.myMoveBeacon = this;
			if(!skipPopCheck && SubjectArrived){
				Destroy(gameObject);
				}
			}
		}
	}
