using UnityEngine;

/// <summary>
/// The car list: one row per car, each with a "Lock" child shown while the car is locked and a
/// "Selected" child shown on the selected car.
/// </summary>
public class CarListController : MonoBehaviour {
	public GameObject[] rows = new GameObject[0];

	private static CarListController _instance = null;

	void Awake() {
		_instance = this;
	}

	/// <summary>
	/// Null when the scene has no car list.
	/// </summary>
	public static CarListController Instance {
		get {
			return _instance;
		}
	}

	void Start() {
		for(int i = 0; i < rows.Length; i++) {
			int car = i;
			rows[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate { onCarClick(car); }));
		}
	}

	/// <summary>
	/// The rows show the saved state each time the list is shown.
	/// </summary>
	void OnEnable() {
		reloadCars();
	}

	public void reloadCars() {
		for(int i = 0; i < rows.Length; i++) {
			rows[i].transform.Find("Lock").gameObject.SetActive(!PlayerData.Instance.isCarUnlocked(i));
			rows[i].transform.Find("Selected").gameObject.SetActive(i == PlayerData.Instance.carSelected);
		}
	}

	/// <summary>
	/// An unlocked car becomes the selected one; a locked one opens the unlock popup.
	/// </summary>
	public void onCarClick(int car) {
		if(PlayerData.Instance.isCarUnlocked(car)) {
			PlayerData.Instance.carSelected = car;
			reloadCars();
		} else {
			CarsTags carInfo = new CarsTags() {
				idcar = car,
				cartag = "car" + (car + 1),
				purchased = 0,
				moneyToUnlock = FDAdvanceController.getCarCost(car)
			};
			UnlockPopupController.Instance.show(carInfo);
		}
	}
}
