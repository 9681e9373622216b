/*
 * Tests spell casting: Caster mana, cost, cooldown and regeneration, and RTSCaster passing its
 * unit and team to an RTSSpell. It also covers damage spheres that hit once or constantly,
 * RTSDamageSphere sparing allies, and a lightning line effect.
 */
using UnityEngine;
using Xunit;

public class SpellTests : SceneTest
{
	[Fact]
	public void CasterSpendsManaStartsTheCooldownAndRegenerates()
	{
		Caster caster = Add<Caster>("Caster");
		caster.spellObjects = new[] { Prefab<Spell>("Spell").gameObject, null };
		caster.manaCost = new[] { 4, 2 };
		caster.castDelay = new[] { 1f, 1f };
		Engine.Step();
		// Slot 1 holds no spell object, so casting it returns null and leaves mana at 10.
		Assert.Null(caster.CastSpell(1));
		Assert.Equal(10, caster.mana);
		GameObject spell = caster.CastSpell(0);
		Assert.Same(caster, spell.GetComponent<Spell>().myCaster);
		// A cost of 4 takes mana from 10 to 6; an immediate second cast is refused while the 1
		// second delay runs.
		Assert.Equal(6, caster.mana);
		Assert.Null(caster.CastSpell(0));
		Engine.Step(55);
		// 55 frames regenerate one point, 6 to 7, and end the cooldown.
		Assert.Equal(7, caster.mana);
		Assert.NotNull(caster.CastSpell(0, Vector3.zero));
		Assert.Equal(3, caster.mana);
		Engine.Step(55);
		caster.mana = 3;
		// Mana 3 is below the cost of 4, so CastSpell refuses while ForceCastSpell still returns a
		// spell.
		Assert.Null(caster.CastSpell(0));
		Assert.NotNull(caster.ForceCastSpell(0, Vector3.zero));
	}

	[Fact]
	public void RTSCasterHandsItsUnitAndTeamToTheSpell()
	{
		RTSUnit unit = Unit(3, Vector3.zero);
		RTSCaster caster = unit.gameObject.AddComponent<RTSCaster>();
		caster.spellObjects = new[] { Prefab<RTSSpell>("Spell").gameObject };
		Engine.Step();
		RTSSpell spell = caster.CastSpell(0).GetComponent<RTSSpell>();
		Assert.Same(unit, spell.MyCaster);
		Assert.Equal(3, spell.TeamNo);
	}

	[Fact]
	public void DamageSphereHitsOnceOnEntryOrEverySecondWhenConstant()
	{
		SphereCollider once = Add<SphereCollider>("Once"), constant = Add<SphereCollider>("Constant");
		once.gameObject.AddComponent<DamageSphere>().damage = 3;
		constant.gameObject.AddComponent<DamageSphere>().constantDamage = true;
		constant.GetComponent<DamageSphere>().damage = 5;
		constant.transform.position = new Vector3(50, 0, 0);
		Killable first = Dummy(0, Vector3.zero).GetComponent<Killable>(), second = Dummy(0, new Vector3(50, 0, 0)).GetComponent<Killable>();
		// The sphere at the origin hits once for 3, leaving 7. The constant sphere is expected to
		// land one hit of 5, with a margin of one either way.
		Engine.Step(51);
		Assert.Equal(7, first.health);
		Assert.InRange(second.health, 4, 6);
	}

	[Fact]
	public void RTSDamageSphereSparesTheCastersAllies()
	{
		Battlefield();
		RTSCaster caster = Unit(0, new Vector3(-40, 0, 0)).gameObject.AddComponent<RTSCaster>();
		RTSDamageSphere sphere = Prefab<SphereCollider>("Sphere").gameObject.AddComponent<RTSDamageSphere>();
		caster.spellObjects = new[] { sphere.gameObject };
		Killable ally = Dummy(0, Vector3.zero).GetComponent<Killable>(), enemy = Dummy(1, Vector3.zero).GetComponent<Killable>();
		Engine.Step();
		caster.CastSpell(0, Vector3.zero);
		Engine.Step(2);
		Assert.Equal(10, ally.health);
		// The team 1 dummy is expected to be destroyed, while the team 0 ally keeps its health of
		// 10.
		Assert.True(Gone(enemy));
	}

	[Fact]
	public void LightningJoinsOriginAndTargetThenFades()
	{
		LineRenderer line = Add<LineRenderer>("Bolt");
		LightningEffect bolt = line.gameObject.AddComponent<LightningEffect>();
		bolt.line = line;
		GameObject origin = new GameObject("Origin"), target = new GameObject("Target");
		target.transform.position = new Vector3(8, 0, 0);
		bolt.setLightningTarget(origin, target);
		Engine.Step();
		Assert.Equal(5, line.positions.Length);
		// The line is expected to have 5 points running from the target back to the origin, all
		// raised to height 3.
		Assert.Equal(new Vector3(8, 3, 0), line.GetPosition(0));
		Assert.Equal(new Vector3(0, 3, 0), line.GetPosition(4));
		Assert.Equal("Particles/Additive", line.material.shader.name);
		// After 160 frames the bolt is expected to have destroyed itself.
		Engine.Step(160);
		Assert.True(Gone(bolt));
	}
}
