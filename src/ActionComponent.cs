using System;
using UnityEngine;

/// <summary>
/// A part of an action stage. Its hooks get the running action, since one component can sit in
/// stages of several actions.
/// </summary>
public abstract class ActionComponent {
	// The action starts.
	public virtual void Activate(Action action) {}
	// Its stage starts.
	public virtual void Start(Action action) {}
	// Each frame of its stage.
	public virtual void Update(Action action) {}
	// Its stage ends.
	public virtual void End(Action action) {}
	public virtual void Cancel(Action action) {}
}

/// <summary>
/// Moves the transform along the action's facing at speed for time, delay seconds into its stage.
/// </summary>
public class MoveComponent : ActionComponent {
	private Transform transform;
	private float speed, time, delay, elapsed;

	public MoveComponent(Transform transform, float speed, float time, float delay, bool a, bool b) {
		this.transform = transform;
		this.speed = speed;
		this.time = time;
		this.delay = delay;
	}
	public override void Activate(Action action) { elapsed = 0; }
	public override void Start(Action action) { elapsed = 0; }
	public override void Update(Action action) {
		float before = Moved();
		elapsed += Time.deltaTime;
		transform.position += action.facing * speed * (Moved() - before);
	}
	private float Moved() {
		return Mathf.Clamp(elapsed - delay, 0, time);
	}
	public float GetRemainingMove() {
		return speed * (time - Moved());
	}
}

/// <summary>
/// Picks one of two components by a condition at its stage start and hands every hook on to it.
/// </summary>
public class ConditionalComponent : ActionComponent {
	private Unit caster;
	private ActionComponent whenTrue, whenFalse, active;
	private Func<Unit, bool> condition;

	public ConditionalComponent(Unit caster, ActionComponent whenTrue, ActionComponent whenFalse, Func<Unit, bool> condition) {
		this.caster = caster;
		this.whenTrue = whenTrue;
		this.whenFalse = whenFalse;
		this.condition = condition;
		active = whenFalse;
	}
	public ActionComponent GetActiveComponent() {
		return active;
	}
	public override void Activate(Action action) { active.Activate(action); }
	public override void Start(Action action) {
		active = condition(caster) ? whenTrue : whenFalse;
		active.Start(action);
	}
	public override void Update(Action action) { active.Update(action); }
	public override void End(Action action) { active.End(action); }
	public override void Cancel(Action action) { active.Cancel(action); }
}

public class AnimationTriggerComponent : ActionComponent {
	private Unit unit;
	private string name;
	private bool upper;
	private float delay;

	public AnimationTriggerComponent(Unit unit, string name, bool upper, float delay = 0) {
		this.unit = unit;
		this.name = name;
		this.upper = upper;
		this.delay = delay;
	}
	public override void Start(Action action) { Update(action); }
	public override void Update(Action action) {
		if (action.Reached(delay)) unit.animations.Trigger(name, upper);
	}
}

public class ScreenShakeComponent : ActionComponent {
	private Vector3 shake;
	private float delay;

	public ScreenShakeComponent(Vector3 shake, float delay) {
		this.shake = shake;
		this.delay = delay;
	}
	public override void Start(Action action) { Update(action); }
	public override void Update(Action action) {
		if (action.Reached(delay)) Main.instance.ShakeScreen(shake);
	}
}

public class AddInvulnerabilityComponent : ActionComponent {
	private Unit unit;
	private float time;

	public AddInvulnerabilityComponent(Unit unit, float time) {
		this.unit = unit;
		this.time = time;
	}
	public override void Start(Action action) { unit.AddInvulnerability(time); }
}

/// <summary>
/// The unit does not fall while its stage runs.
/// </summary>
public class DisableFallingComponent : ActionComponent {
	private Unit unit;

	public DisableFallingComponent(Unit unit) {
		this.unit = unit;
	}
	public override void Start(Action action) { unit.fallingEnabled = false; }
	public override void End(Action action) { unit.fallingEnabled = true; }
	public override void Cancel(Action action) { unit.fallingEnabled = true; }
}

/// <summary>
/// Over its stage the unit's height follows a parabola up to height at mid-stage and back to 0.
/// </summary>
public class JumpComponent : ActionComponent {
	private Unit unit;
	private float height;

	public JumpComponent(Unit unit, float height) {
		this.unit = unit;
		this.height = height;
	}
	public override void Update(Action action) {
		float t = Mathf.Min(1, action.stageTime / action.StageLength());
		unit.transform.position = new Vector3(unit.transform.position.x, 4 * height * t * (1 - t), unit.transform.position.z);
	}
}
