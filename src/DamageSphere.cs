/*
 * Damages whatever enters its trigger by sending it a "Damage" message. It does so once on entry,
 * or, with constantDamage set, on every physics step while the other collider stays inside.
 * Subclasses narrow who is hit by overriding isValidTarget, which here accepts everything.
 */
using UnityEngine;

public class DamageSphere : MonoBehaviour 
{
	public bool constantDamage;
	public int damage = 10;
	private float timer, accumulator;
	private static float timeDiv = 6f;
	// Use this for initialization
	void Start () 
	{
		// Forced on so the OnTrigger callbacks fire in place of collision callbacks.
		collider.isTrigger = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		ManageTriggerEnter( other );
	}
	
	void OnTriggerStay(Collider other)
	{
		ManagerTriggerStay( other );
	}
	
	protected virtual void ManageTriggerEnter(Collider other)
	{
		if ( !constantDamage )
                { DoDamage( other.gameObject, damage ); }
		else
		{ timer += Time.deltaTime; }
	}
	
	protected virtual void ManagerTriggerStay(Collider other)
	{
		// The damage is scaled by frame time, so a damage of 10 adds up to about 10 per second of
		// contact.
		if ( constantDamage )
		{ DoDamage( other.gameObject, (damage*Time.deltaTime) ); }
	}

	protected virtual void DoDamage( GameObject tgt, float dmg )
	{
		if ( isValidTarget( tgt ) )
		{ tgt.SendMessage( "Damage", dmg, SendMessageOptions.DontRequireReceiver ); }
	}
	
	protected virtual bool isValidTarget( GameObject tgt )
	{
		return true;
	}
}
