/*
 * At start, makes this transform the hit centre that lasers and projectiles aim at on the returned
 * RTSUnit.
 */
using UnityEngine;

public class RTSHitCentre : MonoBehaviour {

	// Use this for initialization
	void Start () {
		RTSUnit rtsu = GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
		if(rtsu != null){
			rtsu.refPoints.hitCentre = transform;
			}
		}
}
