/*
 * Runs a popup with two modes that share one panel: a watch-video prompt and a reward notice.
 * Awake registers the singleton and hides all four widgets and the panel. While the component is
 * enabled, it listens for rewarded-video results from CL_AdsMediation. A COMPLETED result opens
 * the reward mode. Instance logs an error and returns null until Awake has run.
 */
using UnityEngine;
using DorteVik;

public class WatchVideoPopupController : MonoBehaviour {

	public UILabel watchVideoLabel;
	public UILabel rewardLabel;
	public UIButton watchVideoButton;
	public UIButton rewardButton;

	
	#region SINGLETON
	private static WatchVideoPopupController _instance = null;
	public static WatchVideoPopupController Instance {
		get {
			if(_instance == null){
				Debug.LogError("ERROR: No se puede llamar a la instancia de WatchVideoPopupController hasta que no se haya hecho el Awake del gameobject que contiene el script de WatchVideoPopupController. Una causa probable es que se esté llamando a WatchVideoPopupController desde un método Awake.");
			}
			return _instance;
		}
	}
	
	void Awake () {
		// Save the instance of the script
		_instance = this;

		watchVideoLabel.gameObject.SetActive(false);
		rewardLabel.gameObject.SetActive(false);
		watchVideoButton.gameObject.SetActive(false);
		rewardButton.gameObject.SetActive(false);

		_popup = transform.GetChild(0).gameObject;
		_popup.SetActive(false);
	}
	#endregion
	
	void Start(){
	}
	
	void OnEnable() {
		// The subscription in OnEnable and the unsubscription in OnDisable are paired, so results
		// are handled only while the component is enabled and the handler is never added twice.
		CL_AdsMediation.onRewardedVideoFinished += onRewardedVideoFinished;
	}
	
	void OnDisable() {
		CL_AdsMediation.onRewardedVideoFinished -= onRewardedVideoFinished;
	}
	
	private GameObject _popup;
	
	public void showWatchVideoPopup() {
		GUISoundController.Instance.playNotificationSound();
		_popup.SetActive(true);
		watchVideoLabel.gameObject.SetActive(true);
		watchVideoButton.gameObject.SetActive(true);
	}
	
	public void showRewardPopup() {
		// Coins are credited when the popup opens, not on button click: each COMPLETED event adds
		// the video reward.
		PlayerData.Instance.coins += BagConstants.REWARD_VIDEO_COINS;
		_popup.SetActive(true);
		rewardLabel.gameObject.SetActive(true);
		rewardButton.gameObject.SetActive(true);
	}
	
	public void onCloseClick() {
		closePopup();
	}
	
	public void onWatchVideoClick() {
		Debug.Log("onWatchVideoClick");
		// The prompt closes before the video is requested, and the reward mode opens later from
		// the finished callback.
		closePopup();
		CL_AdsMediation.Instance.showRewardedVideo();
		AndroidGoogleAnalytics.instance.SendEvent("GamePlay", "Rewarded Video", "rewarded-video");
	}
	
	private void closePopup() {
		// Hides the widgets of both modes, so the next show reveals only its own label and button.
		watchVideoLabel.gameObject.SetActive(false);
		rewardLabel.gameObject.SetActive(false);
		watchVideoButton.gameObject.SetActive(false);
		rewardButton.gameObject.SetActive(false);
		_popup.SetActive(false);
	}
	
	private void onRewardedVideoFinished( CL_AdsMediation.VideoStatus status ) {
		// Any status other than COMPLETED is ignored, so no popup opens and no coins are added.
		if( status == CL_AdsMediation.VideoStatus.COMPLETED) {
			showRewardPopup();
		}
	}
}
