/*
 * Registers its transform as graphicsRoot of the RTSUnit found above it.
 */
using UnityEngine;

public class RTSGraphicsRoot : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		RTSUnit tgtUnt = GenUtils.GetFirstAncestorOfType<RTSUnit>( transform );
		if ( tgtUnt != null ) { tgtUnt.indicators.graphicsRoot = this.transform; }
	}
}
