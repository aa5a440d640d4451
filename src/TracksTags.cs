/*
 * Plain data row for one track: index, tag, active and purchased flags as ints, display name and
 * unlock price.
 */
using SimpleSQL;

/// <summary>
/// Tracks tags.
/// </summary>
public class TracksTags
{
	public TracksTags ()
	{
	}

	[PrimaryKey]
	public int idtrack { get; set; }
	public string tracktag { get; set; }
	public int active { get; set; }
	public int purchased { get; set; }
	public string name { get; set; }
	public int moneyToUnlock { get; set; }

}
