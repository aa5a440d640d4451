// Stand-in for the Reign banner-ad service: an ad description with the settings per platform, an ad
// manager that creates the ad at once and an ad whose refresh always succeeds. No ad is shown.
using System;
using UnityEngine;

namespace Reign
{
	public enum AdAPIs { EditorTestAd, MicrosoftAdvertising, BlackBerryAdvertising, AppleAdvertising, GoogleAdvertising }
	public enum AdGravity { BottomCenter }
	public enum AdEvents { Refreshed, Clicked, Error }
	public enum Win8_MicrosoftAdvertising_AdSize { Size_300x50 }
	public enum WP8_MicrosoftAdvertising_AdSize { Size_300x50 }
	public enum WP8_AdMob_AdSize { Banner }
	public enum BB10_BlackBerryAdvertising_AdSize { SixHundredForty_By_One_Hundred }
	public enum iOS_AdMob_AdSize { Banner }
	public enum Android_AdMob_AdSize { Banner }
	public enum Android_AmazonAds_AdSize { Banner }

	public delegate void AdEventCallback(AdEvents adEvent, string eventMessage);

	public class AdDesc
	{
		public bool Testing, Visible;
		public AdEventCallback EventCallback;

		public AdAPIs Editor_AdAPI;
		public AdGravity Editor_AdGravity, Editor_MillennialMediaAdvertising_AdGravity;
		public int Editor_AdWidth, Editor_AdHeight;
		public string Editor_MillennialMediaAdvertising_APID;
		public float Editor_GuiAdScale = 1;

		public AdAPIs Win8_AdAPI;
		public string Win8_MicrosoftAdvertising_ApplicationID, Win8_MicrosoftAdvertising_UnitID;
		public AdGravity Win8_MicrosoftAdvertising_AdGravity;
		public Win8_MicrosoftAdvertising_AdSize Win8_MicrosoftAdvertising_AdSize;

		public AdAPIs WP8_AdAPI;
		public string WP8_MicrosoftAdvertising_ApplicationID, WP8_MicrosoftAdvertising_UnitID, WP8_AdMob_UnitID;
		public AdGravity WP8_MicrosoftAdvertising_AdGravity, WP8_AdMob_AdGravity;
		public WP8_MicrosoftAdvertising_AdSize WP8_MicrosoftAdvertising_AdSize;
		public WP8_AdMob_AdSize WP8_AdMob_AdSize;

		public AdAPIs BB10_AdAPI;
		public string BB10_BlackBerryAdvertising_ZoneID, BB10_MillennialMediaAdvertising_APID;
		public AdGravity BB10_BlackBerryAdvertising_AdGravity, BB10_MillennialMediaAdvertising_AdGravity;
		public BB10_BlackBerryAdvertising_AdSize BB10_BlackBerryAdvertising_AdSize;
		public float BB10_GuiAdScale = 1;

		public AdAPIs iOS_AdAPI;
		public AdGravity iOS_iAd_AdGravity, iOS_AdMob_AdGravity;
		public string iOS_AdMob_UnitID;
		public iOS_AdMob_AdSize iOS_AdMob_AdSize;

		public AdAPIs Android_AdAPI;
		public string Android_AdMob_UnitID, Android_AmazonAds_ApplicationKey;
		public AdGravity Android_AdMob_AdGravity, Android_AmazonAds_AdGravity;
		public Android_AdMob_AdSize Android_AdMob_AdSize;
		public Android_AmazonAds_AdSize Android_AmazonAds_AdSize;
	}

	public class Ad
	{
		AdDesc desc;

		internal Ad(AdDesc desc) { this.desc = desc; }

		/// <summary>A new ad is always there: raises Refreshed.</summary>
		public void Refresh()
		{
			Debug.Log("Ad refreshed");
			if (desc.EventCallback != null) desc.EventCallback(AdEvents.Refreshed, "");
		}
	}

	public static class AdManager
	{
		/// <summary>Creates the ad and answers created at once.</summary>
		public static Ad CreateAd(AdDesc desc, Action<bool> createdCallback)
		{
			Ad ad = new Ad(desc);
			if (createdCallback != null) createdCallback(true);
			return ad;
		}
	}

	public static class ApplicationEx
	{
		public static void Quit() { Application.Quit(); }
	}
}
