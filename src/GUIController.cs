using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The main menu's screens: one is shown at a time, and back returns to the one shown before it.
/// </summary>
public class GUIController : MonoBehaviour {
	public UIButton SpecialOfferButton;
	public GameObject[] screens = new GameObject[0];

	private int _currentScreen = 0;
	private List<int> _history = new List<int>();

	private static GUIController _instance = null;

	void Awake() {
		_instance = this;
	}

	/// <summary>
	/// Null when the scene has no menu.
	/// </summary>
	public static GUIController Instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// The menu checks the queued popups when it opens; the special offer stays hidden once
	/// unlock-all was bought.
	/// </summary>
	void Start() {
		activateScreen(0);
		if(PlayerData.Instance.unlockAllPurchased) {
			SpecialOfferButton.gameObject.SetActive(false);
		}
		MessagePopupController.Instance.showQueuedPopup();
	}

	public void showScreen(int index) {
		if(index != _currentScreen) {
			_history.Add(_currentScreen);
		}
		activateScreen(index);
	}

	public void onBackClick() {
		if(_history.Count > 0) {
			int previous = _history[_history.Count - 1];
			_history.RemoveAt(_history.Count - 1);
			activateScreen(previous);
		}
	}

	private void activateScreen(int index) {
		_currentScreen = index;
		for(int i = 0; i < screens.Length; i++) {
			screens[i].SetActive(i == index);
		}
	}
}
