using UnityEngine;

public class TurretController : MonoBehaviour
{
	public bool targeting;
	public Transform target;
	public float resetSpeed = 10f;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( target != null && targeting )
		{
			transform.LookAt( target.position );
		}
		else
		{
			// Without a target it eases back to the parent's rotation, so it needs a parent.
			transform.rotation = Quaternion.Lerp( transform.rotation, transform.parent.rotation, 
				resetSpeed*Time.deltaTime );
		}
	}
}
