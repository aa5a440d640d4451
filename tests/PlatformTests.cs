/*
 * Runs the ads demo, interstitial, mediation, share and capture scenes, checking the host's list
 * of drawn GUI elements, its log and its quit flag. It also checks the disk helpers against
 * System.IO.DriveInfo and checks the PNG files the capture code writes.
 */
using System.IO;
using System.Linq;
using DorteVik;
using UnityEngine;
using Xunit;

public class PlatformTests : GameTest
{
	[Fact]
	public void BannerDemoShowsStatusRefreshesAndQuitsOnEscape()
	{
		Load("AdsDemo");
		// Drawn holds the GUI elements drawn in the last frame as "kind: text" strings, and "gui"
		// lines press them by caption.
		Assert.Contains("label: Ad status: Ads Succeded", Host.Drawn);
		Type("gui Manual Refresh");
		Assert.Contains("label: Ad status: Refreshed", Host.Drawn);
		Assert.False(Host.QuitRequested);
		Type("key Escape");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void InterstitialShowAdCachesThenShowsTheCachedAd()
	{
		Load("InterstitialAdDemo");
		Assert.False(Logged("Cached"));
		Type("gui Show Ad");
		// The log must contain "Cached" before "Shown", so the first Show Ad both caches and
		// shows.
		int cached = Host.Log.IndexOf("Cached");
		Assert.True(cached >= 0 && Host.Log.IndexOf("Shown") > cached);
	}

	[Fact]
	public void MediationScreenShowsVideosLogsTheirEndAndChangesScene()
	{
		Load("TestMediation");
		Assert.Equal(30, Application.targetFrameRate);
		Type("gui Show Video", "gui Vungle Rewarded Video");
		Assert.True(Logged("TEST onVideoFinished: COMPLETED"));
		Assert.True(Logged("TEST onRewardedVideoFinished: COMPLETED"));
		// Each scene change needs a short wait before the new level is loaded.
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
		// Once no video is ready, the next frame draws all ten video buttons as "Waiting...". They
		// can still be pressed.
		CL_AdsMediation.Instance.isReady = false;
		Type("wait 0.02");
		Assert.Equal(10, Host.Drawn.Count(d => d == "button: Waiting..."));
		Assert.Contains("button: Change scene", Host.Drawn);
		Type("gui Waiting...");
		Assert.True(Logged("TEST onVideoFinished: COMPLETED"));
	}

	[Fact]
	public void DiskSpaceComesFromThisMachinesDisk()
	{
		// inside is the drive holding the test folder, and outside is the user profile's drive.
		DriveInfo inside = new DriveInfo(Directory.GetCurrentDirectory()), outside = new DriveInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile));
		Assert.Equal(inside.TotalSize, CL_DiskUtilsProxy.TotalInternalDiskBytes());
		Assert.Equal(outside.TotalSize, CL_DiskUtilsProxy.TotalExternalDiskBytes());
		// Free space may change between the two reads, so it is compared within 2^24 bytes, while
		// the formatted texts are compared within 5 percent.
		Assert.InRange(CL_DiskUtilsProxy.TotalFreeInternalDiskBytes(), inside.AvailableFreeSpace - (1L << 24), inside.AvailableFreeSpace + (1L << 24));
		Assert.InRange(CL_DiskUtilsProxy.TotalFreeExternalDiskBytes(), outside.AvailableFreeSpace - (1L << 24), outside.AvailableFreeSpace + (1L << 24));
		Assert.InRange(Bytes(CL_DiskUtilsProxy.TotalInternalDisk()), inside.TotalSize * 0.95, inside.TotalSize * 1.05);
		Assert.InRange(Bytes(CL_DiskUtilsProxy.TotalFreeExternalDisk()), outside.AvailableFreeSpace * 0.95, outside.AvailableFreeSpace * 1.05);
	}

	/// <summary>The bytes of a text such as "12.3 GB".</summary>
	static double Bytes(string text)
	{
		string[] parts = text.Split(' ');
		// For example, "12.3 GB" gives 12.3 × 1024^3, because the unit's index in the list is the
		// power of 1024. The number is parsed with the invariant culture.
		return double.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture) * System.Math.Pow(1024, System.Array.IndexOf(new[] { "B", "KB", "MB", "GB" }, parts[1]));
	}

	[Fact]
	public void ShareAnswerReachesTheAttachedCallback()
	{
		Load("MainMenu");
		// Both a lowercase "true" and a capitalized "False" argument reach the callback.
		Type("Share Listener|OnPlusShareCallback|true", "Share Listener|OnPlusShareCallback|False");
		Assert.True(Logged("Share result: True"));
		Assert.True(Logged("Share result: False"));
	}

	[Fact]
	public void ScreenshotAndCaptureToolWritePngFiles()
	{
		// The 24 × 12 screen sets the sizes that the header bytes of the PNG files are checked
		// against. The 10-second wait lets the coroutine and the capture scene finish writing into
		// the test folder.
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
		Assert.Equal(Color.clear, zzTransparencyCapture.captureScreenshot().GetPixel(0, 0)); // the background alone is clear
		// After the run only playerCar16 remains active, and no object is found at playerCar15's
		// path.
		Assert.True(GameObject.Find("/Cars/playerCar16").activeSelf);
		Assert.Null(GameObject.Find("/Cars/playerCar15"));
	}
}
