using UnityEngine;

public class CamFixTo : MonoBehaviour {
	
	public Transform Pos; // drag here the pos to follow
	
	/// <summary>
	/// LateUpdate runs after Update has moved Pos, so this copies the current frame's pose.
	/// </summary>
	void LateUpdate () {
		transform.position = Pos.transform.position;
		transform.rotation = Pos.transform.rotation;
	}
}
