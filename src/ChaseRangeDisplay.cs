/*
 * Mirrors the chase range of one team's commander into a TextMesh every frame, finding that
 * commander once at start by team number.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class ChaseRangeDisplay : MonoBehaviour {

    public int intTeamNumber = 0;
    public RTSCommander myCommander;
    TextMesh txt;

	void Start () 
	{

        RTSCommander[] allCmdr = FindObjectsOfType<RTSCommander>();

        foreach(RTSCommander eachCmdr in allCmdr)
        {
            // First match wins; without one, a commander assigned in the inspector is kept.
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
            txt.text = myCommander.standingOrders.chaseRange.ToString();
        }
	
	}
}
