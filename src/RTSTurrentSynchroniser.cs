using UnityEngine;

public class RTSTurrentSynchroniser : MonoBehaviour {
	public RTSUnit subject;
	
	public TurretController[] turrets;
	// Use this for initialization
	void Start () {
		subject= GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
		// Turrets are gathered once at Start, so turrets added later are never aimed.
		turrets=GetComponentsInChildren<TurretController>();
	}
	
	// Update is called once per frame
	void Update () {
		//If there is a subject
		if(subject!=null){
			foreach(TurretController t in turrets){
				//If there is a target being pursued
				if(subject.combatParameters.attackTarget!=null){
					//Grab Reference Points, then point nearest.
					if(subject.combatParameters.attackTarget.refPoints.hitCentre!=null){
						t.target=subject.combatParameters.attackTarget.refPoints.hitCentre;
					}else{
						t.target=subject.combatParameters.attackTarget.transform;
					}
					t.targeting=true;
				}else{
					//Stand Down.
					t.targeting=false;
					t.target=null;
				}
			}
		}
	}
}
