using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A search placed at the caster's position plus the action's offset, along the action's facing,
/// and shown by a splat. A component that wraps another shares the search of what it wraps.
/// </summary>
public abstract class AttackComponent : ActionComponent {
	protected Unit caster;
	// What this component wraps, or null for a search of its own.
	protected AttackComponent source;
	private ObjectPool<Splat> pool;
	private SearchArea area;
	private Vector3 origin, facing;
	private Splat splat;

	protected AttackComponent(Unit caster, ObjectPool<Splat> pool, SearchArea area) {
		this.caster = caster;
		this.pool = pool;
		this.area = area;
	}
	protected AttackComponent(AttackComponent source) {
		this.source = source;
		caster = source.caster;
	}

	// The units this component acts on.
	public abstract List<Unit> GetTargets();

	private AttackComponent Search() {
		return source == null ? this : source.Search();
	}
	protected Vector3 Origin() {
		return Search().origin;
	}
	protected void Place(Action action) {
		origin = caster.transform.position + action.offset;
		facing = action.facing;
		if (splat == null) splat = pool.Get();
		splat.Show(area, origin, facing);
	}
	// The living enemies in the area now.
	protected List<Unit> Find() {
		AttackComponent search = Search();
		List<Unit> found = new List<Unit>();
		foreach (Unit enemy in Main.instance.GetEnemies(caster)) if (search.area.Contains(search.origin, search.facing, enemy.transform.position)) found.Add(enemy);
		return found;
	}
	// The splat goes back to its pool.
	protected void Release() {
		AttackComponent search = Search();
		if (search.splat != null) search.splat.gameObject.SetActive(false);
		search.splat = null;
	}
	public override void Cancel(Action action) { Release(); }
}

/// <summary>
/// Places its search at its stage start and, with follow, moves it with the caster during the stage.
/// </summary>
public class SearchChannelComponent : AttackComponent {
	private bool follow;

	public SearchChannelComponent(Unit caster, ObjectPool<Splat> pool, SearchArea area, bool follow = true, float a = 1f, bool b = true, float c = 0f) : base(caster, pool, area) {
		this.follow = follow;
	}
	public override void Start(Action action) { Place(action); }
	public override void Update(Action action) {
		if (follow) Place(action);
	}
	public override List<Unit> GetTargets() {
		return Find();
	}
}

/// <summary>
/// Keeps the search of its source through a hold.
/// </summary>
public class SearchHoldComponent : AttackComponent {
	public SearchHoldComponent(AttackComponent source) : base(source) {}
	public override List<Unit> GetTargets() {
		return source.GetTargets();
	}
}

/// <summary>
/// The units already hit in this action.
/// </summary>
public class TargetTracker : List<Unit> {}
