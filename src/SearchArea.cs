using UnityEngine;

/// <summary>
/// A shape on the ground, placed at an origin and turned to a facing.
/// </summary>
public abstract class SearchArea {
	public bool Contains(Vector3 origin, Vector3 facing, Vector3 point) {
		Vector3 offset = point - origin;
		offset.y = 0;
		return Contains(offset, facing);
	}
	protected abstract bool Contains(Vector3 offset, Vector3 facing);
}

// A sector of radius around the facing; angle is the full angle in radians.
public class SectorSearchArea : SearchArea {
	private float radius, angle;

	public SectorSearchArea(float radius, float angle) {
		this.radius = radius;
		this.angle = angle;
	}
	protected override bool Contains(Vector3 offset, Vector3 facing) {
		if (offset.magnitude > radius) return false;
		return offset.magnitude == 0 || Vector3.Dot(offset.normalized, facing) >= Mathf.Cos(angle / 2);
	}
}

// From the origin, length along the facing and width / 2 to each side.
public class RectangularSearchArea : SearchArea {
	private float width, length;

	public RectangularSearchArea(float width, float length) {
		this.width = width;
		this.length = length;
	}
	protected override bool Contains(Vector3 offset, Vector3 facing) {
		float along = Vector3.Dot(offset, facing);
		return along >= 0 && along <= length && (offset - facing * along).magnitude <= width / 2;
	}
}

public class CircularSearchArea : SearchArea {
	private float radius;

	public CircularSearchArea(float radius) {
		this.radius = radius;
	}
	protected override bool Contains(Vector3 offset, Vector3 facing) {
		return offset.magnitude <= radius;
	}
}
