using UnityEngine;

/// <summary>
/// What a missile does once it has landed. Act is called each frame and tells when it is done.
/// </summary>
public abstract class MissileComponent {
	public abstract bool Act(Missile missile);
}

/// <summary>
/// Delay seconds after landing, plays its effect and damages and pushes away the caster's enemies
/// in its area.
/// </summary>
public class DelayedExplosionMissileComponent : MissileComponent {
	private ObjectPool<AnimatedEffect> pool;
	private int damage;
	private float push, delay;
	private SearchArea area;

	public DelayedExplosionMissileComponent(ObjectPool<AnimatedEffect> pool, int damage, float push, float delay, SearchArea area, bool h) {
		this.pool = pool;
		this.damage = damage;
		this.push = push;
		this.delay = delay;
		this.area = area;
	}
	public override bool Act(Missile missile) {
		if (missile.landedTime < delay) return false;
		Vector3 point = missile.transform.position;
		pool.Get().Play(point);
		foreach (Unit enemy in Main.instance.GetEnemies(missile.caster)) {
			if (!area.Contains(point, missile.transform.forward, enemy.transform.position)) continue;
			Vector3 away = enemy.transform.position - point;
			away.y = 0;
			enemy.Damage(damage);
			enemy.Push(away.normalized * push);
		}
		return true;
	}
}
