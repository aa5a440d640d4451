/*
 * Plain data row for one player car: id and tag, active and purchased flags stored as ints,
 * performance figures, tire type, brand, model and unlock price.
 */
using SimpleSQL;

/// <summary>
/// Car tags.
/// </summary>
public class CarsTags
{
	public CarsTags ()
	{
	}

	public int idcar { get; set; }
	public string cartag { get; set; }
	public int active { get; set; }
	public int purchased { get; set; }
	public int topspeed { get; set; }
	public int power { get; set; }
	public int rpm { get; set; }
	public string tiretype { get; set; }
	public string brand { get; set; }
	public string model { get; set; }
	public int moneyToUnlock { get; set; }
}
