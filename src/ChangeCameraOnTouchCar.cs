/*
 * Passes a click on to the assigned camera toggle's NavigateCameras.
 */
using UnityEngine;

public class ChangeCameraOnTouchCar : MonoBehaviour {

	public CameraInCarToggle changeCamera;

	public void OnClick()
	{
		changeCamera.NavigateCameras();
	}
}
