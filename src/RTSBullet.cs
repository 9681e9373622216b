using UnityEngine;

public class RTSBullet : Bullet {
	
	public RTSWeapon myWeapon;
	public RTSUnit myMaster;
	public RTSUnit target;
	
	// Use this for initialization
	void Start () {
		}
	
	// Update is called once per frame
	void Update () {
		}
	
	/// <summary>
	/// With a known shooter, the target can return fire. Without one, only health is reduced.
	/// </summary>
	public void DoDamage(){
		if(target != null){
			if(myMaster != null){
				target.TakeDamage(myMaster, damage);
			}else{
				target.TakeDamage(damage);
			}
			}
		}
	}
