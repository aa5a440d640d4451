/*
 * Plain data row for one achievement; QueryAchievements fills it from PlayerPrefs, setting id,
 * track, car, type, value, identifier and the achieved flag.
 */
using SimpleSQL;

/// <summary>
/// Achievements.
/// </summary>
public class Achievements
{
	public Achievements ()
	{
	}

	[PrimaryKey]
	public int id { get; set; }
	public int trackid { get; set; }
	public int carid { get; set; }
	public string type { get; set; }
	public int value { get; set; }
	public string achievementid { get; set; }
	public bool achieved { get; set; }
	public int progressValue { get; set; }
}
