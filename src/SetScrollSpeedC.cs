using UnityEngine;

/// <summary>
/// Scrolls the environment texture of the car body at the given speed; the offset wraps at 1.
/// </summary>
public class SetScrollSpeedC : MonoBehaviour {
	public float speed;
	public float offset;

	void Update() {
		offset = (offset + speed * Time.deltaTime) % 1f;
	}
}
