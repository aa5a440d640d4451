/*
 * Turns this object toward target after each frame's movement, either easing in or snapping
 * instantly, and freezes any attached rigidbody's own rotation at start.
 */
using UnityEngine;
 
public class CamSmoothLookAt : MonoBehaviour {
	
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;
	
	void LateUpdate () {
		if(target) {
			if (smooth) {
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
				// The slerp factor is deltaTime times damping: at 60 frames per second with
				// damping 6 that is about 0.1, closing roughly a tenth of the remaining angle each
				// frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else {
				transform.LookAt(target);
			}
		}	
	}
 
	void Start () {
		// Make the rigid body not change rotation
   		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
}
