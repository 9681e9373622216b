/*
 * At start, makes this object the minimap marker of the returned RTSUnit.
 */
using UnityEngine;

public class RTSMinimapMarker : MonoBehaviour {

	void Start () {
		RTSUnit rtsu = GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
		if(rtsu != null){
			rtsu.indicators.minimapMarker = gameObject;
			}
		}
}
