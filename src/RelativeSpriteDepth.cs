using UnityEngine;

public class RelativeSpriteDepth : MonoBehaviour 
{
	int origSortingOrder;
	SpriteRenderer spr;
	Transform root;
	
	//This can be either 1 or -1; it defines the orientation of the relativity
	public int zOrientation = 1;
	
	
	// Use this for initialization
	void Start () 
	{
		spr = GetComponent<SpriteRenderer>();
		if ( spr != null ) 
		{
			origSortingOrder = spr.sortingOrder;
			root = transform.root;
		}
		else
		{ Destroy (this); }
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Depth follows the root's truncated z: base order 10, root z 3.7 and orientation 1 give
		// 7.
		spr.sortingOrder = origSortingOrder - ((int)root.position.z*zOrientation);
	}
}
