/*
 * Turns spin input from a SpinClick into single steps of one standing order on a team's commander.
 * Each frame the scroll speed, or a fixed amount during an auto spin, is added to an accumulator.
 * When the total passes modThreshold, the chosen order moves by one up or down and the accumulator
 * restarts. AutoSpin starts a run of autoSpinInc steps that also rotates the object.
 */
using UnityEngine;

[RequireComponent(typeof(SpinClick))]
public class CommanderSpinMod : MonoBehaviour {

    public enum ModType
    {
        Bravery,
        ChaseRange,
        CombatRange,
        CombatHealth

    }

    public RTSCommander myCommander;
    public ModType modType;

    public int intTeamNumber = 1;
    private SpinClick mySpinClick;

    /// <summary>
    /// Accumulated spin needed for one step; at the default auto speed of 0.2 per frame that takes
    /// about ten frames.
    /// </summary>
    public float modThreshold = 2;
    float accumulator = 0;
    int autoSpinCount = 0;
    public int autoSpinInc = 10;
    public float autoSpinSpeed = .2f;
    bool autoSpin = false;
    float autoSpinDirection = 0;


    // Use this for initialization
    void Start () 
    {

        myCommander = RTSWhiteboard.FindCommander(intTeamNumber);
        mySpinClick = GetComponent<SpinClick>();

    }
	
	// Update is called once per frame
	void Update () 
    {

        if (mySpinClick != null || autoSpin)
        {
            if (myCommander != null)
            {

                if (autoSpin)
                {
                    accumulator += autoSpinSpeed;
                    // Turns the object 30 degrees per unit of speed each frame, against
                    // autoSpinDirection; at the default speed that is 6 degrees a frame.
                    mySpinClick.transform.Rotate(0,autoSpinSpeed*30*-autoSpinDirection, 0);
                }
                else 
                {
                    // Only the size of the scroll counts here; its sign picks the direction below.
                    // Scaling by Time.deltaTime ties the step rate to time, not frame count.
                    accumulator += Mathf.Abs(mySpinClick.ScrollDelta) * Time.deltaTime;
                }
                
                if (accumulator > modThreshold)
                {
                    int dir = 1;

                    // A negative scroll or a negative auto direction steps down; anything else
                    // steps up, including a zero auto direction.
                    if (mySpinClick.ScrollDelta < 0 || autoSpinDirection < 0)
                    {
                        dir = -1;
                    }

                    if (modType == ModType.Bravery)
                    {
                        myCommander.standingOrders.bravery += dir;
                    }

                    if (modType == ModType.ChaseRange)
                    {
                        myCommander.standingOrders.chaseRange += dir;
                    }

                    if (modType == ModType.CombatRange)
                    {
                        myCommander.standingOrders.minCombatRange += dir;
                    }

                    if (modType == ModType.CombatHealth)
                    {
                        myCommander.standingOrders.combatHealth += dir;
                    }
                    
                    accumulator = 0;

                    // This counter also advances on manual steps; AutoSpin restarts it from zero.
                    if (autoSpinCount < autoSpinInc -1)
                    {
                        autoSpinCount++;
                    }
                    else
                    {
                        autoSpinCount = 0;
                        autoSpin = false;
                        autoSpinDirection = 0;
                    }


                }

            }
        }

    }

    public void AutoSpin(int dir)
    {
        autoSpinDirection = dir;
        autoSpinCount = 0;
        Debug.Log("AUTOSPIN!");
        autoSpin = true;
    }

}
