/*
 * At start, makes this object the nav marker, which RTSUnit moves onto its agent's destination.
 */
using UnityEngine;

public class RTSNavMarker : MonoBehaviour {

	// Use this for initialization
	void Start () {
		RTSUnit rtsu = GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
		if(rtsu != null){
			rtsu.indicators.navMarker = gameObject;
			}
		}
	}
