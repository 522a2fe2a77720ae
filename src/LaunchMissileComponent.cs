using UnityEngine;

/// <summary>
/// At its stage start launches a missile from the caster's position plus the action's offset,
/// along the action's facing.
/// </summary>
public class LaunchMissileComponent : ActionComponent {
	private Unit caster;
	private ObjectPool<Missile> pool;
	private MissileComponent[] components;
	private float speed, range;
	private Missile missile;

	public LaunchMissileComponent(Unit caster, ObjectPool<Missile> pool, MissileComponent[] components, float speed, float range, float e, bool f, bool g) {
		this.caster = caster;
		this.pool = pool;
		this.components = components;
		this.speed = speed;
		this.range = range;
	}
	public override void Start(Action action) {
		missile = pool.Get();
		missile.Launch(caster, caster.transform.position + action.offset, action.facing, speed, range, components);
	}
	public Missile GetMissileInFlight() {
		return missile != null && missile.InFlight() ? missile : null;
	}
}

/// <summary>
/// Calls the launcher's missile in flight back to the caster; when it arrives it is eaten, the
/// effects are applied to the caster and the action moves on. With no missile it moves on at once.
/// </summary>
public class EatMissileComponent : ActionComponent {
	private Unit caster;
	private LaunchMissileComponent launcher;
	private float speed;
	private ActionEffect[] effects;
	private Missile missile;

	public EatMissileComponent(Unit caster, LaunchMissileComponent launcher, float speed, ActionEffect[] effects) {
		this.caster = caster;
		this.launcher = launcher;
		this.speed = speed;
		this.effects = effects;
	}
	public override void Start(Action action) {
		missile = launcher.GetMissileInFlight();
		if (missile != null) missile.Return(caster.transform, speed);
	}
	public override void Update(Action action) {
		if (missile != null && missile.gameObject.activeSelf) return;
		if (missile != null) foreach (ActionEffect effect in effects) effect.Apply(action, caster);
		missile = null;
		action.NextStage();
	}
}
