using UnityEngine;

/// <summary>
/// Query cars: the stats of the 16 cars, one row per car in index order.
/// </summary>
public class QueryCars : MonoBehaviour
{
	public enum infotype {
		minrpm,
		rpm,
		torque,
		gearshiftrate,
		gametopspeed,
		traction
	}

	/// <summary>
	/// Columns in infotype order. Traction is cast to RCCCarControllerV2.WheelType: 0 front, 1 rear
	/// wheel drive.
	/// </summary>
	int[,] carsinfo = {
		{ 1000, 6500, 300, 10, 180, 0 },
		{ 1000, 6800, 340, 10, 190, 0 },
		{ 1000, 7000, 380, 11, 200, 1 },
		{ 1000, 7000, 420, 11, 210, 1 },
		{ 1100, 7200, 460, 12, 220, 0 },
		{ 1100, 7200, 500, 12, 230, 1 },
		{ 1100, 7500, 540, 13, 240, 1 },
		{ 1100, 7500, 580, 13, 250, 1 },
		{ 1200, 7800, 620, 14, 260, 0 },
		{ 1200, 7800, 660, 14, 270, 1 },
		{ 1200, 8000, 700, 15, 280, 1 },
		{ 1200, 8000, 740, 15, 290, 1 },
		{ 1300, 8500, 780, 16, 300, 0 },
		{ 1300, 8500, 820, 16, 310, 1 },
		{ 1300, 9000, 860, 17, 320, 1 },
		{ 1300, 9000, 900, 18, 340, 1 }
	};

	public int getValueCarInfo (int carId, infotype info)
	{
		return carsinfo [carId, (int)info];
	}
}
