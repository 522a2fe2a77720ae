/*
 * Defines a unit with melee and ranged moves, built once at first load as timed stages of
 * components. The primary runs two overlapping rectangle channels that hit in two steps through
 * one shared TargetTracker. The secondary fires a missile and hops back, and the primary combo is
 * built from that missile launcher to heal. The charged sweep and the reverse sweep share the same
 * search components and differ in facing and animation. The secondary combo is a leap that lands
 * with two circular hits. Later loads rebuild the AI and set animation speeds from the timing
 * fields. The danger methods read the stage timers for the AI.
 */
using System;
using UnityEngine;

/// <summary>
/// Pear acts as both melee and ranged based fighter.
/// </summary>
public class Pear : Unit, ILevelLayerOptions {
	// Animation speed modifiers.
	private PearAI.Type AIType = PearAI.Type.Training;
	/// <summary>
	/// Split in half across the two execute stages of the primary: 0.1 s each.
	/// </summary>
	private float primaryExecuteTime = .2f;
	private float secondaryMoveTime = 0.15f;
	private float secondaryDelay = 0.25f;
	/// <summary>
	/// Only sets the BackRoll animation speed; no stage uses it.
	/// </summary>
	private float primaryComboMoveTime = 0.33f;

	private float sweepReadyTime = 0.33f;
	private float sweepAttackTime = 0.2f;

	private float secondaryComboPrepareTime = 0.2f;
	private float secondaryComboJumpTime = 0.33f;
	private float secondaryComboExecuteTime = 0.1f;
	
	/// <summary>
	/// Multiplied by 5 for the primary, which starts 2.5 units ahead.
	/// </summary>
	private static float primaryOffsetDist = .5f;
	public static float secondaryComboOffsetDist = 4f;
	private static float primaryChargedOffsetDist = 0.25f;

	private static float primaryTravelTime = .08866667f;
	private static float primaryTravelSpeed = 10.5f;
	/// <summary>
	/// 0.08866667 * 10.5 is about 0.931 units. It depends on the two fields above being initialized
	/// first, in text order.
	/// </summary>
	public static float primaryTravelDistance = primaryTravelTime * primaryTravelSpeed;
	private MoveComponent primaryMoveComponent;
	private static float attackWidth = 1.66f;
	private static float attackLength = 2f;

	// Public variables for defined primary attack time and movementspeed.
	public static float primaryChannelTime = 0.5f;
	
	// Public variables for defined secondary attack movedistance and missile speed.
	public static float secondaryMoveDistance = 2.5f, secondaryMissileSpeed = 15f;

	/// <summary>
	/// The leap speed is 4 / 0.33, about 12.12 units/s, so it covers the full 4 units.
	/// </summary>
	public static float primaryComboMoveDistance = 3.125f, secondaryComboJumpDistance = 4f;

	private static float sweepRadius = 4f;

	/// <summary>
	/// The outer impact radius. The inner attack circle uses half of it, 1.25.
	/// </summary>
	public static float secondaryComboRadius = 2.5f;
	
	protected override void OnFirstTimeLoadForPlay () {
		base.OnFirstTimeLoadForPlay();
		// ~ PRIMARY ACTION ~ //
		#region Primary Action
		primaryMoveComponent = new MoveComponent(transform, primaryTravelSpeed, primaryTravelTime, parryDuration, true, true);
		// Dark charge splat. It is passed 0.2 where mainChannel passes nothing.
		SearchChannelComponent chargeChannel = new SearchChannelComponent(this, new ObjectPool<Splat>("RectangularAttackSplatDark", 5), new RectangularSearchArea(attackWidth, attackLength), false, 0.2f);
		SearchHoldComponent holdChannelComponent = new SearchHoldComponent(chargeChannel);
		// One tracker is shared by both primary executes.
		TargetTracker tracker = new TargetTracker();
		SearchExecuteComponent executeBigSplat = new SearchExecuteComponent(holdChannelComponent, new ActionEffect[] { new DamageEffect((DamageEffect.Push)0f, 1, DamageEffect.DamageVisualType.Squish) }, tracker, 1, true, SearchExecuteComponent.Type.Regular);
		SearchChannelComponent mainChannel = new SearchChannelComponent(this, new ObjectPool<Splat>("RectangularAttackSplat", 5), new RectangularSearchArea(attackWidth, attackLength));
		SearchHoldComponent mainHolding = new SearchHoldComponent(mainChannel);
		// The second hit deals 2 squish damage, against 1 for the first.
		ActionComponent mainExecute = new SearchExecuteComponent(mainHolding, new ActionEffect[] { new DamageEffect((DamageEffect.Push)0f, 2, DamageEffect.DamageVisualType.Squish) }, tracker, 1, true, SearchExecuteComponent.Type.Regular);
		ActionComponent screenShake = new ScreenShakeComponent(new Vector3(0, -3.5f, 0), .05f);
		AnimationTriggerComponent chargeAnimationTrigger = new AnimationTriggerComponent(this, "Channel", true);
		AnimationTriggerComponent walkAnimationTrigger = new AnimationTriggerComponent(this, "Walk", false);
		AnimationTriggerComponent idleAnimationTrigger = new AnimationTriggerComponent(this, "Idle", false, primaryTravelTime);
		AnimationTriggerComponent mainAnimationTrigger = new AnimationTriggerComponent(this, "Attack", true);
		// Channel 0.25 s twice, hold up to 1 s, execute 0.1 s twice, cooldown 0.85 s. The move and
		// charge channel start in the first channel stage, the main channel in the second.
		PrimaryAction = new Action(this,
			new ActionStage(ActionStage.Type.Channel, primaryChannelTime/2, new ActionComponent[] { primaryMoveComponent, chargeChannel, chargeAnimationTrigger, walkAnimationTrigger, idleAnimationTrigger }),
			new ActionStage(ActionStage.Type.Channel, primaryChannelTime/2, new ActionComponent[] { mainChannel }),
			new ActionStage(ActionStage.Type.Hold, 1f, new ActionComponent[] { holdChannelComponent, mainHolding }),
			new ActionStage(ActionStage.Type.Execute, primaryExecuteTime/2, new ActionComponent[] { executeBigSplat, mainAnimationTrigger }),
			new ActionStage(ActionStage.Type.Execute, primaryExecuteTime/2, new ActionComponent[] { mainExecute, screenShake }),
			new ActionStage(ActionStage.Type.Cooldown, 0.85f, null));
		#endregion
		// ~ SECONDARY ACTION ~ //
		#region Secondary Action
		MissileComponent[] secondaryMissileComponents = new MissileComponent[] {
			new DelayedExplosionMissileComponent(new ObjectPool<AnimatedEffect>("PearSecondaryMissileImpact", 5), 0, 17f, 0.05f, new CircularSearchArea(1.5f), false)
		};
		AnimationTriggerComponent missileAnimationTrigger = new AnimationTriggerComponent(this, "Missile", false);
		LaunchMissileComponent launchMissile = new LaunchMissileComponent(this, new ObjectPool<Missile>("PearSecondaryMissile", 5), secondaryMissileComponents, secondaryMissileSpeed, 8f, 0f, false, true);
		// Negative speed: 2.5 / 0.15, about 16.67 units/s backwards, covering
		// secondaryMoveDistance.
		ActionComponent backMove = new MoveComponent(transform, -(secondaryMoveDistance / secondaryMoveTime), secondaryMoveTime, 0, true, false);
		// A 0.25 s wind-up animation, then the launch and back hop together, then a 3 s cooldown.
		SecondaryAction = new Action(this,
			new ActionStage(ActionStage.Type.Execute, secondaryDelay, new ActionComponent[] { missileAnimationTrigger }),
			new ActionStage(ActionStage.Type.Execute, secondaryMoveTime, new ActionComponent[] { launchMissile, backMove }),
			new ActionStage(ActionStage.Type.Cooldown, 3f, null));
		#endregion
		// ~ PRIMARY COMBO ~ //
		#region Primary Combo
		EatMissileComponent eatMissile = new EatMissileComponent(this, launchMissile, 40f, new ActionEffect[] { new HealEffect(1) });
		// A single 1000 s execute stage that also disables falling while it runs.
		PrimaryCombo = new Action(this, new ActionStage(ActionStage.Type.Execute, 1000f, new ActionComponent[] { eatMissile, new DisableFallingComponent(this) }));
		#endregion
		#region Primary Charged Action
		// A half disc of radius 4 (angle PI) with no effects, used as the aimed area.
		SearchExecuteComponent sweepSearch = new SearchExecuteComponent(this, new ObjectPool<Splat>("PearSweepSplat", 5), new SectorSearchArea(sweepRadius, Mathf.PI), null, null, 1f, 0f, true, 0, false, SearchExecuteComponent.Type.Fixed);
		ActionComponent sweepAttackEffect = new SearchExecuteComponent(sweepSearch, new ActionEffect[] { new DamageEffect((DamageEffect.Push)20f, 1, DamageEffect.DamageVisualType.None) }, null, 1, true, SearchExecuteComponent.Type.Regular);
		ActionComponent sweepReadyAnimationTrigger = new AnimationTriggerComponent(this, "Sweep", true);
		ActionComponent sweepReverseReadyAnimationTrigger = new AnimationTriggerComponent(this, "ReverseSweep", true);
		// The same sweep components are shared with SecondaryChargedCombo, and the two differ in
		// trigger and facing.
		PrimaryChargedAction = new Action(this,
			new ActionStage(ActionStage.Type.Execute, sweepReadyTime, new ActionComponent[] { sweepSearch, sweepReadyAnimationTrigger }),
			new ActionStage(ActionStage.Type.Execute, sweepAttackTime, new ActionComponent[] { sweepAttackEffect }));
		SecondaryChargedCombo = new Action(this,
			new ActionStage(ActionStage.Type.Execute, sweepReadyTime, new ActionComponent[] { sweepSearch, sweepReverseReadyAnimationTrigger }),
			new ActionStage(ActionStage.Type.Execute, sweepAttackTime, new ActionComponent[] { sweepAttackEffect }));
		#endregion
		// ~ SECONDARY COMBO ~ //
		#region Secondary Combo
		SearchChannelComponent attackPreviewChannel = new SearchChannelComponent(this, new ObjectPool<Splat>("PearLeapAttackSplat", 5), new CircularSearchArea(secondaryComboRadius/2), false, 1f, false);
		SearchChannelComponent impactPreviewChannel = new SearchChannelComponent(this, new ObjectPool<Splat>("PearLeapAttackSplatDark", 5), new CircularSearchArea(secondaryComboRadius), false, 1f, false);
		// Shared by the inner and outer hits.
		TargetTracker impactTargetTracker = new TargetTracker();
		ActionComponent attackEffect = new SearchExecuteComponent(attackPreviewChannel, new ActionEffect[] { new DamageEffect((DamageEffect.Push)0f, 2, DamageEffect.DamageVisualType.Squish) }, impactTargetTracker, 1, true, SearchExecuteComponent.Type.Fixed);
		// The outer ring deals 1 knockup damage with a push of 17.
		ActionComponent impactEffect = new SearchExecuteComponent(impactPreviewChannel, new ActionEffect[] { new DamageEffect((DamageEffect.Push)17f, 1, DamageEffect.DamageVisualType.Knockup) }, impactTargetTracker, 1, true, SearchExecuteComponent.Type.Regular);
		ActionComponent jumpMove = new MoveComponent(transform, secondaryComboJumpDistance / secondaryComboJumpTime, secondaryComboJumpTime, 0, true, true);
		ActionComponent jumpLiftEffect = new JumpComponent(this, 3f);
		ActionComponent jumpExecuteEffect = new ScreenShakeComponent(new Vector3(0, -8f, 0), 0f);
		ActionComponent jumpInvulnerablility = new AddInvulnerabilityComponent(this, secondaryComboJumpTime);
		AnimationTriggerComponent jumpReadyTrigger = new AnimationTriggerComponent(this, "Jump", true);
		AnimationTriggerComponent jumpTrigger = new AnimationTriggerComponent(this, "Jump", false);
		// 0.1 - 0.01 gives 0.09 s, just under the landing stage.
		AnimationTriggerComponent jumpAttackAnimationTrigger = new AnimationTriggerComponent(this, "FinishJump", true, secondaryComboExecuteTime - 0.01f);
		// Prepare 0.2 s, leap 0.33 s while invulnerable, land 0.1 s.
		SecondaryCombo = new Action(this,
			new ActionStage(ActionStage.Type.Execute, secondaryComboPrepareTime, new ActionComponent[] { jumpTrigger, jumpReadyTrigger }),
			new ActionStage(ActionStage.Type.Execute, secondaryComboJumpTime, new ActionComponent[] { jumpMove, jumpLiftEffect, jumpInvulnerablility, attackPreviewChannel, impactPreviewChannel }),
			new ActionStage(ActionStage.Type.Execute, secondaryComboExecuteTime, new ActionComponent[] { attackEffect, impactEffect, jumpAttackAnimationTrigger, jumpExecuteEffect }));
		#endregion
		// Turn on the combo and charged-combo variants once all actions exist.
		usePrimaryCombo = true;
		useSecondaryCombo = true;
		useSecondaryChargedCombo = true;
	}

	protected override void OnLoadForPlay () {
		// Built from AIType before the base load, as in ApplyOption's mapping.
		defaultInput = PearAI.CreateAI(this, AIType);
		base.OnLoadForPlay();

		animations.SetAnimationTime("ChannelSpeed", primaryChannelTime);
		animations.SetAnimationTime("AttackSpeed", primaryExecuteTime);
		animations.SetAnimationTime("MissileSpeed", secondaryDelay, false);
		// (0.33 + 0.2) / 2 gives 0.265 s.
		animations.SetAnimationTime("JumpSpeed", (secondaryComboJumpTime + secondaryComboPrepareTime) / 2, true);
		animations.SetAnimationTime("JumpAttackSpeed", (secondaryComboJumpTime + secondaryComboPrepareTime) / 2, true);
		animations.SetAnimationTime("JumpSpeed", secondaryComboPrepareTime, false);
		animations.SetAnimationTime("BackRollSpeed", primaryComboMoveTime, true);
		animations.SetAnimationTime("BackRollSpeed", primaryComboMoveTime, false);
		animations.SetAnimationTime("SweepChannelSpeed", sweepReadyTime);
		animations.SetAnimationTime("SweepAttackSpeed", sweepAttackTime);
	}
	
	// ---------- POST/PRE-PROCESS ABILITY ACTIVATION ---------- //
	protected override void ActivatePrimaryAction () {
		base.ActivatePrimaryAction();
		Vector3 diff = CurrentInput.GetActionTarget() - new Vector3(transform.position.x, 0f, transform.position.z);
		Vector3 facing = diff.normalized;
		// Starts 0.5 * 5 = 2.5 units ahead, the same reach DangerRange adds.
		PrimaryAction.Activate(facing * primaryOffsetDist * 5, facing);
	}
	protected override void ActivatePrimaryCombo() {
		base.ActivatePrimaryCombo();
		// Faces away from actionFacing.
		PrimaryCombo.Activate(-actionFacing * primaryOffsetDist, -actionFacing);
	}
	protected override void ActivateSecondaryAction () {
		base.ActivateSecondaryAction();
		// Get the diffrence with current mouse pos and the activating character.
		Vector3 diff = CurrentInput.GetActionTarget() - new Vector3(transform.position.x, 0f, transform.position.z);
		// Get the normalized and set Y to 0, for: direction.
		Vector3 facing = diff.normalized;
		// The missile starts 0.9 units ahead along the aim.
		SecondaryAction.Activate(facing * 0.9f, facing);
	}
	protected override void ActivateSecondaryCombo() {
		base.ActivateSecondaryCombo();
		// 4 units ahead, equal to the 4-unit leap.
		SecondaryCombo.Activate(actionFacing * secondaryComboOffsetDist, actionFacing);
	}
	protected override void ActivatePrimaryChargedAction() {
		base.ActivatePrimaryChargedAction();
		PrimaryChargedAction.Activate(actionFacing * primaryChargedOffsetDist, actionFacing);
	}
	protected override void ActivateSecondaryChargedCombo() {
		base.ActivateSecondaryChargedCombo();
		// The reverse sweep points behind the unit.
		SecondaryChargedCombo.Activate(-actionFacing * primaryChargedOffsetDist, -actionFacing);
	}

	/// <summary>
	/// The same Player-first mapping: index i + 1 is enum value i.
	/// </summary>
	public string[] GetOptions () {
		string[] types = Enum.GetNames(typeof(PearAI.Type));
		string[] result = new string[types.Length + 1];
		result[0] = "Player";
		for (int i = 0; i < types.Length; ++i) result[i+1] = types[i];
		return result;
	}
	public int GetCurrentOption () {
		if (isPlayer) return 0;
		return (int)AIType + 1;
	}
	public void ApplyOption (int option) {
		if (option == 0) {
			isPlayer = true;
			return;
		}
		isPlayer = false;
		AIType = (PearAI.Type)(option - 1);
	}

	public override float TimeToDanger () {
		// When ready, the full channel time.
		if (PrimaryAction.Ready()) return PrimaryAction.GetMaxTime(ActionStage.Type.Channel);
		// During channel or hold, the channel timer.
		if (PrimaryAction.ReadyOrChannel() || PrimaryAction.CheckStageType(ActionStage.Type.Hold)) return PrimaryAction.GetTime(ActionStage.Type.Channel);
		// Otherwise the cooldown timer plus a full channel.
		return PrimaryAction.GetTime(ActionStage.Type.Cooldown) + PrimaryAction.GetMaxTime(ActionStage.Type.Channel);
	}
	public override float AdvancedTimeToDanger () {
		return Mathf.Min(
			TimeToDanger(),
			SecondaryCombo.CheckStageType(ActionStage.Type.Execute) ? Mathf.Max(0, SecondaryCombo.GetTime(ActionStage.Type.Execute) - 0.2f) : Mathf.Infinity);
	}
	
	public override bool CanParry() {
		// Pear never parries and cannot be parried.
		return false;
	}
	public override bool CanBeParried() {
		return false;
	}
	public override float FixedTimeToDanger() {
		// No fixed warning time.
		return 0;
	}

	public override int GetAIDifficulty() {
		return PearAI.GetDifficulty(AIType);
	}
	public override float DangerRange() {
		// For example, a full lunge gives 0.931 + 2.5 + 2, about 5.43 units.
		if (CurrentAction == PrimaryAction)
			return primaryMoveComponent.GetRemainingMove() + primaryOffsetDist * 5 + attackLength;
		else if (CurrentAction == SecondaryCombo || secondaryCombo)
			return primaryMoveComponent.GetRemainingMove() + secondaryComboOffsetDist + secondaryComboRadius;
		else if (CurrentAction == PrimaryChargedAction || CurrentAction == SecondaryChargedCombo)
			return primaryChargedOffsetDist + sweepRadius;
		// A large value stands for no attack in progress.
		return 10000;
	}
	public override void SetAI(int difficulty) {
		AIType = PearAI.GetAIByDifficulty(difficulty);
		// Rebuilds the input right away.
		defaultInput = PearAI.CreateAI(this, AIType);
	}
}
