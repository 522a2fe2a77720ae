/*
 * Defines a quick melee unit whose six actions are built once at first load. Each action is a
 * sequence of timed stages (channel, hold, execute, cooldown), and each stage runs a list of
 * components such as moves, area searches, damage and animation triggers. Each later search
 * component is built from the one before it, so one aimed area carries through channel, hold and
 * execute. Every load sets animation speeds from the same timing constants, so the clips stay in
 * step with the stages. The activation overrides aim each action from the input target or
 * actionFacing, and the danger and parry methods read the live stage timers of those actions for
 * the AI. OnFirstTimeLoadForPlay must run before any of them, because they use the fields it
 * fills.
 */
using System;
using UnityEngine;

/// <summary>
/// The Apple. A quick and responsive melee fighter.
/// </summary>
public class Apple : Unit, ILevelLayerOptions, IGiveAIInfo {
	// ---------- DECLARATIONS ---------- //
	private float attackRadius = 3f;
	/// <summary>
	/// Reach of the charged knockup sector. DangerRange also uses it for the charged action.
	/// </summary>
	private float chargedAttackRadius = 4f;
	/// <summary>
	/// The primary sector's angle in degrees, turned into radians at load: 136 * PI / 180 is about
	/// 2.37 rad. The paired 3-unit radius also feeds DangerRange.
	/// </summary>
	private float degs = 136f;
	/// <summary>
	/// The charged sector's angle: 158.5 degrees is about 2.77 rad once converted.
	/// </summary>
	private float chargedDegs = 158.5f;

	// --- MOVES --- //
	// ~ PRIMARY ACTION ~ //
	private MoveComponent primaryForwardMoveComponent;
	/// <summary>
	/// Built with a negative speed, so the unit steps back. GetPrimaryMoveRange tells it apart from
	/// the forward move by asking primaryMoveComponent which one is active.
	/// </summary>
	private MoveComponent primaryBackMoveComponent;
	public static float primaryChannelTime = 0.300f;
	private static float primaryOffsetDist = 0.25f;
	private static float primaryTravelTime = 0.0665f;
	private static float primaryTravelSpeed = 25f;
	private static float primaryReadyTime = 0.25f;
	private static float primaryAttackTime = 0.2f;
	/// <summary>
	/// 0.0665 * 25 gives 1.6625 units. Static initializers run in text order, so this line must
	/// stay below the two fields it reads, or it would read zeros.
	/// </summary>
	public static float primaryTravelDistance = primaryTravelTime * primaryTravelSpeed;
	/// <summary>
	/// Holds whichever of the forward or back moves is picked at run time, and is placed in the
	/// channel stage in place of either move.
	/// </summary>
	private ConditionalComponent primaryMoveComponent;
	// ~ PRIMARY COMBO ~ //
	public static float primaryComboAttackTime = 0.15f;
	private static float primaryComboFinishTime = 0.15f;
	// ~ PRIMARY CHARGED ACTION ~ //
	private static float primaryChargedReadyTime = 0.3f;
	private static float primaryChargedAttackTime = 0.15f;
	private static float primaryChargedTravelSpeed = 25f;
	private static float primaryChargedTravelTime = 0.2f;
	private MoveComponent primaryChargedMoveComponent;
	// ~ ATTACK ~ //
	private static int attackDamage = 1;
	private static float attackPush = 15f;
	// ~ SECONDARY ACTION ~ //
	public static float secondaryTravelDistance = 5f;
	/// <summary>
	/// Also sets the roll speed: 5 / 0.2 gives 25 units per second, so the roll covers exactly
	/// secondaryTravelDistance.
	/// </summary>
	public static float secondaryMoveTime = 0.2f;
	private MoveComponent secondaryMoveComponent;
	// ~ SECONDARY COMBO ~ //
	private static float secondaryComboOffsetDist = 0.66f;
	private static float secondaryComboExecuteSubTime = 0.125f;
	private static float secondaryComboWaitTime = 0.33f;
	/// <summary>
	/// Used twice: as the length of the stab rectangle, and in the push and pull speeds of the
	/// secondary combo.
	/// </summary>
	private static float secondaryComboLength = 3f;
	private static float secondaryComboTravelSpeed = 35f;
	private static float secondaryComboTravelTime = 0.0875f;
	private MoveComponent secondaryComboMoveComponent;
	// ~ SECONDARY CHARGED COMBO ~ //
	private static float secondaryChargedComboTime = 0.5f;
	// --- AI --- //
	private AppleAI.Type AIType = AppleAI.Type.Training;

	// ---------- OPTIONS ---------- //
	protected override void OnFirstTimeLoadForPlay () {
		base.OnFirstTimeLoadForPlay();
		// ~ PRIMARY ACTION ~ //
		#region Primary Action
		primaryForwardMoveComponent = new MoveComponent(transform, primaryTravelSpeed, primaryTravelTime, parryDuration, true, true);
		// Same duration as the forward move at a third of the speed, backwards: -25 / 3 is about
		// -8.33 units/s.
		primaryBackMoveComponent = new MoveComponent(transform, -primaryTravelSpeed / 3f, primaryTravelTime, parryDuration, true, true);
		// The delegate checks for an enemy within 1.75 units and a PI/3 angle in front of the
		// caster. The answer decides which of the two moves runs.
		primaryMoveComponent = new ConditionalComponent(this, primaryBackMoveComponent, primaryForwardMoveComponent, delegate(Unit caster) {
			return Main.instance.UnitHasEnemyInFront(caster, 7f/4f, Mathf.PI / 3f);
		});
		AnimationTriggerComponent walkAnimTrigger = new AnimationTriggerComponent(this, "Walk", false);
		// The idle trigger gets primaryTravelTime, the same length as the lunge move.
		AnimationTriggerComponent idleAnimTrigger = new AnimationTriggerComponent(this, "Idle", false, primaryTravelTime);
		SearchChannelComponent kikiPrimarySearchChannelComponent = new SearchChannelComponent(this, new ObjectPool<Splat>("AppleAttackSplat", 5), new SectorSearchArea(attackRadius, (Mathf.PI / 180f) * degs));
		SearchHoldComponent kikiPrimarySearchHoldComponent = new SearchHoldComponent(kikiPrimarySearchChannelComponent);
		// Fixed-type execute with no effects. It fills the ready stage before the real hit.
		SearchExecuteComponent kikiPrimaryReadySearchExecuteComponent = new SearchExecuteComponent(kikiPrimarySearchHoldComponent, null, null, 1, false, SearchExecuteComponent.Type.Fixed);
		AnimationTriggerComponent readyAnimTrigger = new AnimationTriggerComponent(this, "Ready", true);
		// Built on the ready execute, which is built on the hold, which wraps the channel, so the
		// hit lands on the area aimed during channel. It deals 1 damage with a push of 15.
		ActionComponent kikiPrimaryAttackSearchExecuteComponent = new SearchExecuteComponent(kikiPrimaryReadySearchExecuteComponent, new ActionEffect[] { new DamageEffect((DamageEffect.Push)attackPush, attackDamage, DamageEffect.DamageVisualType.None) }, null, 1, true, SearchExecuteComponent.Type.Regular);
		// Stage order matters to TimeToDanger: channel 0.3 s, hold up to 1 s, ready execute 0.25
		// s, attack execute 0.2 s, cooldown 0.75 s. Execute index 0 is the ready stage and index 1
		// is the hit.
		PrimaryAction = new Action(this,
			new ActionStage(ActionStage.Type.Channel, primaryChannelTime, new ActionComponent[] { primaryMoveComponent, kikiPrimarySearchChannelComponent, walkAnimTrigger, idleAnimTrigger }),
			new ActionStage(ActionStage.Type.Hold, 1f, new ActionComponent[] { kikiPrimarySearchHoldComponent }),
			new ActionStage(ActionStage.Type.Execute, primaryReadyTime, new ActionComponent[] { kikiPrimaryReadySearchExecuteComponent, readyAnimTrigger }),
			new ActionStage(ActionStage.Type.Execute, primaryAttackTime, new ActionComponent[] { kikiPrimaryAttackSearchExecuteComponent }),
			new ActionStage(ActionStage.Type.Cooldown, 0.75f, null));
		#endregion
		// ~ PRIMARY COMBO ~ //
		#region Primary Combo
		ActionComponent kikiPrimaryComboStartSearchExecuteComponent = new SearchExecuteComponent(this, new ObjectPool<Splat>("RectangularAttackSplat", 5), new RectangularSearchArea(0.75f, 3f), new ActionEffect[] { new DamageEffect((DamageEffect.Push)0f, 1, DamageEffect.DamageVisualType.Squish) }, null, 1f, 0f, true, 1, true, SearchExecuteComponent.Type.Regular);
		AnimationTriggerComponent slamPrimaryComboStartAnimationTrigger = new AnimationTriggerComponent(this, "Slam", true);
		AnimationTriggerComponent slamPrimaryComboFinishAnimationTrigger = new AnimationTriggerComponent(this, "FinishSlam", true, primaryComboFinishTime);
		ScreenShakeComponent screenShake = new ScreenShakeComponent(new Vector3(0, -3f, 0), 0);
		// Two execute stages of 0.15 s each. AdvancedTimeToDanger reads the timer of the first
		// one.
		PrimaryCombo = new Action(this,
			new ActionStage(ActionStage.Type.Execute, primaryComboAttackTime, new ActionComponent[] { kikiPrimaryComboStartSearchExecuteComponent, slamPrimaryComboStartAnimationTrigger }),
			new ActionStage(ActionStage.Type.Execute, primaryComboFinishTime, new ActionComponent[] { slamPrimaryComboFinishAnimationTrigger, screenShake }));
		#endregion
		// ~ PRIMARY CHARGED ACTION ~ //
		#region Primary Charged Action
		primaryChargedMoveComponent = new MoveComponent(transform, primaryChargedTravelSpeed, primaryChargedTravelTime, 0, true, true);
		ActionComponent readyChargedAnimTrigger = new AnimationTriggerComponent(this, "ChargedReady", true);
		AttackComponent chargedKnockupSearchChannelComponent = new SearchChannelComponent(this, new ObjectPool<Splat>("AppleKnockupSplat", 5), new SectorSearchArea(chargedAttackRadius, (Mathf.PI / 180f) * chargedDegs), false, 1f, true, 10.75f);
		// Built on the knockup channel, so it hits the sector shown during the ready stage. The 2
		// is passed where the primary hit passes 1.
		ActionComponent appleKnockupSearchExecute = new SearchExecuteComponent(chargedKnockupSearchChannelComponent, new ActionEffect[] { new DamageEffect((DamageEffect.Push)0f, 1, DamageEffect.DamageVisualType.Knockup) }, null, 2, true, SearchExecuteComponent.Type.Regular);
		// Ready for 0.3 s, then a 0.15 s strike that also lunges. It reuses the primary's walk and
		// idle triggers.
		PrimaryChargedAction = new Action(this,
			new ActionStage(ActionStage.Type.Execute, primaryChargedReadyTime, new ActionComponent[] { chargedKnockupSearchChannelComponent, readyChargedAnimTrigger }),
			new ActionStage(ActionStage.Type.Execute, primaryChargedAttackTime, new ActionComponent[] { appleKnockupSearchExecute, primaryChargedMoveComponent, walkAnimTrigger, idleAnimTrigger }));
		#endregion
		// ~ SECONDARY ACTION ~ //
		#region Secondary Action
		secondaryMoveComponent = new MoveComponent(transform, secondaryTravelDistance / secondaryMoveTime, secondaryMoveTime, 0, true, true);
		// Invulnerability lasts secondaryMoveTime, the same 0.2 s as the roll move.
		ActionComponent appleSecondaryInvulnerablility = new AddInvulnerabilityComponent(this, secondaryMoveTime);
		AnimationTriggerComponent rollSecondaryAnimTrigger = new AnimationTriggerComponent(this, "Roll", true);
		AnimationTriggerComponent unrollSecondaryAnimTrigger = new AnimationTriggerComponent(this, "Roll", false);
		// Roll and unroll triggers share one stage. The 5.5 s cooldown is the longest one set
		// here.
		SecondaryAction = new Action(this,
			new ActionStage(ActionStage.Type.Execute, secondaryMoveTime, new ActionComponent[] { secondaryMoveComponent, appleSecondaryInvulnerablility, rollSecondaryAnimTrigger, unrollSecondaryAnimTrigger }),
			new ActionStage(ActionStage.Type.Cooldown, 5.5f, null));
		#endregion
		// ~ SECONDARY COMBO ~ //
		#region Secondary Combo
		SearchChannelComponent kikiSecondaryComboPreviewSearchComponent = new SearchChannelComponent(this, new ObjectPool<Splat>("RectangularAttackSplat", 5), new RectangularSearchArea(0.9f, secondaryComboLength), false);
		// A single magnet effect instance is shared by all three execute components of the combo.
		ActionEffect comboPersistentMagnetEffect = new PersistentMagnetEffect(1f, transform, transform, new Vector3(1, 0, 0));
		// Push speed 3 / 0.125 * 0.5 = 12, along the transform's forward axis.
		ActionEffect comboPersistentPushEffect = new PersistentPushEffect(Apple.secondaryComboLength / Apple.secondaryComboExecuteSubTime * 0.5f, new Vector3(0, 0, 1), transform);
		// The exact negative of the push (-12) over the same 0.125 s stage, so targets pulled back
		// travel the distance the push moved them.
		ActionEffect comboPersistentPullEffect = new PersistentPushEffect(-Apple.secondaryComboLength / Apple.secondaryComboExecuteSubTime * 0.5f, new Vector3(0, 0, 1), transform);
		ActionEffect comboDamageEffect = new DamageEffect((DamageEffect.Push)0f, 1, DamageEffect.DamageVisualType.None);
		ActionEffect stunOnFinish = new StunOnFinish(0.75f);
		// Out stroke: magnet, push and 1 damage on the area shown by the preview channel.
		SearchExecuteComponent comboOutSearchExecuteComponent = new SearchExecuteComponent(kikiSecondaryComboPreviewSearchComponent, new ActionEffect[] { comboPersistentMagnetEffect, comboPersistentPushEffect, comboDamageEffect }, null, 1, false, SearchExecuteComponent.Type.Regular);
		// Stay phase: only the magnet, with a Fixed search chained from the out stroke.
		SearchExecuteComponent comboStaySearchExecuteComponent = new SearchExecuteComponent(comboOutSearchExecuteComponent, new ActionEffect[] { comboPersistentMagnetEffect }, null, 0, false, SearchExecuteComponent.Type.Fixed);
		// Return stroke: Reverse type, pulls back, deals damage and stuns for 0.75 s.
		SearchExecuteComponent comboReverseSearchExecuteComponent = new SearchExecuteComponent(comboStaySearchExecuteComponent, new ActionEffect[] { comboPersistentMagnetEffect, comboPersistentPullEffect, stunOnFinish, comboDamageEffect }, null, 0, true, SearchExecuteComponent.Type.Reverse);
		AnimationTriggerComponent kikiSecondaryComboAnimTrig = new AnimationTriggerComponent(this, "Stab", true);
		secondaryComboMoveComponent = new MoveComponent(transform, secondaryComboTravelSpeed, secondaryComboTravelTime, 0, true, true);
		// Stab timeline: wait 0.33, out 0.125, stay 0.33, in 0.125, about 0.91 s in total. These
		// match the four Stab animation speeds set in OnLoadForPlay.
		SecondaryCombo = new Action(this,
			new ActionStage(ActionStage.Type.Execute, secondaryComboWaitTime, new ActionComponent[] { kikiSecondaryComboPreviewSearchComponent, kikiSecondaryComboAnimTrig }),
			new ActionStage(ActionStage.Type.Execute, secondaryComboExecuteSubTime, new ActionComponent[] { comboOutSearchExecuteComponent, secondaryComboMoveComponent, walkAnimTrigger, idleAnimTrigger }),
			new ActionStage(ActionStage.Type.Execute, secondaryComboWaitTime, new ActionComponent[] { comboStaySearchExecuteComponent }),
			new ActionStage(ActionStage.Type.Execute, secondaryComboExecuteSubTime, new ActionComponent[] { comboReverseSearchExecuteComponent }));
		#endregion
		// ~ SECONDARY CHARGED COMBO ~ //
		#region Secondary Charged Combo
		SearchExecuteComponent appleWindmillEffect = new SearchExecuteComponent(this, new ObjectPool<Splat>("RectangularAttackSplat", 5), new RectangularSearchArea(2f, 6f), new ActionEffect[] { new DamageEffect(new DamageEffect.Push(23, DamageEffect.PushType.ActionFacing), 0, DamageEffect.DamageVisualType.None) }, null, 1f, 0f, true, 3, true, SearchExecuteComponent.Type.Regular);
		ActionComponent windmillAnimationTrigger = new AnimationTriggerComponent(this, "Windmill", true);
		SecondaryChargedCombo = new Action(this,
			new ActionStage(ActionStage.Type.Execute, secondaryChargedComboTime, new ActionComponent[] { appleWindmillEffect, windmillAnimationTrigger }));
		#endregion
		
		// Turn on the combo and charged-combo variants once all actions exist.
		usePrimaryCombo = true;
		useSecondaryCombo = true;
		useSecondaryChargedCombo = true;
	}
	protected override void OnLoadForPlay () {
		// The AI input is built from the current AIType before the base load runs, so ApplyOption
		// changes take effect here.
		defaultInput = AppleAI.CreateAI(this, AIType);
		base.OnLoadForPlay();

		// Each speed comes from the matching stage constant, so changing a timing constant
		// rescales its clip too.
		animations.SetAnimationTime("GuardSpeed", parryDuration, true);

		animations.SetAnimationTime("ChannelSpeed", primaryChannelTime);
		animations.SetAnimationTime("ReadySpeed", primaryReadyTime);
		animations.SetAnimationTime("AttackSpeed", primaryAttackTime);
		
		animations.SetAnimationTime("RollSpeed", Apple.secondaryMoveTime, true);
		// Set for both the true and false forms, which matches the roll and unroll triggers.
		animations.SetAnimationTime("RollSpeed", Apple.secondaryMoveTime, false);

		animations.SetAnimationTime("StabChannelSpeed", secondaryComboWaitTime, true);
		animations.SetAnimationTime("StabOutSpeed", secondaryComboExecuteSubTime, true);
		animations.SetAnimationTime("StabStaySpeed", secondaryComboWaitTime, true);
		animations.SetAnimationTime("StabInSpeed", secondaryComboExecuteSubTime, true);

		animations.SetAnimationTime("SlamSpeed", primaryComboAttackTime, true);

		animations.SetAnimationTime("ChargedReadySpeed", primaryChargedReadyTime, true);
		animations.SetAnimationTime("ChargedAttackSpeed", primaryChargedAttackTime, true);

		animations.SetAnimationTime("WindmillSpeed", secondaryChargedComboTime, true);
	}

	// ---------- POST/PRE-PROCESS ABILITY ACTIVATION ---------- //
	protected override void ActivatePrimaryAction () {
		base.ActivatePrimaryAction();
		// The unit's height is dropped from its position. If the target sits on that point,
		// normalized returns the zero vector and the action gets no direction.
		Vector3 diff = CurrentInput.GetActionTarget() - new Vector3(transform.position.x, 0f, transform.position.z);
		Vector3 facing = diff.normalized;
		// The action starts 0.25 units ahead of the unit along the aim.
		PrimaryAction.Activate(facing * primaryOffsetDist, facing);
	}
	protected override void ActivatePrimaryCombo () {
		base.ActivatePrimaryCombo();
		// The combo reuses the stored actionFacing instead of reading the input target again.
		PrimaryCombo.Activate(actionFacing * primaryOffsetDist, actionFacing);
	}
	protected override void ActivatePrimaryChargedAction() {
		base.ActivatePrimaryChargedAction();
		PrimaryChargedAction.Activate(actionFacing * primaryOffsetDist, actionFacing);
	}

	protected override void ActivateSecondaryAction () {
		base.ActivateSecondaryAction();
		Vector3 diff = CurrentInput.GetActionTarget() - new Vector3(transform.position.x, 0f, transform.position.z);
		Vector3 facing = diff.normalized;
		// Unlike the others, the roll is given the unit's world position, not an offset along
		// facing.
		SecondaryAction.Activate(transform.position, facing);
	}
	protected override void ActivateSecondaryCombo () {
		base.ActivateSecondaryCombo();
		SecondaryCombo.Activate(actionFacing * secondaryComboOffsetDist, actionFacing);
	}
	protected override void ActivateSecondaryChargedCombo() {
		base.ActivateSecondaryChargedCombo();
		// The windmill is centred 0.5 units behind the unit.
		SecondaryChargedCombo.Activate(actionFacing * -0.5f, actionFacing);
	}

	public string[] GetOptions () {
		// The option list is "Player" followed by every AI type name, so list index i + 1 maps to
		// enum value i.
		string[] types = Enum.GetNames(typeof(AppleAI.Type));
		string[] result = new string[types.Length + 1];
		result[0] = "Player";
		for (int i = 0; i < types.Length; ++i) result[i+1] = types[i];
		return result;
	}
	public int GetCurrentOption () {
		if (isPlayer) return 0;
		// Inverse of ApplyOption: enum value 2 gives option 3.
		return (int)AIType + 1;
	}
	public void ApplyOption (int option) {
		if (option == 0) {
			isPlayer = true;
			return;
		}
		isPlayer = false;
		// Option 3 becomes enum value 2. The new AI is only built at the next OnLoadForPlay.
		AIType = (AppleAI.Type)(option - 1);
	}

	public override float TimeToDanger () {
		// Before or during channel: the channel timer plus the 0.25 s ready stage.
		if (PrimaryAction.ReadyOrChannel()) return PrimaryAction.GetTime(ActionStage.Type.Channel) + primaryReadyTime;
		else if (PrimaryAction.CheckStageType(ActionStage.Type.Hold)) {
			// In hold: the ready time minus the hold time already used, clamped at 0.
			return Mathf.Max(0, primaryReadyTime - (PrimaryAction.GetMaxTime(ActionStage.Type.Hold) - PrimaryAction.GetTime(ActionStage.Type.Hold)));
		}
		if (PrimaryAction.CheckStageType(ActionStage.Type.Execute)) {
			// Execute index 1 is the hit itself, so the danger is now.
			if (PrimaryAction.GetStageIndexWithinType() != 0) return 0;
			return PrimaryAction.GetTime(ActionStage.Type.Execute, 0);
		}
		// Otherwise the cooldown timer plus a full 0.3 s channel and the 0.25 s ready stage, that
		// is cooldown + 0.55 s.
		return PrimaryAction.GetTime(ActionStage.Type.Cooldown) + PrimaryAction.GetMaxTime(ActionStage.Type.Channel) + primaryReadyTime;
	}
	public override float AdvancedTimeToDanger() {
		// A queued or running slam is timed from the roll's execute timer plus the slam's first
		// stage.
		if (primaryCombo || PrimaryCombo.CheckStageType(ActionStage.Type.Execute)) return SecondaryAction.GetTime(ActionStage.Type.Execute) + PrimaryCombo.GetTime(ActionStage.Type.Execute, 0);
		// Inactive actions give Infinity, so they never win the minimum. Any action already past
		// its first execute stage gives 0.
		return Mathf.Min(
			TimeToDanger(),
			SecondaryCombo.CheckStageType(ActionStage.Type.Execute) ? (SecondaryCombo.GetStageIndexWithinType() > 0 ? 0 : SecondaryCombo.GetTime(ActionStage.Type.Execute, 0)) : Mathf.Infinity,
			PrimaryChargedAction.CheckStageType(ActionStage.Type.Execute) ? (PrimaryChargedAction.GetStageIndexWithinType() > 0 ? 0 : PrimaryChargedAction.GetTime(ActionStage.Type.Execute, 0)) : Mathf.Infinity);
	}

	public override float FixedTimeToDanger() {
		// The fixed warning time equals the primary ready stage.
		return primaryReadyTime;
	}

	public override bool CanParry() {
		// The unit can parry when the primary is ready, or during channel once max minus current
		// channel time drops below parryDuration.
		return PrimaryAction.Ready()
			// Kiki can parry a channeling ability if the remaining channel time is less than the parry window.
			|| (PrimaryAction.CheckStageType(ActionStage.Type.Channel) && PrimaryAction.GetMaxTime(ActionStage.Type.Channel) - PrimaryAction.GetTime(ActionStage.Type.Channel) < parryDuration);
	}
	public override bool CanBeParried() {
		return true;
	}

	public override int GetAIDifficulty() {
		return AppleAI.GetDifficulty(AIType);
	}
	public override void SetAI(int difficulty) {
		AIType = AppleAI.GetAIByDifficulty(difficulty);
		// Unlike ApplyOption, this rebuilds the input right away.
		defaultInput = AppleAI.CreateAI(this, AIType);
	}

	public override float DangerRange () {
		// Reach is the remaining move, plus the start offset, plus the attack's range. For
		// example, a full forward lunge gives 1.6625 + 0.25 + 3 = 4.9125.
		if (CurrentAction == PrimaryAction)
			return GetPrimaryMoveRange() + primaryOffsetDist + attackRadius;
		else if (CurrentAction == PrimaryCombo || primaryCombo)
			return secondaryMoveComponent.GetRemainingMove() + primaryOffsetDist + attackRadius;
		else if (CurrentAction == PrimaryChargedAction)
			return primaryChargedMoveComponent.GetRemainingMove() + primaryOffsetDist + chargedAttackRadius;
		else if (CurrentAction == SecondaryCombo)
			return secondaryComboMoveComponent.GetRemainingMove() + secondaryComboOffsetDist + secondaryComboLength;
		// A large value stands for no attack in progress.
		return 10000f;
	}
	// Returns the possible distance that can be travelled through primary move,
	// accounting for whether Kiki is moving forwards or backwards.
	private float GetPrimaryMoveRange() {
		// The back component has a negative speed, and its remaining move is negated in the return
		// below.
		if (primaryMoveComponent.GetActiveComponent() == primaryForwardMoveComponent) return primaryForwardMoveComponent.GetRemainingMove();
		return -primaryBackMoveComponent.GetRemainingMove();
	}
}
