using UnityEngine;

/// <summary>
/// Holds the race's data queries; the QueryCars on the same GameObject, added when missing.
/// </summary>
public class DataManagerController : MonoBehaviour {
	public QueryCars queryCars;

	private static DataManagerController _instance = null;

	void Awake() {
		_instance = this;
		queryCars = GetComponent<QueryCars>();
		if(queryCars == null) {
			queryCars = gameObject.AddComponent<QueryCars>();
		}
	}

	public static DataManagerController Instance {
		get {
			if(_instance == null) {
				Debug.LogError("ERROR: No se puede llamar a la instancia de DataManagerController hasta que no se haya hecho el Awake del gameobject que contiene el script de DataManagerController. Una causa probable es que se esté llamando a DataManagerController desde un método Awake.");
			}
			return _instance;
		}
	}
}
