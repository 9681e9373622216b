using UnityEngine;

[RequireComponent(typeof(RTSSpell))]
public class RTSDamageSphere : DamageSphere
{
	public bool teamKill;
	
	protected override bool isValidTarget( GameObject tgt )
	{
		RTSUnit unt = tgt.GetComponent<RTSUnit>();
		RTSUnit mcstr = GetComponent<RTSSpell>().MyCaster;
		// With teamKill off, only non-allies of the caster are hit and objects that are not units
		// are skipped; with it on, everything is hit.
		if ( unt != null && mcstr != null && !teamKill )
		{
			Debug.Log ( "RTSDamageSphere:isValidTarget()" + !mcstr.armyParameters.cdrMyCommander.IsAlly( unt ) );
			return !mcstr.armyParameters.cdrMyCommander.IsAlly( unt );
		}
		return teamKill;
	}
}
