/*
 * Runs a fighter each frame in a fixed order: timers and push decay, falling, reading input, the
 * primary hold and charge, every action's update, ending the current action and starting a queued
 * combo, new button presses, then walking. Subclasses supply the six actions, the combo switches
 * and the AI timing answers; the Activate methods here only record which action is current.
 * LoadForPlay must run first, as Main.Start does, since Update does nothing until then. Each load
 * resets health and cancels every action.
 */
using UnityEngine;

/// <summary>
/// The base of every fighter: health, the six actions, input, combos, effects taken and falling.
/// </summary>
public abstract class Unit : MonoBehaviour {
	public int team;
	public int maxHealth = 5;
	public float moveSpeed = 5f;
	public int health;
	public Action CurrentAction;
	public Vector3 actionFacing;
	public UnitAnimations animations;
	// DisableFallingComponent turns falling off for its stage.
	public bool fallingEnabled = true;
	protected float parryDuration = 0.15f;

	protected Action PrimaryAction, PrimaryCombo, PrimaryChargedAction, SecondaryAction, SecondaryCombo, SecondaryChargedCombo;
	protected bool usePrimaryCombo, useSecondaryCombo, useSecondaryChargedCombo;
	// Combos queued during the first action.
	protected bool primaryCombo, secondaryCombo;
	private bool secondaryChargedCombo;

	protected bool isPlayer;
	protected UnitInput defaultInput;
	private UnitInput playerInput = new PlayerInput();
	protected UnitInput CurrentInput { get { return isPlayer ? playerInput : defaultInput; } }

	private bool loaded;
	private float invulnerableTime, stunTime, fallSpeed;
	private Vector3 pushVelocity;
	private bool lastPrimary, lastSecondary;

	private static float pushSlowdown = 40f, gravity = 9.81f, deathHeight = -10f;

	public void LoadForPlay() {
		if (!loaded) OnFirstTimeLoadForPlay();
		loaded = true;
		OnLoadForPlay();
	}
	protected virtual void OnFirstTimeLoadForPlay() {
		animations = new UnitAnimations(gameObject.AddComponent<Animator>(), gameObject.AddComponent<Animator>());
	}
	protected virtual void OnLoadForPlay() {
		health = maxHealth;
		// Cancelling lets components undo what they set, such as DisableFallingComponent turning
		// falling back on.
		foreach (Action action in Actions()) action.Cancel();
		CurrentAction = null;
		primaryCombo = secondaryCombo = secondaryChargedCombo = false;
		invulnerableTime = stunTime = fallSpeed = 0;
		pushVelocity = Vector3.zero;
	}

	private Action[] Actions() {
		return new Action[] { PrimaryAction, PrimaryCombo, PrimaryChargedAction, SecondaryAction, SecondaryCombo, SecondaryChargedCombo };
	}

	private void Update() {
		if (!loaded) return;
		float dt = Time.deltaTime;
		invulnerableTime -= dt;
		stunTime -= dt;
		transform.position += pushVelocity * dt;
		// Push speed drops by 40 per second: a push of 10 stops after 0.25 s, having carried the
		// unit about 1.25.
		pushVelocity = pushVelocity.normalized * Mathf.Max(0, pushVelocity.magnitude - pushSlowdown * dt);
		bool falling = fallingEnabled && !Main.instance.OnGround(transform.position);
		if (falling) {
			fallSpeed += gravity * dt;
			transform.position -= new Vector3(0, fallSpeed * dt, 0);
			// Starting at y 0, a unit off the ground reaches the death height of -10 after about
			// 1.43 s.
			if (transform.position.y <= deathHeight) Die();
		}

		bool canAct = stunTime <= 0 && !falling;
		// Because of short-circuiting, input is not asked while the unit is stunned or falling, so
		// AIInput's tap toggles pause too.
		bool primary = canAct && CurrentInput.GetPrimary();
		bool secondary = canAct && CurrentInput.GetSecondary();
		// Releasing primary ends the hold; holding it through the whole stage charges the attack.
		if (PrimaryAction.CheckStageType(ActionStage.Type.Hold)) {
			if (!primary) PrimaryAction.NextStage();
			else if (PrimaryAction.GetTime(ActionStage.Type.Hold) <= dt) {
				PrimaryAction.Cancel();
				ActivatePrimaryChargedAction();
			}
		}
		// Every action is updated, not just the current one, so an action keeps running its
		// cooldown after the unit is freed.
		foreach (Action action in Actions()) action.Update();

		// The unit is freed once its action reaches cooldown, and at most one queued combo
		// follows, primary first.
		if (CurrentAction != null && (CurrentAction.Ready() || CurrentAction.CheckStageType(ActionStage.Type.Cooldown))) {
			CurrentAction = null;
			if (primaryCombo) ActivatePrimaryCombo();
			else if (secondaryCombo) ActivateSecondaryCombo();
			else if (secondaryChargedCombo) ActivateSecondaryChargedCombo();
			primaryCombo = secondaryCombo = secondaryChargedCombo = false;
		}

		// Only a change from up to down counts; holding a button starts nothing new.
		if (primary && !lastPrimary) {
			if (CurrentAction == null && PrimaryAction.Ready()) ActivatePrimaryAction();
			else if (CurrentAction == SecondaryAction && usePrimaryCombo) primaryCombo = true;
		}
		if (secondary && !lastSecondary) {
			if (CurrentAction == null && SecondaryAction.Ready()) ActivateSecondaryAction();
			else if (CurrentAction == PrimaryAction && useSecondaryCombo) secondaryCombo = true;
			else if (CurrentAction == PrimaryChargedAction && useSecondaryChargedCombo) secondaryChargedCombo = true;
		}
		// The last state is kept after gating, so a button held through a stun counts as a new
		// press when the stun ends.
		lastPrimary = primary;
		lastSecondary = secondary;
		if (canAct && CurrentAction == null) {
			Vector3 move = CurrentInput.GetMoveDirection();
			move.y = 0;
			// Input longer than 1 is cut to 1; shorter input keeps its length for slower walking.
			if (move.magnitude > 1) move = move.normalized;
			transform.position += move * moveSpeed * dt;
		}
	}

	protected virtual void ActivatePrimaryAction() { CurrentAction = PrimaryAction; }
	protected virtual void ActivatePrimaryCombo() { CurrentAction = PrimaryCombo; }
	protected virtual void ActivatePrimaryChargedAction() { CurrentAction = PrimaryChargedAction; }
	protected virtual void ActivateSecondaryAction() { CurrentAction = SecondaryAction; }
	protected virtual void ActivateSecondaryCombo() { CurrentAction = SecondaryCombo; }
	protected virtual void ActivateSecondaryChargedCombo() { CurrentAction = SecondaryChargedCombo; }

	public void Damage(int damage) {
		if (invulnerableTime > 0) return;
		health -= damage;
		if (health <= 0) Die();
	}
	private void Die() {
		health = 0;
		// Death only deactivates the object; health 0 is what Main.GetEnemies and Program test.
		gameObject.SetActive(false);
	}
	public void Heal(int amount) {
		// Health 4 of 5 healed by 3 ends at 5.
		health = System.Math.Min(maxHealth, health + amount);
	}
	public void Push(Vector3 velocity) {
		if (invulnerableTime <= 0) pushVelocity += velocity;
	}
	public void Stun(float time) {
		// A shorter stun never cuts a longer one.
		stunTime = Mathf.Max(stunTime, time);
	}
	public void AddInvulnerability(float time) {
		invulnerableTime = Mathf.Max(invulnerableTime, time);
	}
	// A parriable attack does nothing while this unit's primary channels within its parry window.
	public bool Parries(Unit attacker) {
		return attacker.CanBeParried() && PrimaryAction.CheckStageType(ActionStage.Type.Channel) && CanParry();
	}

	// ---------- AI INFO ---------- //
	public abstract float TimeToDanger();
	/// <summary>
	/// AIInput uses TimeToDanger at difficulty 1 and AdvancedTimeToDanger above that, and reacts
	/// when the value is at most FixedTimeToDanger and the enemy is within DangerRange.
	/// </summary>
	public abstract float AdvancedTimeToDanger();
	public abstract float FixedTimeToDanger();
	public abstract bool CanParry();
	public abstract bool CanBeParried();
	public abstract float DangerRange();
	public abstract int GetAIDifficulty();
	public abstract void SetAI(int difficulty);
}
