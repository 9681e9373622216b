/*
 * When hit by a collider tagged pickupTag, raises the cursor's cast limit for one mode, spawns an
 * optional effect and destroys itself.
 */
using UnityEngine;

public class RTSCursorCastLimitPickup : MonoBehaviour
{	
	public RTSCursor myCursor;
	public int mode;
	public int limIncrease = 1;
	public string pickupTag = "Hero";
	public GameObject pickupFX;
	
	void Start()
	{
		if ( myCursor == null)
		{ myCursor = FindObjectOfType<RTSCursor>(); }
	}
	
	void OnCollisionEnter( Collision col )
	{
		if ( col.collider.tag == pickupTag && myCursor != null
			)
		{
			// Negative limits are left unchanged.
			if ( myCursor.outputParameters.castLimits[mode] > -1 )
			{ myCursor.outputParameters.castLimits[mode] += limIncrease; }
			
			if ( pickupFX != null )
			{
				Instantiate( pickupFX, transform.position, Quaternion.identity );
			}
			
			Destroy( this.gameObject );
		}	
	}
}
