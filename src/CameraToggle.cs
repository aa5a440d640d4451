using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Toggle exterior cameras.
/// </summary>
[RequireComponent(typeof(AudioListener))]
public class CameraToggle : MonoBehaviour {

	/// <summary>
	/// The exterior cameras.
	/// </summary>
	public List<Camera> cameras;

	/// <summary>
	/// The selected camera.
	/// </summary>
	public int selectedCamera = 0;

	/// <summary>
	/// The index of selected car.
	/// </summary>
	public int selectedCar;

	/// <summary>
	/// The cars list.
	/// </summary>
	public List<Transform> cars;

	/// <summary>
	/// Changing the camera.
	/// </summary>
	bool changingCamera = false;

	/// <summary>
	/// Audio Listener.
	/// </summary>
	AudioListener audioListener;

	/// <summary>
	/// Temporary camera.
	/// </summary>
	Camera tempCamera;

	/// <summary>
	/// Temporary car.
	/// </summary>
	GameObject tempCar;
}
