/*
 * Plain data row for one race result: circuit, time played and ranking as strings, plus
 * collisions, laps, last waypoint reached and distance.
 */
using SimpleSQL;

/// <summary>
/// Last results.
/// </summary>
public class LastResults
{
	public LastResults ()
	{
	}

	[PrimaryKey]
	public int id { get; set; }
	public int circuitId { get; set; }
	public string time_played { get; set; }
	public int collisions { get; set; }
	public int laps { get; set; }
	public string ranking { get; set; }
	public int lastWayPoint { get; set; }
	public float distance { get; set; }
}
