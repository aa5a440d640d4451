/*
 * Runs the settings panel. It holds a persisted volume that is applied to the audio listener,
 * notification toggle buttons, store-rating and support-mail links, and a toggle for the
 * play-services flag. Awake registers the singleton and hides the panel. Start then syncs the
 * slider and the service sprites with saved state. Instance logs an error and returns null until
 * Awake has run.
 */
using UnityEngine;
using System.Collections;

public class SettingsController : MonoBehaviour {

	#region SINGLETON
	private static SettingsController _instance = null;
	public static SettingsController Instance {
		get {
			if(_instance == null){
				Debug.LogError("ERROR: No se puede llamar a la instancia de SettingsController hasta que no se haya hecho el Awake del gameobject que contiene el script de SettingsController. Una causa probable es que se esté llamando a SettingsController desde un método Awake.");
			}
			
			return _instance;
		}
	}
	
	
	void Awake () {
		// Save the instance of the script
		_instance = this;
		_popup = transform.GetChild(0).gameObject;
		_popup.SetActive(false);
	}
	#endregion
	
	public UISlider volumeSlider;
	public UIButton notificationsYesButton;
	public UIButton notificationsNoButton;
	public UIButton voteButton;
	public UIButton supportButton;
	
	public UISprite servicesEnabled;
	public UISprite servicesDisabled;

	private GameObject _popup;

	private void Start() {
		// The slider starts from the stored volume, which is 1.0 when nothing has been saved yet.
		volumeSlider.value = getVolume();
		servicesEnabled.gameObject.SetActive(PlayerData.Instance.GPGSEnabled);
		servicesDisabled.gameObject.SetActive(!PlayerData.Instance.GPGSEnabled);
	}
	
	public void show() {
		_popup.SetActive(true);
	}
	
	public void onCloseClick() {
		_popup.SetActive(false);
	}
	
	public static float getVolume() {
		// Reads the same key that setVolume writes, so the value survives restarts.
		return PlayerPrefs.GetFloat("SETTINGS_VOLUME", 1.0f);
	}
	
	public static void setVolume(float volume) {
		// The value is both saved and applied at once, so moving the slider is heard straight away
		// and restored on the next start.
		PlayerPrefs.SetFloat("SETTINGS_VOLUME", volume);
		AudioListener.volume = volume;
	}
	
	public void OnSliderVolumeChange(float volume) {
		setVolume(volume);
	}
	
	public void enableNotifications() {
		// Only swaps which toggle button is visible and opens no URL.
		notificationsYesButton.gameObject.SetActive(true);
		notificationsNoButton.gameObject.SetActive(false);
	}
	
	public void disableNotifications() {
		// Goes through setNotificationsEnabled, which also opens the removal URL when
		// notifications are disabled.
		setNotificationsEnabled(false);
	}
	
	public void onVoteClick() {
		string rateUrl = string.Empty;
		// The macOS editor also takes the Android URL. Platforms not listed open nothing.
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
	
	public void onSupportClick(){
		string mailStr = GameSettings.Instance.supportEmail;
		// Spaces are written as %20 because the subject is placed directly inside the mailto URL.
		string subject = "Fast%20Furious%20Driving%20Support%20vFD_2.67";
		
		Application.OpenURL("mailto:"+mailStr+"?subject="+subject+"&body=");
		
	}
	
	public void onPlayServicesClick() {
		// Flips the flag, then shows or hides both status sprites and the leaderboard and
		// player-info widgets on GPGSController so they all match the new value.
		PlayerData.Instance.GPGSEnabled = !PlayerData.Instance.GPGSEnabled;
		servicesEnabled.gameObject.SetActive(PlayerData.Instance.GPGSEnabled);
		servicesDisabled.gameObject.SetActive(!PlayerData.Instance.GPGSEnabled);
		GPGSController.Instance.leaderboardButton.gameObject.SetActive(PlayerData.Instance.GPGSEnabled);
		GPGSController.Instance.playerInfoContiner.gameObject.SetActive(PlayerData.Instance.GPGSEnabled);
	}

	private void setNotificationsEnabled(bool enabled) {
		notificationsYesButton.gameObject.SetActive(enabled);
		notificationsNoButton.gameObject.SetActive(!enabled);
		
		// A URL is opened only when notifications are being turned off.
		if (!enabled) {
			Application.OpenURL("http://games.example/android/removeUser.php?userId=USER_ID_PLACEHOLDER"); 
		}
	}
	
	private IEnumerator ThanksForRateUs()
	{
		// Waits one second before showing the native Android dialog. The coins are credited only
		// when that dialog completes.
		yield return new WaitForSeconds(1);	
		AndroidMessage msg = AndroidMessage.Create(Localization.Get("GUI_CONGRATULATIONS_REWARD"), Localization.Get("GUI_COINS_THANKS") , Localization.Get("GUI_OK") );
		msg.OnComplete += OnCloseUpdateCoins;
	}
	
	void OnCloseUpdateCoins()
	{
		Debug.Log("Coins Added");
		// Same reward as the rate-us popup.
		PlayerData.Instance.coins += BagConstants.REWARD_COINS_RATE_US;
		PlayerData.Instance.rated = true;
	}

}
