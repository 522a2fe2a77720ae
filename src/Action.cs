/*
 * Runs a unit's move as a fixed sequence of ActionStages. Activate tells every component of every
 * stage that the action starts, then enters stage 0. Each Update adds Time.deltaTime to stageTime,
 * runs the current stage's components and moves on once the stage's time is used up. A stage index
 * equal to the stage count means ready, which Cancel sets directly after telling every component.
 * The timing queries add up what is left of the stages of one type.
 */
using UnityEngine;

/// <summary>
/// A move of a unit: stages run one after another; after the last the action is ready again.
/// </summary>
public class Action {
	public Unit caster;
	public Vector3 offset, facing;
	// Time spent in the current stage.
	public float stageTime;
	private ActionStage[] stages;
	private int stage;

	public Action(Unit caster, params ActionStage[] stages) {
		this.caster = caster;
		this.stages = stages;
		// Starting past the last stage makes a new action ready rather than running.
		stage = stages.Length;
	}

	public void Activate(Vector3 offset, Vector3 facing) {
		this.offset = offset;
		this.facing = facing;
		caster.transform.forward = facing;
		caster.actionFacing = facing;
		foreach (ActionStage s in stages) foreach (ActionComponent component in s.components) component.Activate(this);
		StartStage(0);
	}
	public void Update() {
		if (Ready()) return;
		ActionStage current = stages[stage];
		stageTime += Time.deltaTime;
		foreach (ActionComponent component in current.components) component.Update(this);
		// A component may end the stage itself, as EatMissileComponent does with NextStage, so the
		// timed switch happens only if the same stage still runs.
		if (!Ready() && stages[stage] == current && stageTime >= current.time) NextStage();
	}
	public void NextStage() {
		foreach (ActionComponent component in stages[stage].components) component.End(this);
		StartStage(stage + 1);
	}
	private void StartStage(int index) {
		stage = index;
		stageTime = 0;
		if (!Ready()) foreach (ActionComponent component in stages[stage].components) component.Start(this);
	}
	public void Cancel() {
		foreach (ActionStage s in stages) foreach (ActionComponent component in s.components) component.Cancel(this);
		stage = stages.Length;
	}

	// Whether the current stage's time reaches time this frame.
	public bool Reached(float time) {
		// True on the one frame whose step crosses time; with time 0 it is true only at the stage
		// start, where stageTime is still 0.
		return stageTime >= time && stageTime - Time.deltaTime < time;
	}
	public float StageLength() {
		return stages[stage].time;
	}

	// ---------- TIMING ---------- //
	public bool Ready() {
		return stage >= stages.Length;
	}
	public bool ReadyOrChannel() {
		return Ready() || CheckStageType(ActionStage.Type.Channel);
	}
	public bool CheckStageType(ActionStage.Type type) {
		return !Ready() && stages[stage].type == type;
	}
	// Time left in stage i: full when not reached or when ready, none when passed.
	private float Remaining(int i) {
		if (Ready() || i > stage) return stages[i].time;
		if (i < stage) return 0;
		return Mathf.Max(0, stages[i].time - stageTime);
	}
	public float GetTime(ActionStage.Type type) {
		float time = 0;
		for (int i = 0; i < stages.Length; ++i) if (stages[i].type == type) time += Remaining(i);
		return time;
	}
	public float GetTime(ActionStage.Type type, int index) {
		// index counts stages of that type from 0, so index 1 gives the second Hold stage.
		for (int i = 0; i < stages.Length; ++i) if (stages[i].type == type && index-- == 0) return Remaining(i);
		return 0;
	}
	public float GetMaxTime(ActionStage.Type type) {
		float time = 0;
		foreach (ActionStage s in stages) if (s.type == type) time += s.time;
		return time;
	}
	public int GetStageIndexWithinType() {
		int index = 0;
		for (int i = 0; i < stage; ++i) if (stages[i].type == stages[stage].type) ++index;
		return index;
	}
}
