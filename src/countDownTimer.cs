using UnityEngine;

/// <summary>
/// The lap race's clock: from the race start it counts down the extra time of checkpoint 0, adds
/// the extra time of each new checkpoint the player heads for, and counts laps. The result is
/// raised once: missed when the time runs out, achieved on the last lap. Needs a QueryExtraTimes
/// on the same GameObject.
/// </summary>
public class countDownTimer : MonoBehaviour {
	public delegate void RaceFinishedResults(Mission.Type missionType, bool missionAchieved, int lapsCompleted, int position = -1);
	public static event RaceFinishedResults OnRaceFinishedResults;

	public int carId;
	public int trackId;
	public float timeLeft;
	public bool running;

	private int _laps;
	private int _checkpoint;

	void OnEnable() {
		ParallelRaceController.OnStartRace += resetTimer;
		checkpoint.OnFinishLineCrossed += HandleOnFinishLineCrossed;
	}

	void OnDisable() {
		ParallelRaceController.OnStartRace -= resetTimer;
		checkpoint.OnFinishLineCrossed -= HandleOnFinishLineCrossed;
	}

	/// <summary>
	/// Starts counting again from the start time, with no laps done.
	/// </summary>
	public void resetTimer() {
		timeLeft = GetComponent<QueryExtraTimes>().getExtratime(carId, trackId, 0);
		_laps = 0;
		_checkpoint = CarCheckpoint.currentCheckpoint;
		running = true;
	}

	void Update() {
		if(!running) {
			return;
		}

		if(CarCheckpoint.currentCheckpoint != _checkpoint) {
			_checkpoint = CarCheckpoint.currentCheckpoint;
			timeLeft += GetComponent<QueryExtraTimes>().getExtratime(carId, trackId, _checkpoint);
		}

		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0) {
			timeLeft = 0;
			finishRace(false);
		}
	}

	void HandleOnFinishLineCrossed() {
		if(!running) {
			return;
		}

		_laps++;
		if(_laps >= GameController.Instance.MAX_LAPS) {
			finishRace(true);
		}
	}

	private void finishRace(bool missionAchieved) {
		running = false;
		Mission.Type missionType = Missions.Instance.getMission(PlayerData.Instance.missionSelected).type;
		if(OnRaceFinishedResults != null) {
			OnRaceFinishedResults(missionType, missionAchieved, _laps);
		}
	}
}
