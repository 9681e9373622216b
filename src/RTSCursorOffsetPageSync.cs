/*
 * Keeps only the target at the cursor's OffsetIndex active and hides all the others every frame.
 */
using UnityEngine;

public class RTSCursorOffsetPageSync : MonoBehaviour 
{
	public RTSCursor myCursor;
	public GameObject[] targets;
	private int activeIndex;
	private int lastActiveIndex = -1;
	
	// Update is called once per frame
	void Update () 
	{
		if ( myCursor != null )
		{
			activeIndex = myCursor.OffsetIndex;
			for ( int i = 0; i < targets.Length; i++ )
			{
				if ( i != activeIndex )
				{ targets[i].SetActive( false ); }
			}
			// The active page is switched on only when the index changes; lastActiveIndex starts
			// at -1, so the first frame does it.
			if ( lastActiveIndex != activeIndex )
			{ targets[activeIndex].SetActive( true ); }
			
			lastActiveIndex = activeIndex;
		}
	}
}
