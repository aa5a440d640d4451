/*
 * Defines a serializable record of a promoted game's name, id, link and image. It also defines a
 * singleton popup that hides its first child in Start and can show or hide it.
 */
using UnityEngine;

[System.Serializable]
public class RewardedGame {

	public string name;
	public string appId;
	public string link;

	public string imageUrl;
	/// <summary>
	/// The constructor leaves this texture unset.
	/// </summary>
	public Texture2D imageTexture;
	
	public RewardedGame(string appName, string appIdTo, string appLink, string appImageUrl){
		name = appName;
		appId = appIdTo;
		link = appLink;
		imageUrl = appImageUrl;
	}
}

public class RewardPopupController : CL_MonoSingleton<RewardPopupController> {

	private GameObject _popup;
	
	private void Start(){
		_popup = transform.GetChild(0).gameObject;
		hide();
	}
	
	public void show(){
		_popup.SetActive(true);
	}
	
	public void hide(){
		_popup.SetActive(false);
	}
}
