/*
 * Checks, through the attacks of Apple and Pear, which targets each search area reaches, how much
 * damage they take and where they are pushed. The last test checks the sector and rectangle areas
 * on their own, with fixed points tested against an origin facing +x.
 */
using System;
using UnityEngine;
using Xunit;

// Searches, splats and effects, through Apple's and Pear's attacks.
public class SearchTests : Arena {
	[Theory]
	[InlineData(2.5f, 1.66f)]
	[InlineData(1.5f, -0.55f)]
	public void ApplePrimaryLungesOrStepsBackThenHits(float targetX, float appleX) {
		Apple apple = Fighter<Apple>();
		Pear target = Target(targetX);
		Tap(0);
		Run(1);
		Assert.Equal(appleX, apple.transform.position.x, 0.01);
		Assert.Equal(4, target.health);
		Assert.True(target.transform.position.x > targetX + 1);
	}

	[Fact]
	public void ApplePrimaryComboSlamsAfterTheRoll() {
		Fighter<Apple>();
		Pear target = Target(7);
		Tap(1);
		Run(0.05f);
		Tap(0);
		Run(0.5f);
		Assert.Equal(4, target.health);
		Assert.True(target.animations.upper.GetBool("Squish"));
		Assert.True(Camera.main.transform.position.y < -0.1f);
	}

	[Fact]
	public void AppleChargedPrimaryKnocksUpTwo() {
		Fighter<Apple>();
		Pear[] targets = { Target(2.5f), Target(3), Target(3.5f) };
		Charge();
		Run(0.4f);
		// Charging from the origin reaches the targets at 2.5 and 3, but not the one at 3.5.
		Assert.Equal(new int[] { 4, 4, 5 }, Array.ConvertAll(targets, delegate(Pear t) { return t.health; }));
		Assert.True(targets[0].animations.upper.GetBool("Knockup"));
	}

	[Fact]
	public void AppleStabPushesOutPullsBackAndStuns() {
		Fighter<Apple>();
		Pear target = Target(5.1f);
		Tap(0);
		Run(0.1f);
		Tap(1);
		// Highest records the farthest x reached, about 1.5 past the start, before the pull brings
		// the target back to 5.1.
		float farthest = Highest(1.7f, delegate() { return target.transform.position.x; });
		Assert.Equal(6.6, farthest, 0.15);
		Assert.Equal(5.1, target.transform.position.x, 0.01);
		Assert.Equal(3, target.health);
		// Stunned, the target does not follow its input until 0.75 s have passed.
		target.ApplyOption(0);
		Input.axes["Horizontal"] = 1;
		Run(0.5f);
		Assert.Equal(5.1, target.transform.position.x, 0.01);
		Run(0.5f);
		Assert.True(target.transform.position.x > 5.5f);
	}

	[Fact]
	public void AppleWindmillPushesThreeAlongTheFacing() {
		Fighter<Apple>();
		Pear[] targets = { Target(7), Target(7.5f), Target(8), Target(8.5f) };
		Charge();
		Tap(1);
		Run(0.5f);
		// The first three targets are pushed beyond 9, 9.5 and 10, each more than 1.5 on; the
		// fourth stays put at 8.5.
		for (int i = 0; i < 3; ++i) Assert.True(targets[i].transform.position.x > 9 + i * 0.5f);
		Assert.Equal(8.5, targets[3].transform.position.x, 0.001);
		Assert.All(targets, delegate(Pear t) { Assert.Equal(5, t.health); });
	}

	[Theory]
	[InlineData(3.5f, 4)]
	[InlineData(5, 3)]
	public void PearPrimaryStrikesOnceATarget(float targetX, int health) {
		Pear pear = Fighter<Pear>();
		Pear target = Target(targetX);
		Tap(0);
		// The AI's danger range reaches the strike.
		Assert.True(targetX - pear.transform.position.x <= pear.DangerRange());
		Run(1);
		Assert.Equal(health, target.health);
	}

	[Theory]
	[InlineData(3.5f, false)]
	[InlineData(-2, true)]
	public void PearSweepsAheadOrBehind(float targetX, bool reverse) {
		Fighter<Pear>();
		Pear target = Target(targetX);
		Charge();
		// The target at -2 is behind the fighter, which faces +x, so the sweep only reaches it
		// when the secondary is tapped after charging.
		if (reverse) Tap(1);
		Run(1);
		Assert.Equal(4, target.health);
		Assert.True(Math.Abs(target.transform.position.x) > Math.Abs(targetX) + 1);
	}

	[Fact]
	public void PearLeapsAndStrikesTwoCircles() {
		Pear pear = Fighter<Pear>();
		Pear inner = Target(5.93f), outer = Target(4.93f, 2);
		Tap(0);
		Run(0.1f);
		Tap(1);
		Run(0.85f);
		pear.Damage(1);
		Assert.Equal(5, pear.health);
		// The leap peaks at height 3 and lands at x 4.93, so the inner target is 1 away from the
		// landing and the outer one 2 away on z.
		Assert.Equal(3, Highest(0.5f, delegate() { return pear.transform.position.y; }), 0.01);
		Assert.Equal(4.93, pear.transform.position.x, 0.01);
		Assert.Equal(3, inner.health);
		Assert.Equal(4, outer.health);
		Assert.True(outer.transform.position.z > 2.5f);
	}

	[Fact]
	public void SearchAreasHoldTheirShapes() {
		Vector3 origin = Vector3.zero, facing = new Vector3(1, 0, 0);
		SearchArea sector = new SectorSearchArea(4, Mathf.PI / 2);
		// The sector is 4 long and π/2 wide in all, π/4 each side: (2, 0, 1.9) is about 43.5° off
		// the facing and inside, (2, 0, 2.1) is about 46.4° and outside, and x 4.1 is past the
		// reach.
		Assert.True(sector.Contains(origin, facing, new Vector3(2, 0, 1.9f)));
		Assert.False(sector.Contains(origin, facing, new Vector3(2, 0, 2.1f)));
		Assert.False(sector.Contains(origin, facing, new Vector3(4.1f, 0, 0)));
		SearchArea rectangle = new RectangularSearchArea(2, 3);
		// At x 3 the point is still inside, and at height 5 it still counts; z 0.9 is inside and
		// -1.1 outside, which fits a width of 2 centred on the facing.
		Assert.True(rectangle.Contains(origin, facing, new Vector3(3, 5, 0.9f)));
		Assert.False(rectangle.Contains(origin, facing, new Vector3(-0.1f, 0, 0)));
		Assert.False(rectangle.Contains(origin, facing, new Vector3(1, 0, -1.1f)));
	}
}
