using UnityEngine;

/// <summary>
/// The end of the drag strip, past the finish line: the first car in ends the game, once.
/// </summary>
public class FinishGameController : MonoBehaviour {
	public delegate void FinishGameCrossed(GameObject winner);
	public static event FinishGameCrossed OnFinishGameCrossed;

	private bool _crossed = false;

	void OnTriggerEnter(Collider other) {
		if(_crossed || other.GetComponent<RCCCarControllerV2>() == null) {
			return;
		}

		_crossed = true;
		if(OnFinishGameCrossed != null) {
			OnFinishGameCrossed(other.gameObject);
		}
	}
}
