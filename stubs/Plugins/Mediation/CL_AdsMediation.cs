// Stand-in for the video-ad services behind the CL_AdsMediation front: always ready, and every
// video shown is printed and finishes at once as completed.
using UnityEngine;

namespace DorteVik
{
	public class CL_AdsMediation
	{
		public enum VideoStatus { COMPLETED, SKIPPED, ERROR }

		public delegate void VideoFinished(VideoStatus status);
		public static event VideoFinished onVideoFinished;
		public static event VideoFinished onRewardedVideoFinished;

		static CL_AdsMediation _instance;
		public bool isReady = true;

		public static CL_AdsMediation Instance
		{
			get { return _instance ?? (_instance = new CL_AdsMediation()); }
		}

		public void showVideo() { Show("video", false); }
		public void showRewardedVideo() { Show("rewarded video", true); }
		public void showUnityAdVideo() { Show("UnityAds video", false); }
		public void showUnityAdRewardedVideo() { Show("UnityAds rewarded video", true); }
		public void showAdColonyVideo() { Show("AdColony video", false); }
		public void showAdColonyRewardedVideo() { Show("AdColony rewarded video", true); }
		public void showVungleVideo() { Show("Vungle video", false); }
		public void showVungleRewardedVideo() { Show("Vungle rewarded video", true); }
		public void showChartboostVideo() { Show("Chartboost video", false); }
		public void showChartboostRewardedVideo() { Show("Chartboost rewarded video", true); }

		void Show(string video, bool rewarded)
		{
			Debug.Log("CL_AdsMediation: showing " + video);
			VideoFinished finished = rewarded ? onRewardedVideoFinished : onVideoFinished;
			if (finished != null) finished(VideoStatus.COMPLETED);
		}
	}
}
