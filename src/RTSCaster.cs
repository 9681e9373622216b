/*
 * A Caster for RTS units that caches its RTSUnit, repeats the base setup and links spawned
 * RTSSpell components back to itself.
 */
using UnityEngine;

[RequireComponent (typeof(RTSUnit))]

public class RTSCaster : Caster {
	
	private RTSUnit myRTSUnit;
	
	void Start () {
		myRTSUnit=GetComponent<RTSUnit>();
		CastClockInit();
		ManaCostInit();
		CastDelaytInit();
	}
	
	protected override void AssignCaster(GameObject ns){
	
		Debug.Log("RTSCaster:AssignCaster:"+name);
		RTSSpell sp=ns.GetComponent<RTSSpell>();
		if(sp!=null){
			sp.myCaster=this;
		}
	}
}
