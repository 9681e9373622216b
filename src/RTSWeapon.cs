/*
 * Shoots at the target the owning RTSUnit broadcasts via SetTarget and Fire; Fire waits out
 * gunDelay, counted down in Update, while ForceFire does not.
 */
using UnityEngine;

public class RTSWeapon : MonoBehaviour {
	public RTSUnit myMaster;
	public RTSUnit target;
	
	public RTSBullet damageObj;
	
	public Transform firingPoint;
	public GameObject firingFX;
	
	public int damage;
	
	public float gunDelay = 0.75f;
	float gunClock;
	
	public bool kamikazeMode; //Destroys self on firing.
	
	// Use this for initialization
	void Start () {
		// With no RTSUnit found, myMaster stays null and ForceFire never shoots.
		myMaster = GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
		if(firingPoint == null){
			firingPoint = transform;
			}
		}
	
	// Update is called once per frame
	void Update () {
		if(gunClock > 0){
			gunClock -= Time.deltaTime;
			}
		}
	
	public void Fire () {
		if(gunClock <= 0){
			ForceFire();
			gunClock = gunDelay;
		}
		}
	
	public void SetTarget(RTSUnit nt){
		target = nt;
		}
	
	public void ForceFire(){
		if(myMaster != null){
			if(target != null){
				// Without damageObj damage is dealt at once; otherwise a spawned bullet carries
				// damage, target and owner.
				if(damageObj == null){
					target.TakeDamage(myMaster, damage);
				}else{
					Transform sourcePoint = transform;
					if(firingPoint != null){
						sourcePoint = firingPoint;
						}
					
					RTSBullet bullet = Instantiate(damageObj, sourcePoint.position, transform.rotation) as RTSBullet;
					bullet.damage = damage;
					bullet.target = target;
					bullet.myMaster = myMaster;
					bullet.myWeapon = this;
					}
				
				// Sets the owner's health to zero after any shot.
				if(kamikazeMode){
					myMaster.GetComponent<Killable>().health = 0;
					}
				}
			}
		}
	}
