/*
 * Lazily created shared settings holder: appId is read from and written to PlayerPrefs under
 * "CL_APPID" on every access, while the two platform properties exist only in memory.
 */
using UnityEngine;

public class CLSingleton {
	protected CLSingleton () {
	}

	private static CLSingleton _instance = null;
	private string _appId;

	public static CLSingleton sharedInstance {
		get {
			if(_instance == null) {
				_instance = new CLSingleton();
				_instance.appId = PlayerPrefs.GetString("CL_APPID", string.Empty);
			}
			
			return _instance;
		}
	}

	public enum platform {
		android, ios, mac, wp8, windows
	}

	public string appId {
		get {
			return PlayerPrefs.GetString("CL_APPID", string.Empty);
		}
		set {
			PlayerPrefs.SetString("CL_APPID", value);
		}
	}

	public platform currentPlatform {
		get;
		set;
	}

	public platform editorPlatform {
		get;
		set;
	}
}
