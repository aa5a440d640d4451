/*
 * Drives the main menu, the race HUD and their popups by feeding typed lines to the runner, then
 * reads back labels, active objects, PlayerData fields, PlayerPrefs keys and the host log. Each
 * test starts from the fresh engine GameTest sets up. Calling Restart part-way through a test acts
 * as a second launch: every static is reset, but the PlayerPrefs file is kept, so the test can
 * check what was saved. End-of-race decisions are stored in PlayerPrefs keys, and the next
 * MainMenu load turns them into message popups.
 */
using System;
using System.IO;
using System.Linq;
using DorteVik;
using UnityEngine;
using Xunit;

/// <summary>The main menu, from typed lines in the scenes the start builds.</summary>
public class MainMenuTests : GameTest
{
	/// <summary>
	/// Prefixes of scene paths, each ending in a slash so that a child name can be appended. Shown
	/// trims the slash when a prefix alone is checked. Window keeps the double space after "Texture
	/// -" because that is how the path is written.
	/// </summary>
	const string Msg = "UI Root/Popup/Popup/", Unlock = "UI Root/Unlock Popup/Popup/", Coins = "UI Root/More Coins/Popup/";
	const string Settings = "UI Root/Settings/Popup/", Window = "UI Root/Panel - Popup/GameObject - Window/Texture -  Window/";
	const string Info = "UI Root/Mission Info/Popup/", Reward = "UI Root/Reward Popup/Popup/", Circuits = "UI Root/Circuits/";
	const string Main = "UI Root/Main/", Hud = "UI Root/HUD/", Stats = "UI Root/Stats/Popup/";

	/// <summary>
	/// Each path becomes a "path|OnClick" line, and the lines run one after another through Type. A
	/// single call can therefore tap a sequence of buttons, each seeing the effects of the one
	/// before, such as a popup opened by the previous tap.
	/// </summary>
	static void Tap(params string[] paths) { Type(paths.Select(path => path + "|OnClick").ToArray()); }

	/// <summary>
	/// GameObject.Find returns only active objects, so false means the object is either inactive or
	/// absent. The trailing slash of a prefix constant is removed so the prefix names the popup
	/// object itself.
	/// </summary>
	static bool Shown(string path) { return GameObject.Find("/" + path.TrimEnd('/')) != null; }

	/// <summary>
	/// Find&lt;T&gt; calls GetComponent on whatever GameObject.Find returns, so reading the text of
	/// a hidden or missing label throws rather than returning an empty string.
	/// </summary>
	static string Text(string path) { return Find<UILabel>(path).text; }

	/// <summary>
	/// For example, Texts("GUI_LOSS_", 6) returns the localized values of GUI_LOSS_1 through
	/// GUI_LOSS_6. Tests use it where a popup picks one variant out of several.
	/// </summary>
	static string[] Texts(string key, int count) { return Enumerable.Range(1, count).Select(i => Localization.Get(key + i)).ToArray(); }

	/// <summary>
	/// Unlike Logged, which matches anywhere in a line and only answers yes or no, this counts the
	/// lines that begin with the text. It is used where a repeated request or report must be
	/// counted.
	/// </summary>
	static int Lines(string start) { return Host.Log.Count(line => line.StartsWith(start)); }

	[Fact]
	public void BootSetsAppIdAndPlatformShowsTheSplashAndRaisesBundleLoadedAtOnceInDebugMode()
	{
		// With the default debug settings, the "load" line raises OnBundleLoaded immediately,
		// within that same Type call, without downloading or keeping a bundle. The handler is
		// therefore attached before the line runs.
		Load("MainMenu");
		Assert.Equal("com.example.racer", CLSingleton.sharedInstance.appId);
		Assert.Equal(CLSingleton.platform.android, CLSingleton.sharedInstance.currentPlatform);
		int loaded = 0;
		LoadBundleController.OnBundleLoaded += () => loaded++;
		Type("load LEVEL_0_0_0");
		Assert.NotNull(Find<UITexture>("UI Root/Splash/Image").mainTexture);
		Assert.Equal(1, loaded);
		Assert.Null(InitRealLevelParallelController.Instance.bundle);
		Assert.False(Logged("Loading Bundle"));
	}

	[Fact]
	public void BundleLoadedIsRaisedAfterTheDownloadWithTheBundleOrWithout()
	{
		// The same flow runs once with the bundle file present and once with it absent.
		foreach (bool served in new[] { true, false })
		{
			// Restart resets the static event field to its initial value, which removes the
			// counting handler left over from the previous round so that each round counts from
			// zero.
			Restart();
			// Turning debug mode off sends the load through the download path instead of the
			// immediate event.
			CL_DebugModeSettings.debugMode = false;
			Host.WebRoot = Path.Combine(folder, "web");
			string url = GeneralFunctions.GetAssetBundlePackageURL();
			// The served file sits under the web root at the URL's host and then its path
			// segments. For example, a URL with host H and path /a/b.bundle maps to
			// web/H/a/b.bundle.
			string file = Path.Combine(Host.WebRoot, new Uri(url).Host, new Uri(url).AbsolutePath.TrimStart('/'));
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// File.Delete does not throw for a missing file, so the absent case needs no existence
			// check.
			if (served) File.WriteAllText(file, "bundle"); else File.Delete(file);
			int loaded = 0;
			LoadBundleController.OnBundleLoaded += () => loaded++;
			Load("LEVEL_0_0_0");
			Assert.True(Logged("WWW: " + url));
			// Nothing is raised during Load itself. The event arrives only after one short wait,
			// exactly once whether the download found a file or not, and a bundle is kept only
			// when one was served.
			Assert.Equal(0, loaded);
			Type("wait 0.02");
			Assert.Equal(1, loaded);
			Assert.Equal(served, InitRealLevelParallelController.Instance.bundle != null);
		}
	}

	[Fact]
	public void MoreGamesOpensTheUrlWithPlatformAndAppId()
	{
		Load("MainMenu");
		Tap(Main + "More Games");
		Assert.True(Logged("OpenURL: http://moregames-studio.example/more_games.php?platform=android&appIdFrom=com.example.racer"));
	}

	[Fact]
	public void MissionTabListsThePhasesMissionsAndARowTapSelectsIt()
	{
		// Phase 1 lists missions 16 to 31, so row index i holds mission 16 + i. With this setup,
		// row 1 (mission 17) is highlighted as selected, row 2 (mission 18) shows the done check,
		// and "Mission Item#4" (row 3) selects mission 19.
		PlayerData.Instance.points = 500;
		PlayerData.Instance.missionSelected = 17;
		PlayerData.Instance.setMissionCompleted(18);
		Load("MainMenu");
		Tap(Main + "Missions");
		Assert.True(Shown("UI Root/Missions/Tab 2/Selected") && !Shown("UI Root/Missions/Tab 1/Selected"));
		UIGrid grid = Find<UIGrid>("UI Root/Missions/Grid");
		CircuitMissionItem[] rows = grid.GetChildList().Select(t => t.GetComponent<CircuitMissionItem>()).ToArray();
		Mission[] missions = Missions.Instance.getMissionsForPhase(1, 0).ToArray();
		Assert.Equal(16, rows.Length);
		for (int i = 0; i < rows.Length; i++)
		{
			Assert.Equal(missions[i].title, rows[i].titleLabel.text);
			// Each row shows the available label when the mission's required level is at most the
			// 500 points set above, and the unavailable label otherwise.
			Assert.Equal(missions[i].levelRequired <= 500, rows[i].levelAvailableLabel.gameObject.activeSelf);
			Assert.Equal(missions[i].levelRequired > 500, rows[i].levelUnavailableLabel.gameObject.activeSelf);
			Assert.Equal(missions[i].type == Mission.Type.Duel, rows[i].duelTexture.gameObject.activeSelf);
			Assert.Equal(missions[i].type == Mission.Type.Chrono, rows[i].chronoTexture.gameObject.activeSelf);
			Assert.Equal(i == 2, rows[i].checkDoneTexture.gameObject.activeSelf);
			Assert.Equal(i == 1, rows[i].selectedBackground.gameObject.activeSelf);
		}
		// Rows 3 and 5 fall on opposite sides of the 500 threshold, which proves the grid really
		// contains both layouts.
		Assert.True(rows[3].levelAvailableLabel.gameObject.activeSelf && rows[5].levelUnavailableLabel.gameObject.activeSelf);
		Tap("UI Root/Missions/Grid/Mission Item#4");
		Assert.Equal(19, PlayerData.Instance.missionSelected);
		// After the tap only row 3 is highlighted, so the earlier highlight on row 1 has been
		// cleared.
		Assert.Equal(Enumerable.Range(0, 16).Select(i => i == 3), rows.Select(r => r.selectedBackground.gameObject.activeSelf));
		Tap("UI Root/Missions/Tab 1");
		Assert.True(Shown("UI Root/Missions/Tab 1/Selected") && !Shown("UI Root/Missions/Tab 2/Selected"));
		// Switching to tab 1 rebuilds the same grid with the phase 0 missions.
		Assert.Equal(Missions.Instance.getMissionsForPhase(0, 0).Select(m => m.title), grid.GetChildList().Select(t => t.GetComponent<CircuitMissionItem>().titleLabel.text));
	}

	[Fact]
	public void MissionInfoInTheRaceShowsTheMissionTypePausesAndStartRunsTheCountdown()
	{
		// Mission 1 is a race-type mission. Opening its info popup sets timeScale to 0, and
		// closing it sets timeScale back to 1.
		PlayerData.Instance.missionSelected = 1;
		Load("LEVEL_0_0_0");
		Tap(Hud + "Mission Info");
		Assert.Equal(Localization.Get("GUI_MISSIONTYPE_RACE"), Text(Info + "Info"));
		Assert.Equal(0f, Time.timeScale);
		Tap(Info + "Close");
		Assert.False(Shown(Info));
		Assert.Equal(1f, Time.timeScale);
		// After 4 seconds the HUD Start button is shown. Starting from the info popup hides both
		// the popup and that button, and the AI car stays uncontrollable until about 3.5 seconds
		// of countdown have passed.
		Type("wait 4");
		Assert.True(Shown(Hud + "Start"));
		Tap(Hud + "Mission Info", Info + "Start");
		Assert.False(Shown(Info) || Shown(Hud + "Start"));
		Assert.False(Find<RCCCarControllerV2>("AICar").canControl);
		Type("wait 3.5");
		Assert.True(Find<RCCCarControllerV2>("playerCar1").canControl && Find<RCCCarControllerV2>("AICar").canControl);
		Type("wait 5");
		// A later Start, taken 5 seconds into the running race, is checked half a second
		// afterwards: the Counter 3 sprite is off and the track timer lies between 60 and 65
		// seconds.
		Tap(Hud + "Mission Info", Info + "Start");
		Type("wait 0.5");
		Assert.False(Find<UISprite>(Hud + "Counter 3").enabled);
		Assert.InRange(Find<countDownTimer>("Track/Timer").timeLeft, 60f, 65f);
	}

	[Fact]
	public void MissionInfoTextFollowsAChronoMissionAndPracticeMode()
	{
		// The default selected mission shows the chrono text. The practice-mode text appears only
		// after the popup is closed and reopened, so the popup's text follows the current state
		// when it is opened.
		Load("MainMenu");
		Tap(Main + "Mission Info");
		Assert.Equal(Localization.Get("GUI_MISSIONTYPE_CHRONO"), Text(Info + "Info"));
		PlayerData.Instance.practiceMode = true;
		Tap(Info + "Close", Main + "Mission Info");
		Assert.Equal(Localization.Get("GUI_PRACTICE"), Text(Info + "Info"));
	}

	[Fact]
	public void LockedCarRowOpensTheUnlockPopupAndBuyingWithCoinsUnlocksIt()
	{
		// The player starts with 2000 coins and Play Services enabled. Buying the second car
		// leaves 700 coins, so that car costs 1300. The car's row is index 1, which is also the
		// index used in the analytics event, and the purchase awards 200 points, which are
		// reported to the points leaderboard.
		PlayerData.Instance.coins = 2000;
		PlayerData.Instance.GPGSEnabled = true;
		Load("MainMenu");
		Tap(Main + "Cars");
		Assert.True(Shown("UI Root/Cars/Car 2/Lock") && Shown("UI Root/Cars/Car 1/Selected"));
		Tap("UI Root/Cars/Car 2");
		Assert.True(Shown(Unlock + "Unlock Car Title") && Shown(Unlock + "Enough Coins") && Shown(Unlock + "Buy With Coins") && Shown(Unlock + "Unlock Everything"));
		Assert.False(Shown(Unlock + "Not Enough Coins") || Shown(Unlock + "Unlock Everything Single") || Shown(Unlock + "Special Offer Title"));
		Tap(Unlock + "Buy With Coins");
		Assert.Equal(700, PlayerData.Instance.coins);
		Assert.True(PlayerData.Instance.isCarUnlocked(1));
		Assert.Equal(200, PlayerData.Instance.points);
		Assert.False(Shown("UI Root/Cars/Car 2/Lock") || Shown(Unlock));
		Assert.True(Logged("AndroidGoogleAnalytics.SendEvent GamePlay / UnlockCar / 1"));
		Assert.Equal(200, Social.reportedScores["leaderboard_points"]);
	}

	[Fact]
	public void UnlockPopupCircuitWithJustEnoughOrTooFewCoinsAndTheSpecialOfferGoToTheirLayouts()
	{
		// Exactly 500 coins is enough for circuit 2 and leaves 0. The second tap on Circuit 2 then
		// selects it instead of reopening the popup.
		PlayerData.Instance.coins = 500;
		Load("MainMenu");
		Tap(Main + "Circuits");
		Assert.True(Shown(Circuits + "Circuit 2/Lock") && Shown(Circuits + "Circuit 1/Selected"));
		Tap(Circuits + "Circuit 2");
		Assert.True(Shown(Unlock + "Unlock Circuit Title") && Shown(Unlock + "Buy With Coins"));
		Tap(Unlock + "Buy With Coins", Circuits + "Circuit 2");
		Assert.Equal(0, PlayerData.Instance.coins);
		Assert.True(Logged("AndroidGoogleAnalytics.SendEvent GamePlay / UnlockTrack / 1"));
		Assert.False(Shown(Circuits + "Circuit 2/Lock") || Shown(Unlock));
		Assert.True(Shown(Circuits + "Circuit 2/Selected") && !Shown(Circuits + "Circuit 1/Selected"));
		// With 0 coins, circuit 3 opens the not-enough-coins layout with the single
		// unlock-everything button instead of the buy button.
		Tap(Circuits + "Circuit 3");
		Assert.True(Shown(Unlock + "Not Enough Coins") && Shown(Unlock + "Unlock Everything Single"));
		Assert.False(Shown(Unlock + "Buy With Coins") || Shown(Unlock + "Enough Coins"));
		// Opened from the main menu's Special Offer, the popup uses its own title and text and
		// hides the circuit and coin parts. Tapping unlock-everything only logs a purchase request
		// for unlockAllSKU, because no approval is queued.
		Tap(Unlock + "Close", Circuits + "Back", Main + "Special Offer");
		Assert.True(Shown(Unlock + "Special Offer Title") && Shown(Unlock + "Special Offer Text") && Shown(Unlock + "Unlock Everything Single"));
		Assert.False(Shown(Unlock + "Unlock Circuit Title") || Shown(Unlock + "Not Enough Coins") || Shown(Unlock + "Buy With Coins"));
		Tap(Unlock + "Unlock Everything Single");
		Assert.True(Logged("AndroidInAppPurchaseManager.Purchase " + IAPController_OLD.Instance.unlockAllSKU));
	}

	[Fact]
	public void ApprovedPurchasesUnlockEverythingAndAddCoins()
	{
		Load("MainMenu");
		Assert.True(Logged("LISTADO DE PRODUCTOS RECUPERADO"));
		// ApproveNextPurchase must come before the tap, because the purchase is decided during
		// that tap.
		AndroidInAppPurchaseManager.Instance.ApproveNextPurchase();
		Tap(Main + "Special Offer", Unlock + "Unlock Everything Single");
		Assert.True(PlayerData.Instance.unlockAllPurchased);
		// Unlocking everything unlocks all 16 cars and 5 tracks, brings points to 1600 and removes
		// both the popup and the Special Offer button.
		Assert.True(Enumerable.Range(0, 16).All(PlayerData.Instance.isCarUnlocked));
		Assert.Equal(5, Find<QueryTracks>(Main + "Leaderboard").numberOfTracksPurchased());
		Assert.Equal(1600, PlayerData.Instance.points);
		Assert.False(Shown(Unlock) || Shown(Main + "Special Offer"));
		// After the simulated second launch, the saved prefs still hide Special Offer.
		Restart();
		Load("MainMenu");
		Assert.False(Shown(Main + "Special Offer"));
		Load("MainMenu");
		Tap(Main + "More Coins", Coins + "Free Or Buy/Buy Coins");
		AndroidInAppPurchaseManager.Instance.ApproveNextPurchase();
		Tap(Coins + "Buy/Scroll View/Grid/Buy Coins Item");
		// A coin pack adds 2500 coins. Afterwards the inventory does not list the pack as
		// purchased and its button is enabled again, so it can be bought repeatedly.
		Assert.Equal(2500, PlayerData.Instance.coins);
		Assert.False(AndroidInAppPurchaseManager.Instance.Inventory.IsProductPurchased(Find<IAPController_OLD>("UI Root/IAP").coins2500SKU));
		Assert.True(Find<UIButton>(Coins + "Buy/Scroll View/Grid/Buy Coins Item").isEnabled);
	}

	[Fact]
	public void UnpaidPurchaseFailsAndReenablesTheItemsAndABoughtUnlockAllIsRestoredAtTheNextStart()
	{
		Load("MainMenu");
		// Without an approval the store fails the purchase: coins stay at 0 and every pack button
		// in the grid is re-enabled.
		Tap(Main + "More Coins", Coins + "Free Or Buy/Buy Coins", Coins + "Buy/Scroll View/Grid/Buy Coins Item");
		Assert.True(Logged("COMPRA FALLIDA"));
		Assert.Equal(0, PlayerData.Instance.coins);
		Assert.True(Find<UIGrid>(Coins + "Buy/Scroll View/Grid").GetChildList().All(t => t.GetComponent<UIButton>().isEnabled));
		Tap(Coins + "Close", Main + "Special Offer", Unlock + "Unlock Everything Single");
		// A failed unlock-everything purchase leaves the flag unset and the popup open.
		Assert.False(PlayerData.Instance.unlockAllPurchased);
		Assert.True(Shown(Unlock));
		AndroidInAppPurchaseManager.Instance.ApproveNextPurchase();
		Tap(Unlock + "Unlock Everything Single");
		// Deleting PlayerPrefs removes the saved unlocks, as the check on car 15 shows. The reload
		// then restores them from the store's record of the approved purchase.
		PlayerPrefs.DeleteAll(); // the save is lost; the store keeps the purchase
		Assert.False(PlayerData.Instance.isCarUnlocked(15));
		Type("load MainMenu");
		Assert.True(PlayerData.Instance.unlockAllPurchased && PlayerData.Instance.isCarUnlocked(15));
		Assert.False(Shown(Main + "Special Offer"));
	}

	[Fact]
	public void MoreCoinsSwitchesWindowsPaysTheVideoAndListsGamesAndCoinPacks()
	{
		// The first window only offers the free and buy choices. Each choice replaces that window
		// with its own panel.
		Load("MainMenu");
		Tap(Main + "More Coins");
		Assert.True(Shown(Coins + "Free Or Buy"));
		Assert.False(Shown(Coins + "Free") || Shown(Coins + "Install") || Shown(Coins + "Buy"));
		Tap(Coins + "Free Or Buy/Free Coins");
		Assert.False(Shown(Coins + "Free Or Buy"));
		Assert.Equal("x100", Text(Coins + "Free/Video Reward"));
		Tap(Coins + "Free/Watch Video");
		Assert.Equal(100, PlayerData.Instance.coins);
		Assert.True(Logged("AndroidGoogleAnalytics.SendEvent Main Menu / Rewarded Video / rewarded-video"));
		// The install list is reached a second time through Close and the full chain of choices,
		// which shows that the reopened popup again starts at the choice window.
		Tap(Coins + "Free/Install Games", Coins + "Close", Main + "More Coins", Coins + "Free Or Buy/Free Coins", Coins + "Free/Install Games");
		Assert.False(Shown(Coins + "Free"));
		Assert.Equal(new[] { "Rally Heroes", "Kart Party" }, Find<UIGrid>(Coins + "Install/Scroll View/Grid").GetChildList().Select(t => t.GetComponent<InstallGameItem>().titleLabel.text));
		Tap(Coins + "Close", Main + "More Coins", Coins + "Free Or Buy/Buy Coins");
		// The buy grid lists six coin packs in ascending order of coins.
		Assert.Equal(new[] { "2500", "10000", "25000", "50000", "100000", "500000" }, Find<UIGrid>(Coins + "Buy/Scroll View/Grid").GetChildList().Select(t => t.GetComponent<BuyCoinsItem>().coinsLabel.text));
	}

	[Fact]
	public void InstallListAsksTheServerWithAppIdAndPlatformAndStaysEmptyWhenItAnswersNothing()
	{
		// Pointing the web root at the empty test folder means the server request finds no file,
		// so the install grid is built from an empty answer.
		Host.WebRoot = folder;
		Load("MainMenu");
		Assert.True(Logged("WWW: http://api.rewards.example/gamesRewarded/getRewardedGames.php?appId=com.example.racer&platform=android"));
		Tap(Main + "More Coins", Coins + "Free Or Buy/Free Coins", Coins + "Free/Install Games");
		Assert.Empty(Find<UIGrid>(Coins + "Install/Scroll View/Grid").GetChildList());
	}

	[Fact]
	public void InstallGameTapTracksOpensTheLinkAndRewardsTheFirstTimeOnly()
	{
		Load("MainMenu");
		string game = Coins + "Install/Scroll View/Grid/Install Game Item";
		Tap(Main + "More Coins", Coins + "Free Or Buy/Free Coins", Coins + "Free/Install Games", game);
		// This is the tracking request that each tap on the game sends.
		const string track = "WWW: http://api.rewards.example/gamesRewarded/trackRewardedGames.php?appIdFrom=com.example.racer&appIdTo=com.example.rally&platform=android&click=1";
		Assert.Equal(1, Lines(track));
		Assert.True(Logged("OpenURL: http://store.example.com/rally"));
		Assert.True(Logged("AndroidGoogleAnalytics.SendEvent Main Menu / Game Install Click / com.example.rally"));
		Assert.Equal(100, PlayerData.Instance.coins);
		Assert.True(Shown(Reward));
		// A second tap sends a second tracking request and opens nothing new: the coins stay at
		// 100 and the reward popup does not return, so the reward is paid only the first time.
		Tap(Reward + "OK", game);
		Assert.Equal(2, Lines(track));
		Assert.Equal(100, PlayerData.Instance.coins);
		Assert.False(Shown(Reward));
	}

	[Fact]
	public void RateUsShowsTheRewardAddsItMarksRatedAndOpensTheStore()
	{
		Load("MainMenu");
		// The settings object is added before the reload so that the reloaded menu finds it.
		// Rating pays the 200 shown, sets the rated flag and closes the popup.
		new GameObject("Game Settings").AddComponent<GameSettings>(); // settings that the scene holds
		Type("load MainMenu");
		Tap(Main + "Rate Us");
		Assert.Equal("x200", Text("UI Root/Rate Us/Popup/Reward"));
		Tap("UI Root/Rate Us/Popup/Rate");
		Assert.Equal(200, PlayerData.Instance.coins);
		Assert.True(PlayerData.Instance.rated);
		Assert.True(Logged("OpenURL: https://store.example.com/android/rate"));
		Assert.False(Shown("UI Root/Rate Us/Popup"));
	}

	[Fact]
	public void SettingsKeepTheVolumeSwitchNotificationsVoteMailAndToggleThePlayServices()
	{
		Load("MainMenu");
		Tap(Main + "Settings");
		Assert.Equal(1f, Find<UISlider>(Settings + "Volume").value);
		// "path|method|arg" passes 0.25 to the slider handler, which sets the listener volume.
		// Tapping Notifications Yes flips the toggle and logs the removal request.
		Type("UI Root/Settings|OnSliderVolumeChange|0.25", Settings + "Notifications Yes|OnClick");
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.True(Shown(Settings + "Notifications No") && !Shown(Settings + "Notifications Yes"));
		Assert.True(Logged("OpenURL: http://games.example/android/removeUser.php?userId=USER_ID_PLACEHOLDER"));
		Tap(Settings + "Notifications No", Settings + "Vote", Settings + "Support");
		Assert.True(Shown(Settings + "Notifications Yes") && !Shown(Settings + "Notifications No"));
		Assert.True(Logged("OpenURL: https://store.example.com/android/rate"));
		Assert.True(Logged("OpenURL: mailto:support@example.com?subject="));
		// Voting and mailing support pay no coins here.
		Assert.Equal(0, PlayerData.Instance.coins);
		// With Play Services off, the leaderboard button and player info are hidden. Turning the
		// setting on shows them.
		Assert.False(Shown(Main + "Leaderboard/Button") || Shown(Main + "Player Info"));
		Tap(Settings + "Play Services");
		Assert.True(PlayerData.Instance.GPGSEnabled);
		Assert.True(Shown(Settings + "Play Services/Enabled") && !Shown(Settings + "Play Services/Disabled"));
		Assert.True(Shown(Main + "Leaderboard/Button") && Shown(Main + "Player Info"));
		// After the second launch, the volume of 0.25 and the enabled Play Services come back from
		// the kept PlayerPrefs file. Turning the setting off again hides both items.
		Restart();
		Load("MainMenu");
		Tap(Main + "Settings");
		Assert.Equal(0.25f, Find<UISlider>(Settings + "Volume").value);
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.True(Shown(Main + "Leaderboard/Button"));
		Tap(Settings + "Play Services");
		Assert.True(Shown(Settings + "Play Services/Disabled"));
		Assert.False(Shown(Main + "Leaderboard/Button") || Shown(Main + "Player Info") || Shown(Settings + "Play Services/Enabled"));
	}

	[Fact]
	public void WatchVideoPopupPaysACompletedVideoAndShowsTheRewardPair()
	{
		Load("LEVEL_0_0_0");
		const string video = "UI Root/Watch Video/Popup/";
		Assert.False(Shown(video));
		// The AI car crossing both triggers first ends the race, which brings up the stats popup
		// with its Watch Video button.
		Type("Track/Finish Line|OnTriggerEnter|AICar", "Track/Finish Game|OnTriggerEnter|AICar");
		Tap(Stats + "Watch Video");
		// The popup starts in its watch layout. Completing the video pays 100 coins and swaps it
		// to the reward layout with OK, which then closes it.
		Assert.True(Shown(video + "Watch Video Text") && Shown(video + "Watch Video"));
		Assert.False(Shown(video + "Reward Text") || Shown(video + "OK"));
		Tap(video + "Watch Video");
		Assert.Equal(100, PlayerData.Instance.coins);
		Assert.True(Logged("AndroidGoogleAnalytics.SendEvent GamePlay / Rewarded Video / rewarded-video"));
		Assert.True(Shown(video + "Reward Text") && Shown(video + "OK"));
		Assert.False(Shown(video + "Watch Video Text") || Shown(video + "Watch Video"));
		Tap(video + "OK");
		Assert.False(Shown(video));
	}

	[Fact]
	public void RewardPopupShowsOnARewardAndHidesOnOk()
	{
		Load("MainMenu");
		Assert.False(Shown(Reward));
		Tap(Main + "More Coins", Coins + "Free Or Buy/Free Coins", Coins + "Free/Watch Video");
		// The reward popup shows the amount of coins the video paid.
		Assert.Equal("You won 100 coins!", Text(Reward + "Text"));
		Tap(Reward + "OK");
		Assert.False(Shown(Reward));
	}

	[Fact]
	public void RaceQueuesTheMessageAndTheMenuShowsPresentationThenProgressThenIt()
	{
		// Missions 0 to 3 are done and mission 4 is selected. Winning and then continuing from
		// History queues four presentation pages, then progress page 1, then an upgrade-car
		// message, shown one per Button 1 tap.
		for (int i = 0; i < 4; i++) PlayerData.Instance.setMissionCompleted(i);
		PlayerData.Instance.missionSelected = 4;
		Load("LEVEL_0_0_0");
		Type("Track/Finish Line|OnTriggerEnter|playerCar1", "Track/Finish Game|OnTriggerEnter|playerCar1", Stats + "History/Continue|OnClick");
		for (int page = 1; page <= 4; page++)
		{
			Assert.Equal(Localization.Get("GUI_PRESENTATION_" + page), Text(Msg + "Text"));
			Tap(Msg + "Button 1");
		}
		Assert.Equal(Localization.Get("GUI_PROGRESS_1"), Text(Msg + "Text"));
		Tap(Msg + "Button 1");
		Assert.Contains(Text(Msg + "Text"), Texts("GUI_UPGRADECAR_", 6));
		Assert.Equal(Localization.Get("GUI_UPGRADECAR"), Text(Msg + "Button 2/Label"));
		// The upgrade-car button, tapped while the Cars panel is open, returns to Main, closes the
		// message and selects the car at index 1, which the Cars panel then marks as Car 2.
		Tap(Main + "Cars", Msg + "Button 2");
		Assert.True(Shown("UI Root/Main") && !Shown("UI Root/Cars") && !Shown(Msg));
		Assert.Equal(1, PlayerData.Instance.carSelected);
		Tap(Main + "Cars");
		Assert.True(Shown("UI Root/Cars/Car 2/Selected") && !Shown("UI Root/Cars/Car 1/Selected"));
	}

	/// <summary>The queue left for the menu after a race, with missions 0..done-1 done before it.</summary>
	Tuple<int, int> Decide(bool won, bool history, int done, int points)
	{
		// Restart and DeleteAll clear both the statics and the saved prefs, so every call decides
		// from only the missions and points given. With done at 0, Math.Max passes mission 0.
		Restart();
		PlayerPrefs.DeleteAll();
		for (int i = 0; i < done; i++) PlayerData.Instance.setMissionCompleted(i);
		PlayerData.Instance.points = points;
		Load("MainMenu");
		MessagePopupController.Instance.decidePopupOnEndRace(won, history, Missions.Instance.getMission(Math.Max(done - 1, 0)));
		return Tuple.Create(PlayerPrefs.GetInt("POPUP_TO_SHOW"), PlayerPrefs.GetInt("POPUP_PROGRESS_TO_SHOW"));
	}

	[Fact]
	public void EndOfRaceQueuesLossUpgradeUpgradeCarOrVictoryByTheNextMissionAndProgressAtEachLevelEnd()
	{
		// Each pair holds the queued message kind and the progress page. For example, a loss
		// queues 100 with no progress, and a win whose next mission needs more points than the
		// player has queues 1000.
		Assert.Equal(Tuple.Create(100, 0), Decide(false, true, 1, 100));
		Assert.Equal(Tuple.Create(1000, 0), Decide(true, true, 1, 100)); // next mission 120 > 100 points
		Assert.Equal(Tuple.Create(1001, 1), Decide(true, true, 5, 100)); // 180 done, next 200: a new car
		Assert.Equal(Tuple.Create(10, 3), Decide(true, true, 15, 400)); // 380 done, next 400 reached
		// When history is false, no progress page is queued.
		Assert.Equal(0, Decide(true, false, 0, 100).Item2);
		// With history false, the message is drawn at random. 400 draws from a reset key collect
		// every value the draw can produce.
		int[] quick = Enumerable.Range(0, 400).Select(i =>
		{
			PlayerPrefs.SetInt("POPUP_TO_SHOW", 0);
			MessagePopupController.Instance.decidePopupOnEndRace(true, false, Missions.Instance.getMission(0));
			return PlayerPrefs.GetInt("POPUP_TO_SHOW");
		}).Distinct().OrderBy(q => q).ToArray();
		Assert.Equal(new[] { 0, 10000, 100000 }, quick); // a suggestion or a tip, by chance
	}

	[Fact]
	public void UpgradePopupsSecondButtonGoesBackWithoutChangingTheCarAndAShownMessageIsNotShownAgain()
	{
		// With 200 points and missions 0 to 5 done, a win on mission 5 queues an upgrade message.
		// Its second button, tapped from Circuits, returns to Main and leaves carSelected at 0.
		PlayerData.Instance.points = 200;
		for (int i = 0; i < 6; i++) PlayerData.Instance.setMissionCompleted(i);
		Load("MainMenu");
		Assert.False(Shown(Msg));
		MessagePopupController.Instance.decidePopupOnEndRace(true, true, Missions.Instance.getMission(5));
		Type("load MainMenu");
		Assert.Contains(Text(Msg + "Text"), Texts("GUI_UPGRADE_", 6));
		Assert.Equal(Localization.Get("GUI_UPGRADE"), Text(Msg + "Button 2/Label"));
		Tap(Main + "Circuits", Msg + "Button 2");
		Assert.True(Shown("UI Root/Main") && !Shown("UI Root/Circuits") && !Shown(Msg));
		Assert.Equal(0, PlayerData.Instance.carSelected);
		// A loss queues a loss message with no second button. After Button 1 dismisses it, the
		// next load shows no message, so a message is shown only once.
		MessagePopupController.Instance.decidePopupOnEndRace(false, true, Missions.Instance.getMission(6));
		Type("load MainMenu");
		Assert.Contains(Text(Msg + "Text"), Texts("GUI_LOSS_", 6));
		Assert.False(Shown(Msg + "Button 2"));
		Tap(Msg + "Button 1");
		Type("load MainMenu");
		Assert.False(Shown(Msg));
	}

	[Fact]
	public void GenericPopupOkCancelLayoutRunsTheTappedDelegateAndHides()
	{
		Load("MainMenu");
		Assert.False(Shown("UI Root/Panel - Popup"));
		int ok = 0, cancel = 0;
		// Both delegates count their own calls, so the check can tell which button ran.
		CL.PopupController.popup.showPopupOkCancel("Quit?", "Leave the race", "Yes", "No", new EventDelegate(() => ok++), new EventDelegate(() => cancel++));
		Assert.Equal(new[] { "Quit?", "Leave the race", "Yes", "No" }, new[] { "Label - Title", "Label - Text", "Texture - Ok Button/Label", "Texture - Cancel Button/Label" }.Select(p => Text(Window + p)));
		// The ok-cancel layout hides both single buttons. Cancel runs only its own delegate and
		// hides the whole panel.
		Assert.False(Shown(Window + "Texture - Ok Single") || Shown(Window + "Texture - Cancel Single"));
		Tap(Window + "Texture - Cancel Button");
		Assert.Equal(Tuple.Create(0, 1), Tuple.Create(ok, cancel));
		Assert.False(Shown("UI Root/Panel - Popup"));
	}

	[Fact]
	public void GenericPopupSingleLayoutsShowOnlyTheirButtonAndATapWithoutDelegateOnlyHides()
	{
		Load("MainMenu");
		int ok = 0, cancel = 0;
		// Each single layout shows only its own button and runs that button's delegate.
		CL.PopupController.popup.showPopupOkSingle("Saved", "Done", "Fine", new EventDelegate(() => ok++));
		Assert.Equal("Fine", Text(Window + "Texture - Ok Single/Label"));
		Assert.False(Shown(Window + "Texture - Ok Button") || Shown(Window + "Texture - Cancel Button") || Shown(Window + "Texture - Cancel Single"));
		Tap(Window + "Texture - Ok Single");
		Assert.Equal(1, ok);
		CL.PopupController.popup.showPopupCancelSingle("Error", "No network", "Back", new EventDelegate(() => cancel++));
		Assert.Equal("Back", Text(Window + "Texture - Cancel Single/Label"));
		Assert.False(Shown(Window + "Texture - Ok Single") || Shown(Window + "Texture - Ok Button"));
		Tap(Window + "Texture - Cancel Single");
		Assert.Equal(Tuple.Create(1, 1), Tuple.Create(ok, cancel));
		// With null delegates, a tap only hides the panel and neither counter changes.
		CL.PopupController.popup.showPopupOkCancel("Quit?", "Leave", "Yes", "No", null, null);
		Tap(Window + "Texture - Ok Button");
		Assert.False(Shown("UI Root/Panel - Popup"));
		Assert.Equal(Tuple.Create(1, 1), Tuple.Create(ok, cancel));
	}

	[Fact]
	public void LeaderboardTapSignsInAndReportsOnTheTracksBoardAndAchievementsHideTheBadge()
	{
		// The third circuit (index 2) is unlocked and selected, then the menu reloads. The
		// leaderboard tap signs in, reports the 300 points on that track's board and shows the
		// board. Achievements then hides the badge.
		PlayerData.Instance.GPGSEnabled = true;
		PlayerData.Instance.setTrackUnlocked(2);
		PlayerData.Instance.points = 300;
		Load("MainMenu");
		Tap(Main + "Circuits", Circuits + "Circuit 3");
		Type("load MainMenu");
		Tap(Main + "Leaderboard/Button");
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(300, Social.reportedScores["leaderboard_track3"]);
		Assert.True(Logged("Social.ShowLeaderboardUI"));
		Tap(Main + "Achievements");
		Assert.False(Shown(Main + "Badge"));
		Assert.True(Logged("Social.ShowAchievementsUI"));
	}

	[Fact]
	public void LeaderboardReportsOnlyWhenSignedInAndATapWhenSignedInOnlyShowsTheBoard()
	{
		PlayerData.Instance.GPGSEnabled = true;
		Load("MainMenu");
		GameCenterSelection board = Find<GameCenterSelection>(Main + "Leaderboard");
		// AutoReportInfo is called before sign-in, so it reports nothing. A signed-out
		// Achievements tap shows no UI and keeps the badge.
		board.AutoReportInfo(); // called by no tap
		Tap(Main + "Achievements");
		Assert.Equal(0, Lines("Social.ReportScore"));
		Assert.True(Shown(Main + "Badge"));
		Assert.False(Logged("Social.ShowAchievementsUI"));
		// The first tap signs in and reports once. The second tap only shows the board, which
		// leaves 1 report and 2 shows.
		Tap(Main + "Leaderboard/Button", Main + "Leaderboard/Button");
		Assert.Equal(1, Lines("Social.ReportScore 100 on leaderboard_track1"));
		Assert.Equal(2, Lines("Social.ShowLeaderboardUI"));
		// Once signed in, AutoReportInfo reports again, bringing the count to 2.
		board.AutoReportInfo();
		Assert.Equal(2, Lines("Social.ReportScore 100 on leaderboard_track1"));
	}

	[Fact]
	public void EscapeOpensTheExitPopupNoClosesItAndYesQuitsOnTheNextOnGUI()
	{
		Load("MainMenu");
		Type("key Escape");
		Assert.True(Shown("UI Root/Exit Popup/Popup"));
		Tap("UI Root/Exit Popup/Popup/No");
		Assert.False(Shown("UI Root/Exit Popup/Popup"));
		Type("key Escape");
		Assert.True(Shown("UI Root/Exit Popup/Popup"));
		Assert.False(Host.QuitRequested);
		// The message is sent directly, so the quit request appears only after a frame runs.
		GameObject.Find("/UI Root/Exit Popup/Popup/Yes").SendMessage("OnClick"); // the tap, before its frame runs
		Assert.False(Host.QuitRequested);
		Type("wait 0.01");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void RaceTapLoadsTheRaceLevelAtTheEndOfTheFrame()
	{
		Load("MainMenu");
		// A direct OnClick only schedules the load. The level changes during the next frame, and
		// the new level has the race controller and no main menu.
		GameObject.Find("/UI Root/Main/Race").SendMessage("OnClick"); // the tap, before its frame runs
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Type("wait 0.01");
		Assert.Equal("LEVEL_0_0_0", Application.loadedLevelName);
		Assert.NotNull(Find<ParallelRaceController>("Race"));
		Assert.False(Shown("UI Root/Main"));
	}
}
