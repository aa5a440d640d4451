/*
 * Fills the end-of-race results screen. Start reads the active track, saved totals, the last
 * result and config values from query components on the same object. It turns the score into a cup
 * level and texture and fills the labels. The player's time goes in the first driver row, and the
 * other four rows each get a random flag, a random name and a time a few random seconds after the
 * row above. getInterval maps a score to one of three bands per track, and SetPlayerStatus repeats
 * the level calculation for a given score.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CodeDataResults : MonoBehaviour {

	public List<LastResults> dataResults;
	public UILabel timeVar;
	public UILabel distanceVar;
	public UILabel collisionsVar;
	public UILabel lapsVar;
	public UILabel rankingVar;
	public UILabel circuitVar;
	public UILabel playerNameVar;
	public UILabel perfectLapsVar;
	private string trackName;
	public string[] tracksNames = new string[4]{"AMATEUR", "ADVANCED", "EXPERT", "PRO"};
	private GameObject texturaFondo;
	public Texture[] texturasFondo;
	private int trackIDX;
	private string hoursString, minutesString, secondsString;
	private int timePlayed;
	public UILabel TotalPointsScore;
	public UILabel TotalCoinsScore;
	public UILabel LevelGame;
	public UILabel LevelDriver;
	public UITexture CupChampionship;
	private int [] UnlockTrackPoints = new int[3]{5000000,10000000, 50000000};
	public static int CurrentLevelBeforeSumStats;
	int currentTotalScore;

	// Cup tiene 3 niveles x 3 tracks. Si amatetur muestra la copa de amateur, track 1, 2 y 3
	// si es advanced muestra la advanced, track 1, 2 y 3
	// si es expert muestra la expert, track 1, 2 y 3
	// si es pro muestra la pro track 1, 2 y 3

	int [] CupsIntervalesTrack1 = new int[]{1000000, 2500000, 5000000};
	/// <summary>
	/// Each track's three ascending thresholds split scores into bands 0, 1 and 2, and each
	/// threshold counts as the start of the higher band.
	/// </summary>
	int [] CupsIntervalesTrack2 = new int[]{6500000, 8500000, 10000000};
	int [] CupsIntervalesTrack3 = new int[]{12500000, 15000000, 18000000};


	public Texture2D [] CupsChampionships;
	public UILabel [] DriverLabels;
	public UILabel [] TimeDrivers;
	public UI2DSprite [] DriverFlags;
	string [] DriverNames = new string[]{"Allen", "Samara", "Yen", "Chere", "Verline", "Emanuel", "Cyrus", "Kathi", "Mei", "Scotty", "Maye", "Latrice", "Kallie", "Ramon", "Jenine", "Vincent", "Antionette", "Agnus", "Loan", "Apryl", "Alexandra", "Rolando", "Alvina", "Tom", "Sharolyn", "Akiko", "Leigh", "Wilburn", "Fausto", "Sharell", "Rosalee", "Fallon", "Leon", "Anderson", "Andy", "Jasmine", "Stephanie", "Tran", "Audrie", "Margarett", "Nita", "Yolonda", "Brynn", "Davis", "Ellan", "Sunshine", "Eliz", "Ling", "Ariel", "Dion"};
	// Use this for initialization
	void Start () {

		// The active track name must be "track" followed by a number from 1 to 4. For example
		// "track2" becomes 2 and selects tracksNames[1], "ADVANCED". Any other text makes
		// int.Parse throw.
		trackName = gameObject.GetComponent<QueryTracks> ().getActiveTrack ();
		trackName = trackName.Replace ("track", string.Empty);
		trackIDX = int.Parse (trackName);
		Debug.Log ("Active Track:[" + trackIDX + "]");
		trackName = tracksNames [trackIDX - 1];
		// Every sprite found under this resources path becomes a possible flag for the generated
		// drivers.
		Sprite[] flagSprites = Resources.LoadAll<Sprite>("74310");
		Debug.Log ("Numero de Sprites:" + flagSprites.Length);
		currentTotalScore = PlayerData.Instance.points;
		Debug.Log ("*********** TOTAL SCORE: " + currentTotalScore);
		TotalCoinsScore.text = string.Format("{0:n0}", PlayerData.Instance.coins);
		Debug.Log ("*********** TOTAL COINS: " + TotalCoinsScore.text);
		TotalPointsScore.text = string.Format("{0:n0}", currentTotalScore);
		// The level is the band plus three per earlier track. For example track 2 with 9,000,000
		// points is band 2, so level 5, shown as "Level 6", using CupsChampionships[5].
		int LevelInterval = getInterval (currentTotalScore, trackIDX);
		int currentLevel = (LevelInterval + ((trackIDX - 1) * 3));
		CupChampionship.mainTexture = CupsChampionships [currentLevel];
		// The level is kept in a static field so code outside this instance can read it.
		CurrentLevelBeforeSumStats = currentLevel;
		LevelGame.text = "Level "+ (currentLevel + 1);

		dataResults = gameObject.GetComponent<QueryResults>().getResults();
		playerNameVar.text = gameObject.GetComponent<QueryConfig>().getConfigValue("playerName");
		perfectLapsVar.text = gameObject.GetComponent<QueryConfig>().getConfigValue("perfectLaps");
		// Only the first entry of the results list is used, for the player's time, distance and
		// laps.
		int timePlayed = getTimePlayedInteger (dataResults [0].time_played);


		TimeDrivers [0].text = getTimePlayedString (timePlayed);
		for (int i = 1; i <= 4; i++) {
			// Rows 1 to 4 need entries in DriverFlags, DriverLabels and TimeDrivers, so each of
			// those arrays needs at least five elements.
			DriverFlags [i].sprite2D = flagSprites[UnityEngine.Random.Range(0,flagSprites.Length)];
			DriverLabels [i].text = DriverNames [UnityEngine.Random.Range (0, DriverNames.Length)];
			// Random.Range with integers excludes the upper bound, so each driver finishes 10 to
			// 44 seconds after the row above, and times only increase down the list.
			timePlayed = timePlayed + UnityEngine.Random.Range (10, 45);
			TimeDrivers [i].text = getTimePlayedString (timePlayed);
		}


		timeVar.text = TimeDrivers[0].text;
		// Distance is divided by 1000 for display, so 2500 shows as "2.5 km".
		distanceVar.text = dataResults[0].distance / 1000f + " km";
		// One is taken off the stored lap count, and the result is never shown below zero.
		int tempLap = dataResults [0].laps - 1;
		if (tempLap < 0) {
			tempLap = 0;
		}
		lapsVar.text = tempLap.ToString();

		rankingVar.text = gameObject.GetComponent<QueryConfig>().getConfigValue("rankingPosition");

		LevelDriver.text = trackName;

	}

	/// <summary>
	/// Uses the same formula as Start, but it does not update CurrentLevelBeforeSumStats.
	/// </summary>
	public void SetPlayerStatus ( int currentScore, int trackIDX) {
		
		int LevelInterval = getInterval (currentScore, trackIDX);
		Debug.Log ("CurrentLevelInterval-SetPlayerStatus:" + LevelInterval + " TrackID:" + trackIDX);
		int currentLevel = (LevelInterval + ((trackIDX - 1) * 3));
		CupChampionship.mainTexture = CupsChampionships [currentLevel];
		LevelGame.text = "Level "+ (currentLevel + 1);
	}

	/// <summary>
	/// Builds an HH:MM:SS string, padding each part below 10 with a zero. For example 3725 gives
	/// 01:02:05. Hours are not capped, so 100 hours shows as "100". It also overwrites the three
	/// string fields.
	/// </summary>
	private string getTimePlayedString( int timePlayed ) {
	//Hours
		int varHour = timePlayed / 3600;

		if(varHour < 10) {
			hoursString = "0"+varHour;
		} else {
			hoursString = varHour.ToString();
		}
		
		//Minutes
		int varMinute = (timePlayed % 3600) / 60;

		if(varMinute < 10) {
			minutesString = "0"+varMinute;
		} else {
			minutesString = varMinute.ToString();
		}
		
		//Seconds
		int varSecond = (timePlayed % 3600) % 60;

		if(varSecond < 10) {
			secondsString = "0"+varSecond;
		} else {
			secondsString = varSecond.ToString();
		}
		
		return hoursString + ":" + minutesString + ":" + secondsString ;

	}

	private int getTimePlayedInteger( string timePlayed ) {
		int timePlayedInteger = 0;
		// Only the digits before the first dot are kept, so "125.8" becomes 125. A string without
		// a dot is parsed whole.
		if (timePlayed.IndexOf (".") > 0) {
			timePlayedInteger = int.Parse(timePlayed.Substring (0, timePlayed.IndexOf (".")));
		} else {
			timePlayedInteger = int.Parse (timePlayed);
		}
		return timePlayedInteger;
	}

	public int getInterval(int currentScore, int trackID) {
		Debug.Log ("Score-getInterval: " + currentScore);
		int [] trackIntervals = new int[3];
		// For a track ID other than 1 to 3 the array stays at three zeros, so every non-negative
		// score falls into band 2.
		switch (trackID) {
		case 1:
			trackIntervals = CupsIntervalesTrack1;
			break;
		case 2:
			trackIntervals = CupsIntervalesTrack2;
			break;
		case 3:
			trackIntervals = CupsIntervalesTrack3;
			break;
		}

		// On track 1 a score of 2,500,000 lands in band 2 because each lower bound is inclusive. A
		// negative score reaches the last branch and gives band 0.
		if (currentScore >= 0 && currentScore < trackIntervals [0]) {
			return 0;
		} else if (currentScore >= trackIntervals [0] && currentScore < trackIntervals [1]) {
			return 1;
		} else if (currentScore >= trackIntervals [1]) {
			return 2;
		} else{
			return 0;
		}
	}
		
}
