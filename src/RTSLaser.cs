using UnityEngine;
[RequireComponent(typeof(LineRenderer))]
public class RTSLaser : RTSBullet {
	
	LineRenderer lr;
	public float lingerTime = 0.25f;
	
	// Use this for initialization
	void Start () {
		lr = GetComponent<LineRenderer>();
		
		Destroy(gameObject, lingerTime);
		DoDamage();
		TrackTarget ();
		}
	
	// Update is called once per frame
	void Update () {
		TrackTarget ();
		}
	
	/// <summary>
	/// The beam start follows the weapon's firing point and the end follows the target's hit
	/// centre, so the line tracks both while it lingers.
	/// </summary>
	void TrackTarget(){
		//Where did I start?
		if(myWeapon != null){
			if(myWeapon.firingPoint != null){
				transform.position = myWeapon.firingPoint.position;
				}else{
					transform.position = myWeapon.transform.position;
					}
			
			lr.SetPosition(0, transform.position);
			}
		
		//Where am I going?
		if(target != null){
			lr.SetPosition(1, target.refPoints.hitCentre.position);
			}
		}
	}
