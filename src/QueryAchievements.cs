/*
 * Stores achievement progress in PlayerPrefs and rebuilds Achievements rows from it. Identifiers
 * combine a fixed prefix with type, track and car, so a list for one type holds one row for each
 * track and car pair.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

/// <summary>
/// Query achievements.
/// </summary>
public class QueryAchievements : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs keeps each achievement's value under its ID and its achieved flag under ID + "_achieved".
	/// </summary>
	public GUIText outputText;
	public CarsTags carDataInfo;

	public QueryAchievements ()
	{
	}

	public void setAchievementAchieved (string achievementID, int value)
	{
		// The value and the achieved flag are written as two separate int keys.
		PlayerPrefs.SetInt (achievementID, value);
		PlayerPrefs.SetInt (achievementID + "_achieved", 1);
	}

	public Achievements getAchievementData (string achievementID)
	{
		// Missing keys read as 0, so an achievement that was never set returns value 0 and
		// achieved false.
		Achievements achievementData = new Achievements () { achievementid = achievementID, value = PlayerPrefs.GetInt (achievementID), achieved = PlayerPrefs.GetInt (achievementID + "_achieved") == 1 };

		return achievementData;
	}

	public string buildAchievementIDString(int track, int car, string type){
		// For example, type "laps", track 2 and car 3 give the prefix followed by
		// "lapstrack2car3".
		return "grp.com.quadabex.fd"+type+"track"+track+"car"+car;
	}

	public Achievements getAchievementDataConsecutiveLaps (int track, int laps)
	{
		// The laps count takes the car position in the identifier.
		Achievements achievementData = getAchievementData (buildAchievementIDString (track, laps, "laps"));

		return achievementData;
	}

	public List<Achievements> getAchievementsList (string type)
	{
		
		
		List<Achievements> achievementList = new List<Achievements> ();
		for (int track = 0; track < BagConstants.MAX_NUMBER_TRACKS; track++)
			for (int car = 0; car < BagConstants.MAX_NUMBER_PLAYERCARS; car++) {
				Achievements row = getAchievementData (buildAchievementIDString (track, car, type));
				// id is the row's position in the list, so rows are numbered from 0 upward in
				// order of track, then car within each track.
				row.id = achievementList.Count; row.trackid = track; row.carid = car; row.type = type;
				achievementList.Add (row);
			}
		return achievementList;
	}
}
