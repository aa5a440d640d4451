using UnityEngine;
using System.Collections.Generic;
using SimpleSQL;

/// <summary>
/// Query car colors.
/// </summary>
public class QueryCarcolors : MonoBehaviour
{
	/// <summary>
	/// One row per ColorManager.CarColors value for the given car.
	/// </summary>
	public QueryCarcolors ()
	{
	}

	public List<Carcolors> getColorsOfCar (int carId)
	{


		List<Carcolors> result = new List<Carcolors> ();
		foreach (ColorManager.CarColors color in System.Enum.GetValues (typeof (ColorManager.CarColors)))
			result.Add (new Carcolors () { id = carId * ColorManager.MAX_BODY_COLORS + (int)color, numcolor = (int)color, color = color.ToString (), carid = carId });
		return result;
	}


}
