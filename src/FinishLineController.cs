using UnityEngine;

/// <summary>
/// The drag strip's finish line: the first car in is raised as the winner, once.
/// </summary>
public class FinishLineController : MonoBehaviour {
	public delegate void FinishLineCrossed(GameObject winner);
	public static event FinishLineCrossed OnFinishLineCrossed;

	private bool _crossed = false;

	void OnTriggerEnter(Collider other) {
		if(_crossed || other.GetComponent<RCCCarControllerV2>() == null) {
			return;
		}

		_crossed = true;
		if(OnFinishLineCrossed != null) {
			OnFinishLineCrossed(other.gameObject);
		}
	}
}
