using UnityEngine;

/// <summary>
/// Flies until it is near an enemy or has gone its range, then lands and lets its components act
/// where it landed. Called back, it flies to the caster and is put away on arrival.
/// </summary>
public class Missile : MonoBehaviour {
	private static float hitDistance = 0.5f;
	public Unit caster;
	public bool landed;
	public float landedTime;
	private Vector3 direction;
	private float speed, range, travelled;
	private MissileComponent[] components;
	private Transform returnTo;

	public void Launch(Unit caster, Vector3 position, Vector3 direction, float speed, float range, MissileComponent[] components) {
		this.caster = caster;
		this.direction = direction;
		this.speed = speed;
		this.range = range;
		this.components = components;
		transform.position = position;
		transform.forward = direction;
		travelled = landedTime = 0;
		landed = false;
		returnTo = null;
	}
	public bool InFlight() {
		return gameObject.activeSelf && !landed && returnTo == null;
	}
	public void Return(Transform to, float speed) {
		returnTo = to;
		this.speed = speed;
	}

	private void Update() {
		float step = speed * Time.deltaTime;
		if (returnTo != null) {
			Vector3 way = returnTo.position - transform.position;
			if (way.magnitude <= step) gameObject.SetActive(false);
			else transform.position += way.normalized * step;
		} else if (!landed) {
			transform.position += direction * step;
			travelled += step;
			landed = travelled >= range;
			foreach (Unit enemy in Main.instance.GetEnemies(caster)) landed |= (enemy.transform.position - transform.position).magnitude <= hitDistance;
		} else {
			landedTime += Time.deltaTime;
			bool done = true;
			foreach (MissileComponent component in components) done &= component.Act(this);
			if (done) gameObject.SetActive(false);
		}
	}
}
