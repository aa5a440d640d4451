/*
 * Raises one static, parameterless event, shared by all instances, whenever any object carrying
 * this component is destroyed.
 */
using UnityEngine;

public class OnDestroyCarController : MonoBehaviour {

	public delegate void CarDestroyed();
	public static event CarDestroyed OnCarDestroyed;
	
	void OnDestroy() {
		if (OnCarDestroyed != null) {
			OnCarDestroyed();
		}
	}
}
