/*
 * Mirrors the combat health standing order of one team's commander into a TextMesh each frame; the
 * commander is found once at start by team number.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class CombatHealthDisplay : MonoBehaviour {

    public int intTeamNumber = 0;
    public RTSCommander myCommander;
    TextMesh txt;

	void Start () 
	{

        RTSCommander[] allCmdr = FindObjectsOfType<RTSCommander>();

        foreach(RTSCommander eachCmdr in allCmdr)
        {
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
        // With no commander found or assigned, the text is left as it was.
        if (myCommander != null)
        {
            txt.text = myCommander.standingOrders.combatHealth.ToString();
        }
	}
}
