using UnityEngine;

/// <summary>
/// Health of a unit or caster. Destroys its GameObject once health is 0 or less, whether damage or
/// another script (RTSWeapon's kamikaze mode) brought it there.
/// </summary>
public class Killable : MonoBehaviour {
	public int health = 10;
	public int maxHealth = 10;
	
	//Fraction of constant damage carried between frames.
	private float damageStore;
	
	void Update () {
		if(health <= 0){
			Destroy(gameObject);
			}
		}
	
	public void Damage(int damage){
		health -= damage;
		}
	
	/// <summary>
	/// Receives DamageSphere's per-frame "Damage" message; the fraction is kept, so 10 a second
	/// takes about 10 health a second.
	/// </summary>
	public void Damage(float damage){
		damageStore += damage;
		int wholeDamage = (int)damageStore;
		damageStore -= wholeDamage;
		Damage(wholeDamage);
		}
	}
