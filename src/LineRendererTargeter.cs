using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class LineRendererTargeter : MonoBehaviour 
{
	public Transform target;
	
	private LineRenderer myLine;
	
	// Use this for initialization
	void Start () 
	{
		myLine = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Redrawn every frame so both ends follow moving objects; with no target the line keeps
		// its last shape.
		if ( target != null && myLine != null )
		{
			myLine.SetPosition( 0, transform.position );
			myLine.SetPosition( 1, target.position );
		}
	}
}
