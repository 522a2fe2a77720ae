using UnityEngine;

/// <summary>
/// The computer opponent. It aims at the nearest living enemy. Difficulty 0 gives no input; else,
/// while the unit has no action, it parries or evades a coming hit, walks to the enemy or attacks.
/// </summary>
public class AIInput : UnitInput {
	private enum Choice { None, Walk, Primary, Secondary }
	private static float attackDistance = 3f;
	private Unit unit;
	private int difficulty;
	// Buttons are tapped: down for a frame, then up for a frame.
	private bool primaryDown, secondaryDown;

	public AIInput(Unit unit, int difficulty) {
		this.unit = unit;
		this.difficulty = difficulty;
	}

	private Unit Enemy() {
		Unit nearest = null;
		foreach (Unit enemy in Main.instance.GetEnemies(unit)) if (nearest == null || Distance(enemy) < Distance(nearest)) nearest = enemy;
		return nearest;
	}
	private float Distance(Unit other) {
		Vector3 offset = other.transform.position - unit.transform.position;
		offset.y = 0;
		return offset.magnitude;
	}
	private Choice Decide() {
		Unit enemy = Enemy();
		if (difficulty == 0 || enemy == null || unit.CurrentAction != null) return Choice.None;
		float timeToDanger = difficulty == 1 ? enemy.TimeToDanger() : enemy.AdvancedTimeToDanger();
		if (Distance(enemy) <= enemy.DangerRange() && timeToDanger <= enemy.FixedTimeToDanger()) return unit.CanParry() && enemy.CanBeParried() ? Choice.Primary : Choice.Secondary;
		return Distance(enemy) > attackDistance ? Choice.Walk : Choice.Primary;
	}

	public override Vector3 GetActionTarget() {
		Unit enemy = Enemy();
		return enemy == null ? unit.transform.position : enemy.transform.position;
	}
	public override Vector3 GetMoveDirection() {
		if (Decide() != Choice.Walk) return Vector3.zero;
		Vector3 way = GetActionTarget() - unit.transform.position;
		way.y = 0;
		return way.normalized;
	}
	public override bool GetPrimary() {
		primaryDown = !primaryDown && Decide() == Choice.Primary;
		return primaryDown;
	}
	public override bool GetSecondary() {
		secondaryDown = !secondaryDown && Decide() == Choice.Secondary;
		return secondaryDown;
	}
}
