/*
 * Shows one chosen standing order of a team's commander in a TextMesh, picking the value by the
 * type field each frame; the commander is found once at start by team number.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class StandingOrdersDisplay : MonoBehaviour {

    public RTSWhiteboard.StandingOrderType type;

    public int intTeamNumber = 0;
    public RTSCommander myCommander;
    TextMesh txt;
    

    void Start () 
    {

        RTSCommander[] allCmdr = FindObjectsOfType<RTSCommander>();

        foreach(RTSCommander eachCmdr in allCmdr)
        {
            // The first commander on this team wins.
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
            // Each type writes its own field; a type that matches none of these leaves the text
            // unchanged.
            if (type == RTSWhiteboard.StandingOrderType.CombatRange)
            {
                txt.text = myCommander.standingOrders.minCombatRange.ToString();
            }

            if (type == RTSWhiteboard.StandingOrderType.Bravery)
            {
                txt.text = myCommander.standingOrders.bravery.ToString();
            }

            if (type == RTSWhiteboard.StandingOrderType.ChaseRange)
            {
                txt.text = myCommander.standingOrders.chaseRange.ToString();
            }

            if (type == RTSWhiteboard.StandingOrderType.CombatHealth)
            {
                txt.text = myCommander.standingOrders.combatHealth.ToString();
            }
        }
    }
}
