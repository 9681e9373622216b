/*
 * At start, makes this object the selection tag of the RTSUnit from
 * GenUtils.GetFirstAncestorOfType and records its offset from that unit.
 */
using UnityEngine;

public class SelectionTag : MonoBehaviour {
	// Use this for initialization
	void Start () {
		RTSUnit rtsu = GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
		if(rtsu != null){
			rtsu.indicators.selectionTag = gameObject;
			rtsu.indicators.selectionTagOffset = transform.position - rtsu.transform.position;
			}
		}
	}
