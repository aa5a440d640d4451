/*
 * Plain data row holding one named configuration setting and its string value.
 */
using UnityEngine;
using SimpleSQL;

public class Config
{
	
	public Config ()
	{
	}
	
	[PrimaryKey]
	public int id { get; set; }
	public string config { get; set; }
	public string value { get; set; }
}
