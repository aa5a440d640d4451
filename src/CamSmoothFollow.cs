using UnityEngine;

/// <summary>
/// Follows the target after it moves, keeping the offset the camera had when it got the target.
/// </summary>
public class CamSmoothFollow : MonoBehaviour {
	public Transform target;

	private Transform _offsetTarget;
	private Vector3 _offset;

	void LateUpdate() {
		if(target == null) {
			return;
		}

		if(_offsetTarget != target) {
			_offsetTarget = target;
			_offset = transform.position - target.position;
		}
		transform.position = target.position + _offset;
	}
}
