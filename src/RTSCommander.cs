using UnityEngine;

/// <summary>
/// Collects the units and nav zones of its team from the whiteboard, answers ally and enemy checks,
/// and holds the standing orders edited by the spin controls.
/// </summary>
public class RTSCommander : MonoBehaviour
{

    [System.Serializable]
    public class StandingOrders
    {
        public int bravery = 1;
        public int combatHealth = 10;
        public int chaseRange = 15;
        public int minCombatRange = 2;
    };

    //A unit with this team number belongs to this Commander
    public int intTeamNumber = 0;

    //These teams are considered allies
    public int[] alliedTeams;

    //These teams are the enemy
    //setting them as allied will remove teams from the enemy list.
    public int[] enemyTeams;

    //Stores the number of units belonging to this team's Commander
    private int intArmySize = 0;
    private int intZoneCount = 0;

	//This Whiteboard contains all Commanders, their armies, and the zoning
    protected RTSWhiteboard rwbdMyWhiteboard;

    /// <summary>
    /// Fixed capacities; units or zones past these limits are silently left out of the lists.
    /// </summary>
    public static int intMaxArmy = 200;

    public static int intMaxZoneCount = 50;

	//This array contains all the team's units.
    public RTSUnit[] myArmy = new RTSUnit[intMaxArmy];

    //This array contains all the team's Zones
    public RTSNavZone[] myZones = new RTSNavZone[intMaxZoneCount];

    /// <summary>
    /// Lists are rebuilt once every refreshFrameDelay+1 frames, so the count reaches the delay
    /// before the reset.
    /// </summary>
    public int refreshFrameDelay = 10;

    public StandingOrders standingOrders = new StandingOrders();

    int frameCount = 0;

    // Use this for initialization
    void Start()
    {
        rwbdMyWhiteboard = FindObjectOfType<RTSWhiteboard>();
        
        //ListArmy in case no units have been assigned to this Commander
        ListArmy();

        ListZones();
    }

    // Update is called once per frame
    void Update()
    {
        //skip updating some frames for performance sake
        if (frameCount >= refreshFrameDelay)
        {

            ListArmy();

            ListZones();

            frameCount = 0;

        }

        frameCount++;

        // Clamping here, not in the spin control, means a value edited below zero is visible for
        // at most one frame before returning to zero.
        if (standingOrders.bravery <0) standingOrders.bravery = 0;
        if (standingOrders.minCombatRange <0) standingOrders.minCombatRange = 0;
        if (standingOrders.chaseRange <0) standingOrders.chaseRange = 0;
        if (standingOrders.combatHealth <0) standingOrders.combatHealth = 0;

    }

    private void ListArmy()
    {

        intArmySize = 0;
        // A fresh array each pass drops destroyed and deactivated units; anything holding the old
        // array keeps a stale copy.
        myArmy = new RTSUnit[intMaxArmy];

        if (rwbdMyWhiteboard != null)
        {
            foreach (RTSUnit unit in rwbdMyWhiteboard.allUnits)
            {
                if (unit != null)
                {    
                    //Check for in this Commander's Army, ArmySize below Max, and Unit not dead
                    if (unit.armyParameters.intTeamNumber == intTeamNumber && intArmySize < intMaxArmy && unit.gameObject.activeSelf)
                    {

                        //add unit to array and increment count
                        myArmy[intArmySize] = unit;

                        //Assure the Commander is Linked from the Unit's army parameters
                        unit.armyParameters.cdrMyCommander = this;

                        intArmySize++;

                    }
                }
            }
        }
    }


    private void ListZones()
    {

        intZoneCount = 0;
        myZones = new RTSNavZone[intMaxZoneCount];

        if (rwbdMyWhiteboard != null)
        {
            foreach (RTSNavZone zone in rwbdMyWhiteboard.allZones)
            {
                if (zone != null)
                {
                    //Check for in this Commander's Zone, ZoneCount below Max
                    if (zone.intTeamNumber == intTeamNumber && intZoneCount < intMaxZoneCount)
                    {

                        //add zone to array and increment count
                        myZones[intZoneCount] = zone;

                        intZoneCount++;

                    }
                }
            }
        }
    }

    private void ListIdleUnits()
    {
    }

    public int ArmySize
    {
        get
        {
            return intArmySize;
        }
    }

    //Test to see if the team number passed belongs to an allied Commander
    public bool IsAlly(int tn)
    {

        // A team is always its own ally, even if alliedTeams is empty.
        if (tn == intTeamNumber) return true;

        // alliedTeams must not be null; an unassigned serialized array is empty, giving false.
        foreach (int allyTeam in alliedTeams)
        {
            if (allyTeam == tn) return true;
        }

        return false;

    }

    //Test to see if the passed unit is allied
    public bool IsAlly(RTSUnit u)
    {
        // A missing unit counts as neither ally nor enemy.
        if (u == null) return false;

        return IsAlly(u.armyParameters.intTeamNumber);
    }

    //Test to see if the team number passed belongs to an enemy Commander
    public bool IsEnemy(int tn)
    {

        // Enemy status comes only from enemyTeams; being absent from alliedTeams does not make a
        // team an enemy.
        foreach (int enemyTeam in enemyTeams)
        {
            if (enemyTeam == tn) return true;
        }

        return false;

    }

    //Test to see if the passed unit is an enemy
    public bool IsEnemy(RTSUnit u)
    {
        if (u == null) return false;

        return IsEnemy(u.armyParameters.intTeamNumber);
    }
}
