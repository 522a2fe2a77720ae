// The host's part that Unity plays: builds the level's scene, applies each unit's option named on
// the command line, and runs frames at 1/60 s for at most 20 s or until a unit is down.
using System;
using UnityEngine;

new GameObject("Camera").AddComponent<Camera>();
new GameObject("Main").AddComponent<Main>();
Unit[] units = { Spawn<Apple>(0, -3f), Spawn<Pear>(1, 3f) };
for (int i = 0; i < units.Length && i < args.Length; ++i) {
	ILevelLayerOptions layer = (ILevelLayerOptions)units[i];
	int option = Array.IndexOf(layer.GetOptions(), args[i]);
	if (option < 0) {
		Console.WriteLine(units[i].gameObject.name + " options: " + string.Join(", ", layer.GetOptions()));
		return 1;
	}
	layer.ApplyOption(option);
}

Action[] actions = new Action[units.Length];
int[] healths = Array.ConvertAll(units, delegate(Unit u) { return u.maxHealth; });
for (int frame = 1; frame <= 20 * 60; ++frame) {
	Engine.RunFrame(1f / 60f);
	for (int i = 0; i < units.Length; ++i) {
		string at = (frame / 60f).ToString("F2") + " s: " + units[i].gameObject.name;
		if (units[i].CurrentAction != null && units[i].CurrentAction != actions[i]) Console.WriteLine(at + " starts an action");
		if (units[i].health != healths[i]) Console.WriteLine(at + " has " + units[i].health + " health");
		actions[i] = units[i].CurrentAction;
		healths[i] = units[i].health;
	}
	if (Array.Exists(units, delegate(Unit u) { return u.health <= 0; })) break;
}
Console.WriteLine("Left: " + string.Join(", ", Array.ConvertAll(Array.FindAll(units, delegate(Unit u) { return u.health > 0; }), delegate(Unit u) { return u.gameObject.name; })));
return 0;

static T Spawn<T>(int team, float x) where T : Unit {
	GameObject body = new GameObject(typeof(T).Name);
	body.transform.position = new Vector3(x, 0, 0);
	T unit = body.AddComponent<T>();
	unit.team = team;
	return unit;
}
