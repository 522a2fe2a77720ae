using UnityEngine;

/// <summary>
/// Where a unit aims, where it walks and which buttons are held.
/// </summary>
public abstract class UnitInput {
	public abstract Vector3 GetActionTarget();
	public abstract Vector3 GetMoveDirection();
	public abstract bool GetPrimary();
	public abstract bool GetSecondary();
}

/// <summary>
/// The player's mouse and axes; the target is the ground under the mouse.
/// </summary>
public class PlayerInput : UnitInput {
	public override Vector3 GetActionTarget() {
		Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		target.y = 0;
		return target;
	}
	public override Vector3 GetMoveDirection() {
		return new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical"));
	}
	public override bool GetPrimary() {
		return Input.GetMouseButton(0);
	}
	public override bool GetSecondary() {
		return Input.GetMouseButton(1);
	}
}
