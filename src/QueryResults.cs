/*
 * updateCurrentResults writes one key per field under the RESULTS_ prefix and replaces the
 * previous race, and getResults rebuilds a LastResults from those keys. No history is kept beyond
 * the latest race.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;


/// <summary>
/// Query results.
/// </summary>
public class QueryResults : MonoBehaviour
{
	/// <summary>
	/// The current row is kept in PlayerPrefs; getResults returns it, or an empty list before any.
	/// </summary>
	public GUIText outputText;
	
	public QueryResults ()
	{
	}

	public void updateCurrentResults (int circuitId, string time_played, int collisions, int laps, string ranking, int lastWayPoint, float distance)
	{
		// Each call overwrites all seven keys, so the stored values always come from a single
		// race.
		PlayerPrefs.SetInt ("RESULTS_circuitId", circuitId);
		PlayerPrefs.SetString ("RESULTS_time_played", time_played);
		PlayerPrefs.SetInt ("RESULTS_collisions", collisions);
		PlayerPrefs.SetInt ("RESULTS_laps", laps);
		PlayerPrefs.SetString ("RESULTS_ranking", ranking);
		PlayerPrefs.SetInt ("RESULTS_lastWayPoint", lastWayPoint);
		PlayerPrefs.SetFloat ("RESULTS_distance", distance);
	}

	public void updateHistoricResults ()
	{
	}

	public List<LastResults> getResults ()
	{
		
		
		List<LastResults> result = new List<LastResults> ();
		// The time_played key stands for the whole set, because updateCurrentResults writes every
		// key together.
		if (PlayerPrefs.HasKey ("RESULTS_time_played"))
			result.Add (new LastResults () { circuitId = PlayerPrefs.GetInt ("RESULTS_circuitId"), time_played = PlayerPrefs.GetString ("RESULTS_time_played"), collisions = PlayerPrefs.GetInt ("RESULTS_collisions"), laps = PlayerPrefs.GetInt ("RESULTS_laps"), ranking = PlayerPrefs.GetString ("RESULTS_ranking"), lastWayPoint = PlayerPrefs.GetInt ("RESULTS_lastWayPoint"), distance = PlayerPrefs.GetFloat ("RESULTS_distance") });
		return result;
	}
}
