/*
 * At start, makes this object the health bar of the RTSUnit that GenUtils.GetFirstAncestorOfType
 * returns.
 */
using UnityEngine;

public class RTSHealthbar : MonoBehaviour {
	// Use this for initialization
	void Start () {
		RTSUnit rtsu = GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
		if(rtsu != null){
			rtsu.indicators.healthBar = gameObject;
			}
		}
	}
