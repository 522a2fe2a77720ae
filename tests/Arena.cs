using System;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A scene built as the start builds it (a Camera, a Main and the units), run at 1/60 s a frame
/// with the player's mouse aiming along +x.
/// </summary>
public abstract class Arena {
	protected Arena() {
		Engine.scene.Clear();
		Input.mouseButtons = new bool[3];
		Input.axes.Clear();
		Aim(10, 0);
		new GameObject("Camera").AddComponent<Camera>();
		new GameObject("Main").AddComponent<Main>();
	}

	// A unit at (x, 0, z) with a level-layer option: 0 the player, 1 training, 2 easy, 3 hard.
	protected static T Spawn<T>(int team, float x, int option, float z = 0) where T : Unit {
		GameObject body = new GameObject(typeof(T).Name);
		body.transform.position = new Vector3(x, 0, z);
		T unit = body.AddComponent<T>();
		unit.team = team;
		((ILevelLayerOptions)unit).ApplyOption(option);
		return unit;
	}
	// The player's fighter at the origin.
	protected static T Fighter<T>() where T : Unit {
		return Spawn<T>(0, 0, 0);
	}
	// A unit of the other team that gives no input.
	protected static Pear Target(float x, float z = 0) {
		return Spawn<Pear>(1, x, 1, z);
	}

	protected static void Run(float seconds) {
		for (int frame = 0; frame < Math.Round(seconds * 60); ++frame) Engine.RunFrame(1f / 60f);
	}
	// Runs the frames and returns the highest value seen.
	protected static float Highest(float seconds, Func<float> value) {
		float highest = float.NegativeInfinity;
		for (int frame = 0; frame < Math.Round(seconds * 60); ++frame) {
			Run(1f / 60f);
			highest = Math.Max(highest, value());
		}
		return highest;
	}
	protected static void Aim(float x, float z) {
		Input.mousePosition = new Vector3(x, z, 0);
	}
	// A mouse button down for one frame.
	protected static void Tap(int button) {
		Input.mouseButtons[button] = true;
		Run(1f / 60f);
		Input.mouseButtons[button] = false;
	}
	// A mouse button held through the hold stage, then released.
	protected static void Charge() {
		Input.mouseButtons[0] = true;
		Run(1.6f);
		Input.mouseButtons[0] = false;
	}
}
