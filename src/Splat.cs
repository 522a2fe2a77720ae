using UnityEngine;

/// <summary>
/// Shows a search's area on the ground where the search lies.
/// </summary>
public class Splat : MonoBehaviour {
	public SearchArea area;

	public void Show(SearchArea area, Vector3 origin, Vector3 facing) {
		this.area = area;
		transform.position = origin;
		transform.forward = facing;
	}
}
