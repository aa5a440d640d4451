using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The lap race's state: cameras, the captured pickup, the AI cars and the lap count. A
/// CameraInCarToggle sits on the same object.
/// </summary>
public class GameController : MonoBehaviour {
	public GameObject RCCMainCamera;
	public int objectCaptured;
	public GameObject[] WheelsTunning = new GameObject[0];
	public List<GameObject> AICarsInstantiated = new List<GameObject>();
	public int MAX_LAPS = 3;

	public static int selectedCarIdx;

	private static GameController _instance = null;

	void Awake() {
		_instance = this;
		selectedCarIdx = PlayerData.Instance.carSelected;
	}

	public static GameController Instance {
		get {
			if(_instance == null) {
				Debug.LogError("ERROR: No se puede llamar a la instancia de GameController hasta que no se haya hecho el Awake del gameobject que contiene el script de GameController. Una causa probable es que se esté llamando a GameController desde un método Awake.");
			}
			return _instance;
		}
	}

	/// <summary>
	/// Restarts the race by loading its level again, so cars, HUD, checkpoints, pickups and timer
	/// are back at their start.
	/// </summary>
	public IEnumerator reset() {
		Application.LoadLevel(Application.loadedLevelName);
		yield return null;
	}
}
