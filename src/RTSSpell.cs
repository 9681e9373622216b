using UnityEngine;

//I figure a lot of RTSSpell is RTS specific... whereas Spell is not necessarily RTS specific

public class RTSSpell : Spell
{
	//For the time being this is a simple cached reference
	private RTSUnit rtsuMyCaster;
	
	public int TeamNo
	{
		get
		{ 
			// Caches the caster on first use; -1 means no caster unit was found.
			if ( rtsuMyCaster == null ) { rtsuMyCaster = MyCaster; }
			if ( rtsuMyCaster != null ) { return rtsuMyCaster.armyParameters.intTeamNumber; }
			else { return -1; }
		}
	}
	
	public RTSUnit MyCaster
	{
		get
		{ 
			if ( myCaster != null ) 
			{ 
				// Only a caster that also carries an RTSUnit yields a unit, and each read
				// refreshes the cache.
				Caster cstCaster = myCaster.GetComponent<Caster>(); 
				if ( cstCaster != null ) 
				{
					rtsuMyCaster = cstCaster.GetComponent<RTSUnit>();
					return rtsuMyCaster;
				}
			}
			
			return null;
		}	
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
}
