using UnityEngine;

[RequireComponent (typeof (RTSRadar))]
public class RTSNavZone : RTSNavNode
{
	//the number of the team that we want to have currently control this zone
	public int intTeamNumber;
	//instead of referencing the actual team number, reference the commander
	public RTSCommander myCommander;
	public GameObject[] captureActivationList, captureDeactivationList;
	private RTSRadar myRadar;

	//When true, the capture zone will keep whoever gained control of the zone last, even if it later becomes vacant
	//When false, the capture zone will revert to uninitalized state if a zone is vacant
	public bool keepWhenNeutral = true;
	
	// Use this for initialization
	void Start () 
	{
		// This Start replaces the base one, so the node setup must run here too.
		NavNodeInit();
		
		ZoneInit();
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckStatus();
	}
	
	void CheckStatus()
	{
		ActivateList();
	}
	
	void ActivateList()
	{
		// Both lists are set every frame, so any other change to those objects is overridden while
		// the zone exists.
		GenUtils.SetActiveObjects( ref captureActivationList, InTeamControl() );
		GenUtils.SetActiveObjects( ref captureDeactivationList, !InTeamControl() );
	}
	
	public bool InTeamControl()
	{
		// Without a radar the zone never counts as held.
		if ( myRadar != null )
		{
			//return true if team measured allyies > enemies or no enemies
			if ( keepWhenNeutral ) { return ( myRadar.AllyCount > myRadar.EnemyCount ) || ( myRadar.EnemyCount <= 0 ); }
			//return true if team measured allies > enemies but not otherwise (not if no allies, nor tied)
			else { return myRadar.AllyCount > myRadar.EnemyCount; }
		}
		
		return false;
	}
	
	//generalizes threat rating comparison for arbitrary unit
	public bool IsFriendly( RTSUnit u )
	{
		//is my threat rating balanced or dominant and outweighs zero enemy rating
		bool alliesHold = ( (myRadar.AllyThreatRating > myRadar.EnemyThreatRating) || myRadar.EnemyThreatRating == 0 ) ;
		
		// For a unit that is not an ally the result is inverted, so it reads friendly when the
		// allied side does not lead.
		if ( myCommander.IsAlly( u ) )
		{
			return alliesHold;
		}
		
		return !alliesHold;//or implicitly not an ally
	}
	
	public bool IsNeutral( RTSUnit u )
	{
		//equal threat ratings are neutral to both sides
		return myRadar.AllyThreatRating == myRadar.EnemyThreatRating;
	}
	
	public bool IsHostile( RTSUnit u )
	{
		//are the enemies stronger than the allies
		bool enemiesLead = myRadar.AllyThreatRating < myRadar.EnemyThreatRating;
		
		// For a non-ally the result is inverted: it counts as hostile when allies are at least as
		// strong.
		if ( myCommander.IsAlly( u ) )
		{
			return enemiesLead;
		}

		return !enemiesLead;
	}
	
	/// <summary>
	/// An assigned commander sets the team number; otherwise the commander is looked up by number.
	/// Radar and commander must exist first.
	/// </summary>
	protected void ZoneInit()
	{
		myRadar = GetComponent<RTSRadar>();
		if ( myCommander == null )
		{ myCommander = RTSWhiteboard.FindCommander( intTeamNumber ); }
		else
		{ intTeamNumber = myCommander.intTeamNumber; }
		myRadar.intTeamNumber = intTeamNumber;
		myRadar.myCommander = myCommander;
	}
}
