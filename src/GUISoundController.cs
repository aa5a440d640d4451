using UnityEngine;

/// <summary>
/// The menu's sounds: the notification plays the AudioSource on this object.
/// </summary>
public class GUISoundController : CL_MonoSingleton<GUISoundController> {
	public void playNotificationSound() {
		if(audio != null) {
			audio.Play();
		}
	}
}
