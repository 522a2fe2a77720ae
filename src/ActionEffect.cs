/*
 * Defines what an attack does to each unit it takes. SearchExecuteComponent calls Apply when it
 * takes targets at its stage start, Update on each frame of that stage and Finish when the stage
 * ends. Damage and heal act once on Apply and a stun acts on Finish. The persistent push and
 * magnet move the target on every frame.
 */
using UnityEngine;

/// <summary>
/// What an action does to a target: when it is taken, each frame after, and when its stage ends.
/// </summary>
public abstract class ActionEffect {
	public virtual void Apply(Action action, Unit target) {}
	public virtual void Update(Action action, Unit target) {}
	public virtual void Finish(Action action, Unit target) {}
}

public class DamageEffect : ActionEffect {
	public enum PushType { Away, ActionFacing }
	public enum DamageVisualType { None, Squish, Knockup }
	public struct Push {
		public float speed;
		public PushType type;
		public Push(float speed, PushType type) {
			this.speed = speed;
			this.type = type;
		}
		/// <summary>
		/// Lets a bare speed be cast to a push away from the caster, as (Push)3f.
		/// </summary>
		public static explicit operator Push(float speed) {
			return new Push(speed, PushType.Away);
		}
	}
	private Push push;
	private int damage;
	private DamageVisualType visual;

	public DamageEffect(Push push, int damage, DamageVisualType visual) {
		this.push = push;
		this.damage = damage;
		this.visual = visual;
	}
	public override void Apply(Action action, Unit target) {
		// A parried hit gives no damage, push or visual.
		if (target.Parries(action.caster)) return;
		Vector3 direction = push.type == PushType.Away ? target.transform.position - action.caster.transform.position : action.facing;
		// The push stays on the ground plane; a target at the caster's spot gets a zero direction
		// and so no push.
		direction.y = 0;
		target.Damage(damage);
		target.Push(direction.normalized * push.speed);
		// The trigger name is the enum's name, Squish or Knockup.
		if (visual != DamageVisualType.None) target.animations.Trigger(visual.ToString(), true);
	}
}

public class HealEffect : ActionEffect {
	private int amount;

	public HealEffect(int amount) {
		this.amount = amount;
	}
	public override void Apply(Action action, Unit target) { target.Heal(amount); }
}

public class StunOnFinish : ActionEffect {
	private float time;

	public StunOnFinish(float time) {
		this.time = time;
	}
	public override void Finish(Action action, Unit target) { target.Stun(time); }
}

// Each frame moves the target along frame's turn of localDirection at speed.
public class PersistentPushEffect : ActionEffect {
	private float speed;
	private Vector3 localDirection;
	private Transform frame;

	public PersistentPushEffect(float speed, Vector3 localDirection, Transform frame) {
		this.speed = speed;
		this.localDirection = localDirection;
		this.frame = frame;
	}
	public override void Update(Action action, Unit target) {
		// Speed 6 at 1/60 s moves the target 0.1 per frame along the frame's current turn of
		// localDirection.
		target.transform.position += frame.TransformDirection(localDirection) * speed * Time.deltaTime;
	}
}

// Each frame takes the fraction strength of the target's offset from anchor along the axis away.
public class PersistentMagnetEffect : ActionEffect {
	private float strength;
	private Transform anchor, frame;
	private Vector3 localAxis;

	public PersistentMagnetEffect(float strength, Transform anchor, Transform frame, Vector3 localAxis) {
		this.strength = strength;
		this.anchor = anchor;
		this.frame = frame;
		this.localAxis = localAxis;
	}
	public override void Update(Action action, Unit target) {
		Vector3 axis = frame.TransformDirection(localAxis).normalized;
		// Only the part of the offset along the axis shrinks: with strength 0.5 and an offset of 2
		// along the axis, the target moves 1 toward the anchor's plane; strength 1 puts it on that
		// plane.
		target.transform.position -= axis * Vector3.Dot(target.transform.position - anchor.position, axis) * strength;
	}
}
