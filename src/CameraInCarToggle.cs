using UnityEngine;

/// <summary>
/// Cycles the in-car cameras: each call activates the one after the active one and switches the
/// others off, wrapping to the first.
/// </summary>
public class CameraInCarToggle : MonoBehaviour {
	public GameObject[] CameraInCarReference = new GameObject[0];

	public void NavigateCameras() {
		int next = 0;
		for(int i = CameraInCarReference.Length - 1; i >= 0; i--) {
			if(CameraInCarReference[i].activeSelf) {
				next = (i + 1) % CameraInCarReference.Length;
			}
		}
		for(int i = 0; i < CameraInCarReference.Length; i++) {
			CameraInCarReference[i].SetActive(i == next);
		}
	}
}
