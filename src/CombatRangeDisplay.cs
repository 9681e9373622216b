/*
 * Mirrors the minimum combat range standing order of one team's commander into a TextMesh each
 * frame, after finding that commander once at start by team number.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class CombatRangeDisplay : MonoBehaviour {

    public int intTeamNumber = 0;
    public RTSCommander myCommander;
    TextMesh txt;

	void Start () 
	{

        RTSCommander[] allCmdr = FindObjectsOfType<RTSCommander>();

        foreach(RTSCommander eachCmdr in allCmdr)
        {
            // Stops at the first commander on this team; later ones are ignored.
            if (eachCmdr.intTeamNumber == intTeamNumber)
            {
                myCommander = eachCmdr;
                break;
            }

        }

        txt = GetComponent<TextMesh>();
	
	}

	void Update () 
	{
        if (myCommander != null)
        {
            txt.text = myCommander.standingOrders.minCombatRange.ToString();
        }
	}
}
