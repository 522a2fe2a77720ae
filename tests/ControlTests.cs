/*
 * Checks how the level-layer options and SetAI choose what drives a unit, how the computer
 * opponents answer a coming hit, and that the program's entry point runs a whole fight from option
 * names given as arguments. Each test builds its scene through the Arena base and moves it on with
 * Run, Tap and Highest, which step the stub engine at 1/60 s a frame.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Input, the computer opponents and the level-layer options.
public class ControlTests : Arena {
	[Fact]
	public void OptionsPickThePlayerOrAnAI() {
		Apple apple = Spawn<Apple>(0, 0, 1);
		Pear pear = Spawn<Pear>(1, 6, 1);
		string[] options = { "Player", "Training", "Easy", "Hard" };
		Assert.Equal(options, apple.GetOptions());
		Assert.Equal(options, pear.GetOptions());
		apple.ApplyOption(0);
		pear.ApplyOption(3);
		Assert.Equal(3, pear.GetCurrentOption());
		Input.axes["Vertical"] = 1;
		Run(0.2f);
		// Run(0.2f) is 12 frames, and at the walking speed of 5 a second that
		// PlayerWalksAlongTheAxis measures, Apple reaches z = 1.
		Assert.Equal(1, apple.transform.position.z, 0.01);
		// The Hard option is checked to give AI difficulty 2.
		Assert.Equal(2, pear.GetAIDifficulty());
		Assert.True(pear.transform.position.x < 5.5f);
	}

	// Only the Hard AI sees the slam queued during the roll coming, and evades it.
	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void SetAIChangesTheAIAtOnce(int difficulty, bool evades) {
		Fighter<Apple>();
		Pear pear = Target(7);
		Run(1f / 60f);
		pear.SetAI(difficulty);
		Assert.Equal(difficulty, pear.GetAIDifficulty());
		Tap(1);
		Tap(0);
		Run(0.6f);
		Assert.Equal(evades, pear.transform.position.x > 7);
	}

	[Fact]
	public void AIWalksToItsEnemyAndAttacks() {
		Apple apple = Spawn<Apple>(0, 0, 2);
		Pear target = Target(6);
		Run(2);
		Assert.True(apple.transform.position.x > 2);
		Assert.True(target.health < 5);
	}

	// An Apple's held attack is coming: the Apple AI parries with its primary (a 1.66 lunge), Pear
	// evades with its secondary (a 2.5 jump back).
	[Theory]
	[InlineData(true, 1.66f)]
	[InlineData(false, 2.5f)]
	public void AIParriesOrEvadesAComingHit(bool apple, float moved) {
		Fighter<Apple>();
		Unit ai = apple ? (Unit)Spawn<Apple>(1, 4.76f, 1) : Spawn<Pear>(1, 4.76f, 1);
		Input.mouseButtons[0] = true;
		Run(0.4f);
		// The AI is switched on only after 0.4 s of the held primary, so it meets an attack
		// already under way.
		ai.SetAI(1);
		Run(0.05f);
		Assert.NotNull(ai.CurrentAction);
		// Highest tracks the largest distance from the starting x over 0.5 s.
		Assert.Equal(moved, Highest(0.5f, delegate() { return Math.Abs(ai.transform.position.x - 4.76f); }), 0.1);
	}

	[Fact]
	public void StartRunsAFightToItsEnd() {
		StringWriter output = new StringWriter();
		Assert.Equal(0, Start(output, "Hard", "Easy"));
		Assert.Contains("Apple starts an action", output.ToString());
		Assert.Contains("Pear has 4 health", output.ToString());
		Assert.EndsWith("Left: Apple" + Environment.NewLine, output.ToString());
		output = new StringWriter();
		// An unknown option name makes the entry point return 1 and print the valid options.
		Assert.Equal(1, Start(output, "Hard", "Nobody"));
		Assert.Contains("Pear options: Player, Training, Easy, Hard", output.ToString());
	}
	private static int Start(StringWriter output, params string[] args) {
		Engine.scene.Clear();
		Console.SetOut(output);
		// Runs the entry point of the assembly named Example with the arguments and returns its
		// exit code.
		return (int)Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { args });
	}
}
