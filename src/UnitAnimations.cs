using UnityEngine;

/// <summary>
/// The unit's two animators: upper (true) and lower (false).
/// </summary>
public class UnitAnimations {
	public Animator upper, lower;

	public UnitAnimations(Animator upper, Animator lower) {
		this.upper = upper;
		this.lower = lower;
	}
	// The clip called name plays in time seconds.
	public void SetAnimationTime(string name, float time, bool upper = true) {
		(upper ? this.upper : lower).SetFloat(name, 1f / time);
	}
	public void Trigger(string name, bool upper) {
		(upper ? this.upper : lower).SetTrigger(name);
	}
}
