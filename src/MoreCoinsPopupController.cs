using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorteVik;

public class MoreCoinsPopupController : CL_MonoSingleton<MoreCoinsPopupController> {
	[Header("Free or buy coins window")]
	public UIWidget freeOrBuyContainer;

	[Header("Free coins window")]
	public UIWidget freeContainer;
	#if UNITY_ANDROID || UNITY_IOS
	public UILabel videoRewardLabel;
	public UILabel installRewardLabel;
	#else
	public UIButton itchGamePortalButton;
	public UILabel itchGamePortalLabel;
	public BoxCollider itchGamePortalCollider;
	#endif

	[Header("Install games window")]
	public UIWidget installContainer;
	public UIScrollView installScrollView;
	public UIGrid installGrid;
	public GameObject installGamePrefab;

	[Header("Buy coins window")]
	public UIWidget buyContainer;
	public UIScrollView buyScrollView;
	public UIGrid buyGrid;
	public GameObject buyItemPrefab;

	public List<string> SKUs= new List<string>();

	private GameObject _popup;
	private List<RewardedGame> _rewardedGames;
	
	void Start() {
		// Desactivamos el popup
		_popup = transform.GetChild(0).gameObject;
		this.hide();

		#if UNITY_ANDROID || UNITY_IOS
			// Establecemos los textos de premio
			videoRewardLabel.text = "x" + BagConstants.REWARD_VIDEO_COINS;
			installRewardLabel.text = "x" + BagConstants.REWARD_INSTALL_GAME_COINS;

			// Iniciamos el proceso para descargas los juegos
			StartCoroutine(getRewardedGames());
		#endif
	}

	void OnEnable() {
		#if UNITY_ANDROID || UNITY_IOS
			CL_AdsMediation.onRewardedVideoFinished += onRewardedVideoFinished;
		#endif
	}

	void OnDisable() {
		#if UNITY_ANDROID || UNITY_IOS
			CL_AdsMediation.onRewardedVideoFinished -= onRewardedVideoFinished;
		#endif
	}

	public void show() {
		_popup.SetActive(true);

		#if UNITY_ANDROID || UNITY_IOS
			freeOrBuyContainer.gameObject.SetActive(true);
			freeContainer.gameObject.SetActive(false);
			installContainer.gameObject.SetActive(false);
			buyContainer.gameObject.SetActive(false);
		#else
			freeContainer.gameObject.SetActive(true);
		#endif
	}

	public void hide() {
		_popup.SetActive(false);

		#if UNITY_ANDROID || UNITY_IOS
		freeOrBuyContainer.gameObject.SetActive(false);
			freeContainer.gameObject.SetActive(false);
			installContainer.gameObject.SetActive(false);
			buyContainer.gameObject.SetActive(false);
		#else
			freeContainer.gameObject.SetActive(false);
		#endif
	}

	public void showFreeOrBuyCoinsWindow() {
		_popup.SetActive(true);

		#if UNITY_ANDROID || UNITY_IOS

		freeOrBuyContainer.gameObject.SetActive(true);
		freeContainer.gameObject.SetActive(false);
		installContainer.gameObject.SetActive(false);
		buyContainer.gameObject.SetActive(false);

		#endif
	}

	public void showFreeCoinsWindow() {
		_popup.SetActive(true);

		#if UNITY_ANDROID || UNITY_IOS

			freeOrBuyContainer.gameObject.SetActive(false);
			freeContainer.gameObject.SetActive(true);
			installContainer.gameObject.SetActive(false);
			buyContainer.gameObject.SetActive(false);

		#else
			
			freeOrBuyContainer.gameObject.SetActive(false);
			freeContainer.gameObject.SetActive(true);
			installContainer.gameObject.SetActive(false);
			buyContainer.gameObject.SetActive(false);

			itchGamePortalCollider.enabled = GridController.Instance != null;

			if(GridController.Instance != null) {
				itchGamePortalButton.normalSprite = "btn_orange";
				itchGamePortalButton.hoverSprite = "btn_orange";
				itchGamePortalLabel.color = Color.white;
				itchGamePortalLabel.text = Localization.Get(GeneralConsts.GUI_SHOP_GETGAMES);
			} else {
				itchGamePortalButton.normalSprite = "btn_grey";
				itchGamePortalButton.hoverSprite = "btn_grey";
				itchGamePortalLabel.color = Color.gray;
				itchGamePortalLabel.text = Localization.Get(GeneralConsts.GUI_SHOP_GETGAMES_DISABLED);
			}

		#endif
	}

	public void showInstallGamesWindow() {
		_popup.SetActive(true);
		
		freeOrBuyContainer.gameObject.SetActive(false);
		freeContainer.gameObject.SetActive(false);
		installContainer.gameObject.SetActive(true);
		buyContainer.gameObject.SetActive(false);

		StartCoroutine(reloadInstallGrid());
	}

	public void showBuyCoinsWindow() {
		_popup.SetActive(true);
		
		freeOrBuyContainer.gameObject.SetActive(false);
		freeContainer.gameObject.SetActive(false);
		installContainer.gameObject.SetActive(false);
		buyContainer.gameObject.SetActive(true);

		StartCoroutine(reloadBuyGrid());
	}

	public void onWatchVideoClick() {
		Debug.Log("onWatchVideoClick");
		
		// Mostramos el vídeo (y el premio saldrá en el delegate onRewardedVideoFinished)
		CL_AdsMediation.Instance.showRewardedVideo();

		// Registramos el evento con Google Analytics
		#if UNITY_ANDROID || UNITY_IOS
		AndroidGoogleAnalytics.instance.SendEvent("Main Menu", "Rewarded Video", "rewarded-video");
		#endif
	}

	private void showRewardPopup() {
			// Damos los coins de premio
			PlayerData.Instance.coins += BagConstants.REWARD_VIDEO_COINS;
			
			// Mostramos el popup de premio
			RewardPopupController.Instance.show();
	}

	private IEnumerator reloadInstallGrid() {
		Debug.Log("reloadInstallGrid: " + installGrid.GetChildList().Count + " items");
		
		// Esperamos al final del frame
		yield return new WaitForEndOfFrame();

		// Recargamos el grid
		if(installGrid.GetChildList().Count == 0) {
			// Creamos todos los juegos
			foreach(RewardedGame game in _rewardedGames) {
				GameObject gameItem = NGUITools.AddChild(installGrid.gameObject, installGamePrefab);
				gameItem.GetComponent<InstallGameItem>().set(game);
			}

			installGrid.onReposition = this.onInstallGridReposition;
			installGrid.Reposition();
		}
	}

	private IEnumerator reloadBuyGrid() {
		Debug.Log("reloadBuyGrid: " + buyGrid.GetChildList().Count + " items");
		
		// Esperamos al final del frame
		yield return new WaitForEndOfFrame();

		if(buyGrid.GetChildList().Count == 0) {
			// Creamos todos los SKUs
			foreach(string sku in SKUs) {
				GameObject gameItem = NGUITools.AddChild(buyGrid.gameObject, buyItemPrefab);
				gameItem.GetComponent<BuyCoinsItem>().set(sku);
			}
			
			buyGrid.onReposition = this.onBuyGridReposition;
			buyGrid.Reposition();
		}
	}

	private IEnumerator getRewardedGames() {
		if(_rewardedGames == null) {
			_rewardedGames = new List<RewardedGame>();
		}
		
		string rewardedGamesUrl = "http://api.rewards.example/gamesRewarded/getRewardedGames.php";
		string appId = CLSingleton.sharedInstance.appId;
		string platform = CLSingleton.sharedInstance.currentPlatform.ToString();
		
		rewardedGamesUrl = rewardedGamesUrl + "?appId=" + appId + "&platform=" + platform; 

		WWW www = new WWW(rewardedGamesUrl);
		yield return www;

		if(www != null && www.error == null) {
			string[] items = www.text.Split('\n');

			foreach(string item in items) {
				string[] urls = item.Split(';');

				if(urls.Length == 4) {
					string title = urls[0];
					string appIdTo = urls[1];
					string image = urls[2];
					string link = urls[3];

					RewardedGame game = new RewardedGame(title, appIdTo, link, image);
					_rewardedGames.Add(game);

					Debug.Log("Title: " + title + ", AppID: " + appIdTo + ", Image: " + image + ", Link: " + link);

					StartCoroutine(loadRewardedGameTexture(game, image));
				}
			}
		}
		www.Dispose();
	}

	private IEnumerator loadRewardedGameTexture(RewardedGame game, string imageUrl) {
		WWW www = new WWW(imageUrl);
		yield return www;
		
		if(www.error == null) {
			game.imageTexture = www.texture;
			Debug.Log("Loaded texture for RewardedGame " + game.name);
		}
		www.Dispose();
	}

	private void onInstallGridReposition() {
		Debug.Log("onInstallGridReposition");
		installScrollView.ResetPosition();
	}

	private void onBuyGridReposition() {
		Debug.Log("onBuyGridReposition");
		buyScrollView.ResetPosition();
	}

	#region Callbacks

	private void onRewardedVideoFinished(CL_AdsMediation.VideoStatus status) {
		switch(status) {
		case CL_AdsMediation.VideoStatus.COMPLETED:
			this.showRewardPopup();
			break;
		}
	}

	#endregion
}
