/*
 * At Start, builds a URL from the base address plus the platform and appId from CLSingleton, for
 * example "?platform=ios&appIdFrom=…", and opens it on click.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {
	private string _platform;
	private string _appId;
	private string _moreGamesFullUrl;

	public string moreGamesBaseUrl = "http://moregames-studio.example/more_games.php";

	void Start () {
		_platform = CLSingleton.sharedInstance.currentPlatform.ToString();
		_appId = CLSingleton.sharedInstance.appId;
		
		_moreGamesFullUrl = moreGamesBaseUrl + "?platform=" + _platform + "&appIdFrom=" + _appId;
	}

	void OnClick () {
		Debug.Log("CLICK: " + _moreGamesFullUrl);
		Application.OpenURL(_moreGamesFullUrl);
	}
}
