using UnityEngine;

public class RTSProjectile : RTSBullet {
	
	public float speed = 20f;
	
	// Use this for initialization
	void Start () {
		
		}
	
	// Update is called once per frame
	void Update () {
		TrackTarget ();
		}
	
	/// <summary>
	/// Damage lands only on reaching the hit centre. MoveTowards stops exactly on it, so the
	/// equality holds. A lost target destroys the projectile without dealing damage.
	/// </summary>
	void TrackTarget(){
		if(target != null){
			transform.position = Vector3.MoveTowards(transform.position, target.refPoints.hitCentre.position, speed*Time.deltaTime);
			if(transform.position == target.refPoints.hitCentre.position){
				DoDamage();
				Destroy(gameObject);
				}
		}else{
				Destroy(gameObject);
			}
		}
	}
