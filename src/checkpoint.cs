using UnityEngine;

/// <summary>
/// A trigger on the circuit. The player's car passes the checkpoints in the order of its
/// CarCheckpoint.checkPointArray; entering the first one again after the others completes a lap.
/// </summary>
public class checkpoint : MonoBehaviour {
	public delegate void FinishLineCrossed();
	public static event FinishLineCrossed OnFinishLineCrossed;

	void OnTriggerEnter(Collider other) {
		if(!other.CompareTag("Player")) {
			return;
		}

		CarCheckpoint car = other.GetComponent<CarCheckpoint>();
		if(car == null || transform != car.checkPointArray[CarCheckpoint.currentCheckpoint]) {
			return;
		}

		int passed = CarCheckpoint.currentCheckpoint;
		if(car.CheckPointsPassed != null && passed < car.CheckPointsPassed.Length) {
			car.CheckPointsPassed[passed] = true;
		}
		CarCheckpoint.currentCheckpoint = (passed + 1) % car.checkPointArray.Length;

		if(passed == 0) {
			// The first pass is the start itself: no lap yet.
			if(CarCheckpoint.firstTimeStart) {
				CarCheckpoint.firstTimeStart = false;
			} else {
				CarCheckpoint.currentLap++;
				CarCheckpoint.currentLapGUI = CarCheckpoint.currentLap + 1;
				if(OnFinishLineCrossed != null) {
					OnFinishLineCrossed();
				}
			}
		}
	}
}
