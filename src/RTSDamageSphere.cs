/*
 * A damage sphere that, unless teamKill is set, hits only units not allied to its spell caster's
 * commander.
 */
using UnityEngine;

[RequireComponent(typeof(RTSSpell))]
public class RTSDamageSphere : DamageSphere
{
	public bool teamKill;
	
	protected override bool isValidTarget( GameObject tgt )
	{
		RTSUnit unt = tgt.GetComponent<RTSUnit>();
		RTSUnit casterUnit = GetComponent<RTSSpell>().MyCaster;
		if ( unt != null && casterUnit != null && !teamKill )
		{
			Debug.Log ( "RTSDamageSphere:isValidTarget()" + !casterUnit.armyParameters.cdrMyCommander.IsAlly( unt ) );
			return !casterUnit.armyParameters.cdrMyCommander.IsAlly( unt );
		}
		// Reached for non-units or spells without a caster, and always reached when teamKill is
		// set.
		return teamKill;
	}
}
