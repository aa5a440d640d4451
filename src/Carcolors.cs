/*
 * Plain data row that pairs a car id with one numbered, named color.
 */
using SimpleSQL;

/// <summary>
/// Carcolors.
/// </summary>
public class Carcolors
{
	public Carcolors ()
	{
	}

	[PrimaryKey]
	public int id { get; set; }
	public int numcolor { get; set; }
	public string color { get; set; }
	public int carid { get; set; }
}
