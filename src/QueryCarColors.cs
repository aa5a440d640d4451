using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

/// <summary>
/// Query car colors.
/// </summary>
public class QueryCarcolors : MonoBehaviour
{
	/// <summary>
	/// Always returns an empty list whatever carId is passed.
	/// </summary>
	public QueryCarcolors ()
	{
	}

	public List<Carcolors> getColorsOfCar (int carId)
	{


		List<Carcolors> result = new List<Carcolors> ();

		return result;
	}


}
