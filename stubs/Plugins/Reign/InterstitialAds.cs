// Stand-in for the Reign full-screen ad service: caching always succeeds and showing prints the ad.
using System;
using UnityEngine;

namespace Reign
{
	public enum InterstitialAdAPIs { AdMob }
	public enum InterstitialAdEvents { Cached, Shown, Error }

	public delegate void InterstitialAdEventCallback(InterstitialAdEvents adEvent, string eventMessage);

	public class InterstitialAdDesc
	{
		public bool Testing;
		public InterstitialAdEventCallback EventCallback;
		public InterstitialAdAPIs WP8_AdAPI, iOS_AdAPI, Android_AdAPI;
		public string WP8_AdMob_UnitID, iOS_AdMob_UnitID, Android_AdMob_UnitID;
	}

	public class InterstitialAd
	{
		InterstitialAdDesc desc;

		internal InterstitialAd(InterstitialAdDesc desc) { this.desc = desc; }

		/// <summary>Raises Cached.</summary>
		public void Cache() { Raise(InterstitialAdEvents.Cached); }

		/// <summary>Prints the ad and raises Shown.</summary>
		public void Show()
		{
			Debug.Log("Interstitial ad shown");
			Raise(InterstitialAdEvents.Shown);
		}

		void Raise(InterstitialAdEvents e)
		{
			if (desc.EventCallback != null) desc.EventCallback(e, "");
		}
	}

	public static class InterstitialAdManager
	{
		/// <summary>Creates the ad and answers created at once.</summary>
		public static InterstitialAd CreateAd(InterstitialAdDesc desc, Action<bool> createdCallback)
		{
			InterstitialAd ad = new InterstitialAd(desc);
			if (createdCallback != null) createdCallback(true);
			return ad;
		}
	}
}
