/*
 * Plain data row holding an extra time value for one car, track and checkpoint.
 */
using UnityEngine;
using SimpleSQL;

/// <summary>
/// Extra times.
/// </summary>
public class ExtraTimes {

	public ExtraTimes ()
	{
	}

	[PrimaryKey]
	public int id { get; set; }
	public int idcar { get; set; }
	public int idtrack { get; set; }
	public int checkpoint { get; set; }
	public float time { get; set; }

}
