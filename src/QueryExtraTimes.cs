/*
 * Returns a fixed extra time per checkpoint: 70 for checkpoint 0 and 14 for any other checkpoint.
 */
using UnityEngine;
using SimpleSQL;

/// <summary>
/// Query extra times.
/// </summary>
public class QueryExtraTimes : MonoBehaviour
{
	public GUIText outputText;
	public ExtraTimes extraTimeDataInfo;
	
	
	public QueryExtraTimes ()
	{
	}
	
	public float getExtratime (int carId, int trackId, int checkpoint)
	{
		// Track and car ids are adjusted so that 0 becomes 1 and values above 3 become 3, but the
		// result depends only on checkpoint.
		if (trackId == 0)
			trackId = 1;

		if (carId == 0)
			carId = 1;

		if (trackId > 3)
			trackId = 3;

		if (carId > 3)
			carId = 3;

		if (checkpoint == 0)
			return 70;
		else return 14;
	}
}
