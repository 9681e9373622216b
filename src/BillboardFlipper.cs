/*
 * Mirrors this object horizontally every frame according to which side of the main camera's view
 * its ancestor unit's destination lies.
 */
using UnityEngine;

public class BillboardFlipper : MonoBehaviour {
	public RTSUnit subject;
	void Start () {
		subject= GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
	}
	
	void Update () {
		Flip();
	}
	
	void Flip(){
		if(subject!=null){
			Vector3 direction=subject.navigationParameters.v3Destination-subject.transform.position;
			Vector3 heading=Camera.main.transform.forward;
			Vector3 crossProduct=Vector3.Cross(heading,direction);
			
			// Positive y: destination lies to the camera's right.
			if(crossProduct.y>0){
				transform.localScale=new Vector3(-1,1,1);
			}else{
				transform.localScale=new Vector3(1,1,1);
			}
		}
		
	}
}
