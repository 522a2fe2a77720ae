using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scene root: loads the units for play, knows the ground and shakes the camera.
/// </summary>
public class Main : MonoBehaviour {
	public static Main instance;
	// The ground is the square |x|, |z| <= groundSize.
	public float groundSize = 10f;
	private Vector3 shake;
	private Vector3 cameraRest;

	private void Awake() {
		instance = this;
	}
	private void Start() {
		cameraRest = Camera.main.transform.position;
		foreach (Unit unit in FindObjectsOfType<Unit>()) unit.LoadForPlay();
	}
	private void Update() {
		shake -= shake * 10f * Time.deltaTime;
		Camera.main.transform.position = cameraRest + shake;
	}

	public bool OnGround(Vector3 position) {
		return System.Math.Abs(position.x) <= groundSize && System.Math.Abs(position.z) <= groundSize;
	}
	public List<Unit> GetEnemies(Unit unit) {
		List<Unit> enemies = new List<Unit>();
		foreach (Unit other in FindObjectsOfType<Unit>()) if (other.team != unit.team && other.health > 0) enemies.Add(other);
		return enemies;
	}
	// An enemy within distance and within angle / 2 of the caster's action facing.
	public bool UnitHasEnemyInFront(Unit caster, float distance, float angle) {
		SearchArea cone = new SectorSearchArea(distance, angle);
		foreach (Unit enemy in GetEnemies(caster)) if (cone.Contains(caster.transform.position, caster.actionFacing, enemy.transform.position)) return true;
		return false;
	}
	public void ShakeScreen(Vector3 shake) {
		this.shake += shake;
	}
}
