/*
 * Turns an attack's search into hits. At its stage start the component places its own search or
 * relies on what it wraps. It gathers targets, drops those the shared tracker already holds, sorts
 * them by distance from the search origin and trims them to maxTargets. It then records each
 * target and applies every effect. The same targets get the effects' Update on each frame and
 * Finish when the stage ends.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// At its stage start takes its targets and applies its effects to them: Regular searches the
/// area now, Fixed and Reverse take the targets of what they wrap. The nearest maxTargets (0: all)
/// not yet in the tracker are taken.
/// </summary>
public class SearchExecuteComponent : AttackComponent {
	public enum Type { Regular, Fixed, Reverse }
	private ActionEffect[] effects;
	private TargetTracker tracker;
	private int maxTargets;
	private bool finish;
	private Type type;
	private List<Unit> targets = new List<Unit>();

	public SearchExecuteComponent(AttackComponent source, ActionEffect[] effects, TargetTracker tracker, int maxTargets, bool finish, Type type) : base(source) {
		Init(effects, tracker, maxTargets, finish, type);
	}
	public SearchExecuteComponent(Unit caster, ObjectPool<Splat> pool, SearchArea area, ActionEffect[] effects, TargetTracker tracker, float a, float b, bool c, int maxTargets, bool finish, Type type) : base(caster, pool, area) {
		Init(effects, tracker, maxTargets, finish, type);
	}
	private void Init(ActionEffect[] effects, TargetTracker tracker, int maxTargets, bool finish, Type type) {
		this.effects = effects ?? new ActionEffect[0];
		this.tracker = tracker;
		this.maxTargets = maxTargets;
		this.finish = finish;
		this.type = type;
	}

	public override List<Unit> GetTargets() {
		return targets;
	}
	public override void Activate(Action action) {
		// A fresh action starts with an empty tracker, so components sharing it can hit a unit
		// only once per action.
		if (tracker != null) tracker.Clear();
	}
	public override void Start(Action action) {
		if (source == null) Place(action);
		// Fixed and Reverse copy the source's list, so removing tracked units leaves the source's
		// targets intact; Regular with a source searches the source's area again now.
		List<Unit> found = type == Type.Regular || source == null ? Find() : new List<Unit>(source.GetTargets());
		if (tracker != null) found.RemoveAll(tracker.Contains);
		Vector3 origin = Origin();
		found.Sort(delegate(Unit a, Unit b) {
			return (a.transform.position - origin).magnitude.CompareTo((b.transform.position - origin).magnitude);
		});
		// With 5 found and maxTargets 2, the nearest 2 stay; 0 keeps all.
		if (maxTargets > 0 && found.Count > maxTargets) found.RemoveRange(maxTargets, found.Count - maxTargets);
		targets = found;
		foreach (Unit target in targets) {
			if (tracker != null) tracker.Add(target);
			foreach (ActionEffect effect in effects) effect.Apply(action, target);
		}
	}
	public override void Update(Action action) {
		foreach (Unit target in targets) foreach (ActionEffect effect in effects) effect.Update(action, target);
	}
	public override void End(Action action) {
		foreach (Unit target in targets) foreach (ActionEffect effect in effects) effect.Finish(action, target);
		// Release puts away the splat of the shared search, so a wrapping component can end what
		// its source showed.
		if (finish) Release();
	}
}
