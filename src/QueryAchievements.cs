using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

/// <summary>
/// Query achievements.
/// </summary>
public class QueryAchievements : MonoBehaviour
{
	/// <summary>
	/// Every query here returns an empty or default value and writes nothing.
	/// </summary>
	public GUIText outputText;
	public CarsTags carDataInfo;

	public QueryAchievements ()
	{
	}

	public void setAchievementAchieved (string achievementID, int value)
	{
	}

	public Achievements getAchievementData (string achievementID)
	{
		Achievements achievementData = new Achievements ();

		return achievementData;
	}

	/// <summary>
	/// Builds the ID from type, track and car, so the same three values always give the same ID.
	/// </summary>
	public string buildAchievementIDString(int track, int car, string type){
		return "grp.com.quadabex.fd"+type+"track"+track+"car"+car;
	}

	public Achievements getAchievementDataConsecutiveLaps (int track, int laps)
	{
		Achievements achievementData = new Achievements ();

		return achievementData;
	}

	public List<Achievements> getAchievementsList (string type)
	{
		
		
		List<Achievements> achievementList = new List<Achievements> ();
		
		return achievementList;
	}
}
