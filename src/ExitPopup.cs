using UnityEngine;

/// <summary>
/// The exit confirmation: the popup is the first child and starts hidden. Its Yes button is
/// ExitApp, its No button closePopup.
/// </summary>
public class ExitPopup : MonoBehaviour {
	private GameObject _popup;

	void Awake() {
		_popup = transform.GetChild(0).gameObject;
		_popup.SetActive(false);
	}

	public bool isPopupEnabled() {
		return _popup.activeSelf;
	}

	public void showPopup() {
		_popup.SetActive(true);
	}

	public void closePopup() {
		_popup.SetActive(false);
	}
}
