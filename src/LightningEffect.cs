/*
 * Draws a jagged five-point line between two objects, redrawn with fresh random jitter every
 * frame, and removes itself after duration seconds. setLightningTarget supplies the objects, and
 * Update follows them, raised by offset. Once either object is gone, Update falls back to the last
 * point stored for it.
 */
using UnityEngine;

public class LightningEffect : MonoBehaviour 
{
	public LineRenderer line;
	public GameObject origin, target;
	public Vector3 v3origin, v3target, offset = new Vector3( 0f, 3f, 0f);
	public float duration = 3f;
	
	// Use this for initialization
	void Start () 
	{
		initLineRend();
		// Removes itself and the material it made after duration seconds, whatever happens to
		// origin or target.
		Destroy( this.gameObject, duration);
		Destroy( line.material, duration);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( target != null )
		{ v3target = target.transform.position + offset; }
		if ( origin != null )
		{ v3origin = origin.transform.position + offset; }
		createLightningEffect( v3target, v3origin);
                       
	}
	
	public void setLightningTarget( GameObject origin, GameObject target )
	{
		this.origin = origin;
		this.target = target;
	}
	
	public void initLineRend()
	{
		// Five vertices match indices 0 to 4 written in createLightningEffect.
		line.SetVertexCount(5);
		line.SetWidth(0.20f, 0.20f);
                line.material = new Material(Shader.Find("Particles/Additive"));
		line.SetColors(Color.white, Color.blue);
	}
	
	public void createLightningEffect( Vector3 target, Vector3 origin )
	{
		line.SetPosition(0, target);
		for ( int i = 1; i < 4; i++ )
		{
			// Interior points sit at one quarter, one half and three quarters of the way from
			// target to origin, then shift by up to 0.4 on x and y.
			Vector3 pos = Vector3.Lerp( target, origin, i/4f );
			pos.x += Random.Range( -0.4f, 0.4f );
			pos.y += Random.Range( -0.4f, 0.4f );
			line.SetPosition( i, pos );
		}
		line.SetPosition(4, origin);
	}
}
