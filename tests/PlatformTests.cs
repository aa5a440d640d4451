using System.IO;
using System.Linq;
using DorteVik;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
	[Fact]
	public void J40_BannerDemoShowsStatusRefreshesAndQuitsOnEscape()
	{
		Load("AdsDemo");
		Assert.Contains("label: Ad status: Ads Succeded", Host.Drawn);
		Type("gui Manual Refresh", "wait 0.02");
		Assert.Contains("label: Ad status: Refreshed", Host.Drawn);
		Assert.False(Host.QuitRequested);
		Type("key Escape");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void J41_InterstitialShowAdCachesThenShowsTheCachedAd()
	{
		Load("InterstitialAdDemo");
		Assert.False(Logged("Cached"));
		Type("gui Show Ad");
		int cached = Host.Log.IndexOf("Cached");
		Assert.True(cached >= 0 && Host.Log.IndexOf("Shown") > cached);
	}

	[Fact]
	public void J42_MediationScreenShowsVideosLogsTheirEndAndChangesScene()
	{
		Load("TestMediation");
		Assert.Equal(30, Application.targetFrameRate);
		Type("gui Show Video", "gui Vungle Rewarded Video");
		Assert.True(Logged("TEST onVideoFinished: COMPLETED"));
		Assert.True(Logged("TEST onRewardedVideoFinished: COMPLETED"));
		Type("gui Change scene", "wait 0.02");
		Assert.Equal("TestMediationBack", Application.loadedLevelName);
		Assert.Equal(new[] { "button: Back to scene" }, Host.Drawn);
		Type("gui Back to scene", "wait 0.02");
		Assert.Equal("TestMediation", Application.loadedLevelName);
	}

	[Fact]
	public void MediationCaptionsWaitWhileNoVideoIsReadyButTheButtonsStillShow()
	{
		Load("TestMediation");
		CL_AdsMediation.Instance.isReady = false;
		Type("wait 0.02");
		Assert.Equal(10, Host.Drawn.Count(d => d == "button: Waiting..."));
		Assert.Contains("button: Change scene", Host.Drawn);
		Type("gui Waiting...");
		Assert.True(Logged("TEST onVideoFinished: COMPLETED"));
	}

	[Fact]
	public void J43_DiskSpaceComesFromThisMachinesDisk()
	{
		long total = CL_DiskUtilsProxy.TotalInternalDiskBytes(), free = CL_DiskUtilsProxy.TotalFreeInternalDiskBytes();
		Assert.True(total > 0 && free > 0 && free <= total);
		Assert.True(CL_DiskUtilsProxy.TotalFreeExternalDiskBytes() <= CL_DiskUtilsProxy.TotalExternalDiskBytes());
		Assert.EndsWith("B", CL_DiskUtilsProxy.TotalInternalDisk());
		Assert.EndsWith("B", CL_DiskUtilsProxy.TotalFreeExternalDisk());
	}

	[Fact]
	public void J44_ShareAnswerReachesTheAttachedCallbackAndOtherTextIsRefused()
	{
		Load("MainMenu");
		Type("Share Listener|OnPlusShareCallback|true", "Share Listener|OnPlusShareCallback|False");
		Assert.True(Logged("Share result: True"));
		Assert.True(Logged("Share result: False"));
		Type("Share Listener|OnPlusShareCallback|yes");
		Assert.True(Logged("FormatException"));
	}

	[Fact]
	public void J45_ScreenshotAndCaptureToolWritePngFiles()
	{
		Host.SetScreen(24, 12);
		Load("CarCapture");
		ScreenShot shot = Find<ScreenShot>("Capture");
		shot.StartCoroutine(shot.ScreenshotEncode("7", 24, 12));
		Type("wait 10");
		byte[] weapon = File.ReadAllBytes(Path.Combine(folder, "weapon-7.png"));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, weapon.Take(4));
		Assert.Equal(24, weapon[19]);
		Assert.Equal(2, weapon[25]);
		for (int i = 1; i <= 16; i++)
		{
			byte[] car = File.ReadAllBytes(Path.Combine(folder, "playerCar" + i + ".png"));
			Assert.Equal(12, car[23]);
			Assert.Equal(6, car[25]);
		}
		Assert.True(GameObject.Find("/Cars/playerCar16").activeSelf);
		Assert.Null(GameObject.Find("/Cars/playerCar15"));
	}
}
