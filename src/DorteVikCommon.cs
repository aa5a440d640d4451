/*
 * At Start, copies the Inspector's appId and editorPlatform into CLSingleton and maps
 * Application.platform to a CLSingleton.platform value.
 */
using UnityEngine;

public class DorteVikCommon : MonoBehaviour {
	public CLSingleton.platform editorPlatform;
	public string appId = "com.hydra...";

	void Start () {
		CLSingleton.sharedInstance.appId = appId;
		CLSingleton.sharedInstance.editorPlatform = editorPlatform;

		// Player builds map directly. In the editor, currentPlatform takes the Inspector's
		// editorPlatform. Any other platform leaves currentPlatform unchanged, with a default of
		// android, the enum's first member.
		if(Application.platform == RuntimePlatform.Android) {
			CLSingleton.sharedInstance.currentPlatform = CLSingleton.platform.android;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			CLSingleton.sharedInstance.currentPlatform = CLSingleton.platform.ios;
		}
		else if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
			CLSingleton.sharedInstance.currentPlatform = CLSingleton.platform.mac;
		}
		else if(Application.platform == RuntimePlatform.WP8Player) {
			CLSingleton.sharedInstance.currentPlatform = CLSingleton.platform.wp8;
		}
		else if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer) {
			CLSingleton.sharedInstance.currentPlatform = CLSingleton.platform.windows;
		}
		else if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			CLSingleton.sharedInstance.currentPlatform = editorPlatform;
		}
	}
}
