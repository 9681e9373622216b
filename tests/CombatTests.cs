/*
 * Pits two opposing units against each other and checks that the fight ends in destruction. The
 * weaker unit dies, the stronger survives wounded, and its radar later holds no enemies. A
 * kamikaze weapon destroys its own carrier after firing and leaves its target at 6 health.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : SceneTest
{
	[Fact]
	public void EnemiesFightUntilTheLoserIsDestroyedAndRadarsDropIt()
	{
		Battlefield();
		RTSUnit strong = Unit(0, new Vector3(-5, 0, 0), damage: 3);
		RTSUnit weak = Unit(1, new Vector3(5, 0, 0), damage: 1);
		// The loop ends early only when the destroyed unit compares equal to null, so the fight is
		// capped at 500 frames.
		for (int i = 0; i < 500 && weak != null; i++) Engine.Step();
		Assert.True(Gone(weak));
		Assert.False(Gone(strong));
		Assert.True(strong.GetComponent<Killable>().health < 10);
		Engine.Step(20);
		Assert.Equal(0, strong.rtsrMyRadar.EnemyCount);
		// ReferenceEquals demands real null references in the radar, not destroyed units that
		// merely compare equal to null.
		Assert.All(strong.rtsrMyRadar.localEnemies, u => Assert.True(ReferenceEquals(u, null)));
	}

	[Fact]
	public void KamikazeWeaponDestroysItsOwnUnitAfterFiring()
	{
		Battlefield();
		RTSUnit bomber = Unit(0, new Vector3(-3, 0, 0), damage: 4);
		bomber.GetComponent<RTSWeapon>().kamikazeMode = true;
		RTSUnit target = Unit(1, new Vector3(3, 0, 0));
		for (int i = 0; i < 200 && bomber != null; i++) Engine.Step();
		Assert.True(Gone(bomber));
		Assert.Equal(6, target.GetComponent<Killable>().health);
	}
}
