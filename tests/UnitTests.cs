/*
 * Checks Unit, Main and the action system through Apple and Pear: animation speeds set when play
 * starts, walking, the roll's invulnerability and cooldown, the timing figures the AI reads,
 * parrying, and falling off the ground to death.
 */
using UnityEngine;
using Xunit;

// Unit, Main and the action system.
public class UnitTests : Arena {
	[Fact]
	public void LoadForPlaySetsTheAnimationSpeeds() {
		Apple apple = Fighter<Apple>();
		Pear pear = Target(5);
		Run(1f / 60f);
		Assert.Equal(5, apple.health);
		// SetAnimationTime stores 1/time, so a RollSpeed of 5 means a 0.2 s roll on both halves
		// and Pear's upper jump lasts 0.265 s.
		Assert.Equal(5, apple.animations.upper.GetFloat("RollSpeed"), 0.001);
		Assert.Equal(5, apple.animations.lower.GetFloat("RollSpeed"), 0.001);
		Assert.Equal(1 / 0.265, pear.animations.upper.GetFloat("JumpSpeed"), 0.001);
		Assert.Equal(5, pear.animations.lower.GetFloat("JumpSpeed"), 0.001);
	}

	[Fact]
	public void PlayerWalksAlongTheAxis() {
		Apple apple = Fighter<Apple>();
		Input.axes["Horizontal"] = 1;
		Run(1);
		Assert.Equal(5, apple.transform.position.x, 0.01);
	}

	[Fact]
	public void AppleRollsInvulnerableThenCoolsDown() {
		Apple apple = Fighter<Apple>();
		Target(8);
		Tap(1);
		Run(0.1f);
		apple.Damage(1);
		Assert.Equal(5, apple.health);
		Run(0.2f);
		// The roll carries Apple 5 along the aim, here +x, within 0.3 s.
		Assert.Equal(5, apple.transform.position.x, 0.01);
		Aim(-10, 0);
		Run(5);
		Tap(1);
		Run(0.3f);
		Assert.Equal(5, apple.transform.position.x, 0.01);
		Run(0.2f);
		Tap(1);
		Run(0.3f);
		Assert.Equal(0, apple.transform.position.x, 0.01);
	}

	[Fact]
	public void AIInfoFollowsThePrimaryStages() {
		Apple apple = Fighter<Apple>();
		Pear pear = Target(9);
		Run(1f / 60f);
		Assert.Equal(0.55, apple.TimeToDanger(), 0.001);
		Assert.Equal(0.55, apple.AdvancedTimeToDanger(), 0.001);
		Assert.Equal(0.25, apple.FixedTimeToDanger(), 0.001);
		Assert.True(apple.CanParry() && apple.CanBeParried());
		// Apple's danger range is checked to be 10000.
		Assert.Equal(10000, apple.DangerRange());
		Assert.Equal(0.5, pear.TimeToDanger(), 0.001);
		Assert.False(pear.CanParry() || pear.CanBeParried());
		Tap(0);
		Run(0.1f);
		Assert.Equal(0.45, apple.TimeToDanger(), 0.001);
		Assert.True(apple.CanParry());
		Run(0.1f);
		Assert.False(apple.CanParry());
		// Past the ready stage danger is immediate; in cooldown it is a full primary away.
		Run(0.35f);
		Assert.Equal(0, apple.TimeToDanger());
		Run(0.3f);
		Assert.Equal(0.55 + 0.75 - 0.1, apple.TimeToDanger(), 0.02);
	}

	[Theory]
	[InlineData(true, 5)]
	[InlineData(false, 4)]
	public void PrimaryJustBeforeAnAppleHitParriesIt(bool parry, int health) {
		Apple apple = Fighter<Apple>();
		Spawn<Apple>(1, 2.5f, 2);
		Run(0.5f);
		// The Easy Apple AI at 2.5 attacks on its own; a primary tapped at 0.5 s prevents its hit
		// from costing health.
		if (parry) Tap(0);
		Run(0.5f);
		Assert.Equal(health, apple.health);
	}

	[Fact]
	public void PushedOffTheGroundFallsAndDies() {
		Spawn<Apple>(0, 7, 0);
		Pear target = Target(9.5f);
		Tap(0);
		Run(1);
		// The target starts at 9.5 and is pushed past x 10, where it drops below the ground.
		Assert.True(target.transform.position.x > 10 && target.transform.position.y < 0);
		Run(2);
		Assert.Equal(0, target.health);
		Assert.False(target.gameObject.activeSelf);
	}

	[Fact]
	public void NoFallWhileEatingTheMissile() {
		Pear pear = Spawn<Pear>(0, 9.9f, 0);
		Aim(-10, 0);
		Tap(1);
		Run(0.05f);
		Tap(0);
		Run(0.38f);
		float height = pear.transform.position.y;
		Run(0.05f);
		// Aimed at -x, the jump back carries Pear from 9.9 towards +x and below the ground, yet
		// its height holds while it eats the missile.
		Assert.True(height < 0);
		Assert.Equal(height, pear.transform.position.y);
		Run(3);
		Assert.Equal(0, pear.health);
	}
}
