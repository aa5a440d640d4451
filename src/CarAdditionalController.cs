using UnityEngine;

/// <summary>
/// The lap race's progress of a car along the waypoints; the finish line sets it back to the first.
/// </summary>
public class CarAdditionalController : MonoBehaviour {
	public int oldCurrentWaypoint;
	public int currentWaypoint;
}
