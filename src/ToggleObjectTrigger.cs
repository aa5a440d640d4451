/*
 * Keeps the renderer hidden except while some collider is inside this object's trigger.
 */
using UnityEngine;

public class ToggleObjectTrigger : MonoBehaviour {

	void Awake () {
		renderer.enabled = false;	
	}
	
	void OnTriggerEnter () {
		renderer.enabled = true;	
	}				
	
	void OnTriggerExit () {
		renderer.enabled = false;	
	}
}
