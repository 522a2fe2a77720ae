/*
 * Checks Pear's secondary: a jump back that launches a missile, which pushes a target without
 * harming it, and eating that missile back with the primary to regain health.
 */
using Xunit;

// Pear's missile and eating it back.
public class MissileTests : Arena {
	[Fact]
	public void PearJumpsBackAndItsMissilePushesTheTarget() {
		Pear pear = Fighter<Pear>();
		Pear target = Target(5);
		Tap(1);
		Run(0.5f);
		Assert.Equal(5, target.transform.position.x, 0.001);
		Run(0.5f);
		Assert.Equal(-2.5, pear.transform.position.x, 0.01);
		Assert.Equal(5, target.health);
		Assert.True(target.transform.position.x > 7);
	}

	[Fact]
	public void PearEatsItsMissileBackToHeal() {
		Pear pear = Fighter<Pear>();
		Pear target = Target(9);
		Run(1f / 60f);
		pear.Damage(1);
		Tap(1);
		Run(0.05f);
		Tap(0);
		Run(1);
		Assert.Equal(5, pear.health);
		Assert.Equal(9, target.transform.position.x, 0.001);
	}
}
