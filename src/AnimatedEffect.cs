using UnityEngine;

/// <summary>
/// A short effect played at a point; it puts itself away once played.
/// </summary>
public class AnimatedEffect : MonoBehaviour {
	private static float duration = 0.5f;
	private float time;

	public void Play(Vector3 position) {
		transform.position = position;
		time = 0;
	}
	private void Update() {
		time += Time.deltaTime;
		if (time >= duration) gameObject.SetActive(false);
	}
}
