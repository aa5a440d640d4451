/*
 * Runs a rate-us popup. Awake registers the singleton and hides the first child, which acts as the
 * popup panel. showPopup fills in the coin reward, plays a sound and reveals the panel. A rate
 * click closes it, credits the coins, marks the player as rated and opens a store page chosen by
 * platform. Instance logs an error and returns null until Awake has run.
 */
using UnityEngine;

public class RateUsPopupController : MonoBehaviour {

	public UILabel goldRewardLabel;
	
	#region SINGLETON
	private static RateUsPopupController _instance = null;
	public static RateUsPopupController Instance {
		get {
			if(_instance == null){
				Debug.LogError("ERROR: No se puede llamar a la instancia de RateUsPopupController hasta que no se haya hecho el Awake del gameobject que contiene el script de RateUsPopupController. Una causa probable es que se esté llamando a RateUsPopupController desde un método Awake.");
			}
			
			return _instance;
		}
	}
	
	
	void Awake () {
		// Save the instance of the script
		_instance = this;
		// The first child is the popup panel, so hiding it here keeps the popup closed until
		// showPopup runs.
		_popup = transform.GetChild(0).gameObject;
		_popup.SetActive(false);
	}
	#endregion
	
	private GameObject _popup;
	
	public void showPopup() {
		// Shows the coins that onRateUsClick grants.
		goldRewardLabel.text = "x"+BagConstants.REWARD_COINS_RATE_US.ToString();
		GUISoundController.Instance.playNotificationSound();
		_popup.SetActive(true);
	}
	
	public void onCloseClick() {
		closePopup();
	}
	
	public void onRateUsClick() {
		Debug.Log("onRateUsClick");
		closePopup();
		// Coins and the rated flag are set before the platform check. On platforms with no store
		// URL the reward is kept, and the method returns without opening anything.
		PlayerData.Instance.coins += BagConstants.REWARD_COINS_RATE_US;
		PlayerData.Instance.rated = true;
		string rateUrl = string.Empty;
		// The macOS editor also takes the Android URL.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor) {
			rateUrl = GameSettings.Instance.rateUrlAndroid;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			rateUrl = GameSettings.Instance.rateUrlIOS;
		} else if (Application.platform == RuntimePlatform.WP8Player) {
			rateUrl = GameSettings.Instance.rateUrlWP8;
		} else {
			return;
		}
		Application.OpenURL(rateUrl); 
	}
	
	private void closePopup() {
		_popup.SetActive(false);
	}
}
