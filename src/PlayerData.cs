/*
 * A lazily created singleton reads and writes each value straight through PlayerPrefs under its
 * own key, with no cache, so a value set on one screen is seen at once on any other.
 */
using UnityEngine;

/// <summary>
/// The player's save: every value lives in PlayerPrefs (bools as 0/1), so it outlasts the run.
/// </summary>
public class PlayerData {
	private static PlayerData _instance = null;

	private PlayerData() {
	}

	public static PlayerData Instance {
		get {
			// Created on first access; the private constructor keeps other code from making a
			// second copy.
			if(_instance == null) {
				_instance = new PlayerData();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Any stored value other than 1 reads false, and so does a missing key.
	/// </summary>
	private bool getBool(string key) {
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	private void setBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public int coins {
		// A fresh save starts with BagConstants.defaultCoins.
		get { return PlayerPrefs.GetInt("PLAYER_COINS", BagConstants.defaultCoins); }
		set { PlayerPrefs.SetInt("PLAYER_COINS", value); }
	}

	/// <summary>
	/// 100 from the start: car 0 is unlocked and costs nothing.
	/// </summary>
	public int points {
		get { return PlayerPrefs.GetInt("PLAYER_POINTS", 100); }
		set { PlayerPrefs.SetInt("PLAYER_POINTS", value); }
	}

	public int carSelected {
		get { return PlayerPrefs.GetInt("PLAYER_CAR_SELECTED", 0); }
		set { PlayerPrefs.SetInt("PLAYER_CAR_SELECTED", value); }
	}

	public int missionSelected {
		get { return PlayerPrefs.GetInt("PLAYER_MISSION_SELECTED", 0); }
		set { PlayerPrefs.SetInt("PLAYER_MISSION_SELECTED", value); }
	}

	/// <summary>
	/// This flag and the isComingFrom flags persist across launches like the rest, so they stay set
	/// until code clears them.
	/// </summary>
	public bool practiceMode {
		get { return getBool("PLAYER_PRACTICE_MODE"); }
		set { setBool("PLAYER_PRACTICE_MODE", value); }
	}

	public bool unlockAllPurchased {
		get { return getBool("PLAYER_UNLOCK_ALL"); }
		set { setBool("PLAYER_UNLOCK_ALL", value); }
	}

	public bool rated {
		get { return getBool("PLAYER_RATED"); }
		set { setBool("PLAYER_RATED", value); }
	}

	public bool GPGSEnabled {
		get { return getBool("PLAYER_GPGS_ENABLED"); }
		set { setBool("PLAYER_GPGS_ENABLED", value); }
	}

	public bool isComingFromGameplay {
		get { return getBool("PLAYER_FROM_GAMEPLAY"); }
		set { setBool("PLAYER_FROM_GAMEPLAY", value); }
	}

	public bool isComingFromDuel {
		get { return getBool("PLAYER_FROM_DUEL"); }
		set { setBool("PLAYER_FROM_DUEL", value); }
	}

	public bool isCarUnlocked(int car) {
		// Car 0 counts as unlocked without any stored key, so it never needs setCarUnlocked.
		return car == 0 || getBool("CAR_UNLOCKED_" + car);
	}

	public void setCarUnlocked(int car) {
		setBool("CAR_UNLOCKED_" + car, true);
	}

	/// <summary>
	/// The key QueryTracks.isPurchasedTrack reads: "TRACK" plus the row index starting at 1.
	/// </summary>
	public void setTrackUnlocked(int track) {
		// Takes a zero-based row index, so row 0 writes TRACK1.
		PlayerPrefs.SetInt("TRACK" + (track + 1), 1);
	}

	/// <summary>
	/// 100 points per car up to the best one unlocked: with car 3 as the best, 400.
	/// </summary>
	public void recalculateTotalPoints() {
		// Scans every car below MAX_NUMBER_PLAYERCARS; gaps don't matter, only the highest
		// unlocked index counts, and with only car 0 unlocked the result is 100.
		int highest = 0;
		for(int i = 0; i < BagConstants.MAX_NUMBER_PLAYERCARS; i++) {
			if(isCarUnlocked(i)) {
				highest = i;
			}
		}
		points = 100 * (highest + 1);
	}

	public bool isMissionCompleted(int id) {
		return getBool("MISSION_COMPLETED_" + id);
	}

	public void setMissionCompleted(int id) {
		setBool("MISSION_COMPLETED_" + id, true);
	}

	/// <summary>
	/// appId is appended to the key as given, so each distinct id is tracked separately.
	/// </summary>
	public bool alreadyReceivedGameReward(string appId) {
		return getBool("GAME_REWARD_" + appId);
	}

	public void setReceivedGameReward(string appId) {
		setBool("GAME_REWARD_" + appId, true);
	}

	public int getCarTireColorId(int car) {
		return PlayerPrefs.GetInt("CAR_TIRE_COLOR_" + car, 0);
	}

	public void setCarTireColorId(int car, int color) {
		PlayerPrefs.SetInt("CAR_TIRE_COLOR_" + car, color);
	}

	/// <summary>
	/// An unset car reads 0, which BodyCarColorControllerInParallel casts to CarColors.White.
	/// </summary>
	public int getCarBodyColorId(int car) {
		return PlayerPrefs.GetInt("CAR_BODY_COLOR_" + car, 0);
	}

	public void setCarBodyColorId(int car, int color) {
		PlayerPrefs.SetInt("CAR_BODY_COLOR_" + car, color);
	}
}
