/*
 * Holds per-point delay, call name, parameter and kph speed, and draws the point in the editor.
 */
using UnityEngine;

public class WaypointBase : MonoBehaviour
{
    public float delay = 0.0f;
    public string callFunction;
    public string parameterFunction;
    public float newMoverSpeed = 0.0f; // in kph//
	
	public Color color;
	public string iconName;				// more icons at Editor/Gizmo dir//
	public float radius = 0.25f;
	
	void OnDrawGizmos() {
		Gizmos.color = color;
		Gizmos.DrawSphere(transform.position, radius);	
		// The icon sits 1.5 radii up: radius 0.25 gives 0.375, above the sphere's top at 0.25.
		if(iconName != string.Empty)
			Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + radius * 1.5f, transform.position.z), iconName, true);
	}
	
	
}
