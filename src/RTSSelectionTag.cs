/*
 * At start, makes this object the selection tag of the returned RTSUnit, if one exists.
 */
using UnityEngine;

public class RTSSelectionTag : MonoBehaviour {

	// Use this for initialization
	void Start () {
		RTSUnit rtsu = GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
		if(rtsu != null){
			rtsu.indicators.selectionTag = gameObject;
			}
		}
}
