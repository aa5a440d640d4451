/*
 * Debug MonoBehaviour that draws IMGUI buttons for testing ad mediation across two scenes. In
 * "TestMediation" it offers a generic video and a rewarded video, each also per ad network, plus a
 * button that loads "TestMediationBack". That second scene only offers the way back. The video
 * finish events are only logged.
 */
using UnityEngine;

using DorteVik;

public class CL_Tests : MonoBehaviour
{
	void Awake()
	{
		// Caps the frame rate at 30 frames per second for the test scenes.
		Application.targetFrameRate = 30;
	}
	
	/// <summary>
	/// Every subscription here is removed in OnDisable, so after a scene change no handler on a
	/// destroyed instance is left on the static events.
	/// </summary>
	void OnEnable()
	{
		CL_AdsMediation.onVideoFinished += onVideoFinished;
		CL_AdsMediation.onRewardedVideoFinished += onRewardedVideoFinished;
	}
	
	void OnDisable()
	{
		CL_AdsMediation.onVideoFinished -= onVideoFinished;
		CL_AdsMediation.onRewardedVideoFinished -= onRewardedVideoFinished;
	}
	
	void OnGUI()
	{
		// The loaded scene's name chooses which buttons are drawn. Any other scene draws nothing.
		if(Application.loadedLevelName == "TestMediation") {
			if (GUI.Button (new Rect (600, 20, 250, 100), "Change scene")) {
				Application.LoadLevel("TestMediationBack");
			}
		
			// The buttons sit in two columns at x 20 and 300, with rows 200 pixels apart from y 20
			// down to 820. The caption reads "Waiting..." while isReady is false, but a press
			// still calls the show method.
			if (GUI.Button (new Rect ( 20, 20 , 250, 100), CL_AdsMediation.Instance.isReady ? "Show Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showVideo();
			}

			if (GUI.Button (new Rect ( 300, 20 , 250, 100), CL_AdsMediation.Instance.isReady ? "Show Rewarded Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showRewardedVideo();
			}
			
			if (GUI.Button (new Rect ( 20, 220 , 250, 100), CL_AdsMediation.Instance.isReady ? "UnityAds Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showUnityAdVideo();
			}
			
			if (GUI.Button (new Rect ( 300, 220 , 250, 100), CL_AdsMediation.Instance.isReady ? "UnityAds Rewarded Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showUnityAdRewardedVideo();
			}
			
			if (GUI.Button (new Rect ( 20, 420 , 250, 100), CL_AdsMediation.Instance.isReady ? "AdColony Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showAdColonyVideo();
			}
			
			if (GUI.Button (new Rect ( 300, 420 , 250, 100), CL_AdsMediation.Instance.isReady ? "AdColony Rewarded Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showAdColonyRewardedVideo();
			}
			
			if (GUI.Button (new Rect ( 20, 620 , 250, 100), CL_AdsMediation.Instance.isReady ? "Vungle Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showVungleVideo();
			}
			
			if (GUI.Button (new Rect ( 300, 620 , 250, 100), CL_AdsMediation.Instance.isReady ? "Vungle Rewarded Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showVungleRewardedVideo();
			}
			
			if (GUI.Button (new Rect ( 20, 820 , 250, 100), CL_AdsMediation.Instance.isReady ? "Chartboost Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showChartboostVideo();
			}
			
			if (GUI.Button (new Rect ( 300, 820 , 250, 100), CL_AdsMediation.Instance.isReady ? "Chartboost Rewarded Video" : "Waiting...")) {
				CL_AdsMediation.Instance.showChartboostRewardedVideo();
			}
		} else if(Application.loadedLevelName == "TestMediationBack") {
			if (GUI.Button (new Rect (600, 20, 250, 100), "Back to scene")) {
				Application.LoadLevel("TestMediation");
			}
		}
	}
	
	void onVideoFinished (CL_AdsMediation.VideoStatus videoStatus)
	{
		Debug.Log("TEST onVideoFinished: " + videoStatus.ToString());
	}
	
	void onRewardedVideoFinished (CL_AdsMediation.VideoStatus videoStatus)
	{
		Debug.Log("TEST onRewardedVideoFinished: " + videoStatus.ToString());
	}
}
