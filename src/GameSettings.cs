using UnityEngine;

/// <summary>
/// The game's settings: a scene may hold them, else they are made with these defaults.
/// </summary>
public class GameSettings : CL_Singleton<GameSettings> {
	public string rateUrlAndroid = "https://store.example.com/android/rate";
	public string rateUrlIOS = "https://store.example.com/ios/rate";
	public string rateUrlWP8 = "https://store.example.com/wp8/rate";
	public string supportEmail = "support@example.com";
}
