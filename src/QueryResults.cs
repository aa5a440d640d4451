using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;


/// <summary>
/// Query results.
/// </summary>
public class QueryResults : MonoBehaviour
{
	/// <summary>
	/// Updates do nothing and getResults always returns an empty list.
	/// </summary>
	public GUIText outputText;
	
	public QueryResults ()
	{
	}

	public void updateCurrentResults (int circuitId, string time_played, int collisions, int laps, string ranking, int lastWayPoint, float distance)
	{
	}

	public void updateHistoricResults ()
	{
	}

	public List<LastResults> getResults ()
	{
		
		
		List<LastResults> result = new List<LastResults> ();
		
		return result;
	}
}
