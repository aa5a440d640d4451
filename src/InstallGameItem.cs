using UnityEngine;

public class InstallGameItem : MonoBehaviour {
	public UITexture iconTexture;
	public UILabel titleLabel;
	public UILabel rewardLabel;
	
	private RewardedGame _game;

	void Awake() {
		titleLabel.text = string.Empty;
		rewardLabel.text = string.Empty;
	}

	public void set(RewardedGame game) {
		_game = game;

		titleLabel.text = game.name;
		rewardLabel.text = "x" + BagConstants.REWARD_INSTALL_GAME_COINS;

		if(game.imageTexture != null) {
			iconTexture.mainTexture = game.imageTexture;
		}
	}

	public void onGameClick() {
		Debug.Log("onGameClick()");

		if(_game != null && _game.link != null && _game.link != string.Empty) {
			string httpTrack = "http://api.rewards.example/gamesRewarded/trackRewardedGames.php";
			string appId  = CLSingleton.sharedInstance.appId;
			string platform = CLSingleton.sharedInstance.currentPlatform.ToString();

			httpTrack = httpTrack + "?appIdFrom=" + appId + "&appIdTo=" + _game.appId + "&platform=" + platform + "&click=1";
			Debug.Log("Async WWW: " + httpTrack);
			Debug.Log("OpenURL: " + _game.link);
			
			WWW www = new WWW(httpTrack);
			Application.OpenURL(_game.link);

			// Apuntamos el reward para este juego si no lo habíamos hecho ya
			if(!PlayerData.Instance.alreadyReceivedGameReward(_game.appId)) {
				PlayerData.Instance.setReceivedGameReward(_game.appId);

				// Damos los coins de premio
				PlayerData.Instance.coins += BagConstants.REWARD_INSTALL_GAME_COINS;
				
				// Mostramos el popup de premio
				RewardPopupController.Instance.show();
			}

			// Registramos el evento con Google Analytics
			#if UNITY_ANDROID || UNITY_IOS
			AndroidGoogleAnalytics.instance.SendEvent("Main Menu", "Game Install Click", _game.appId);
			#endif
		}
	}
}
