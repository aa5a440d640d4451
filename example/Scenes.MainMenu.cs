// The start's main menu: the menu screens (cars, circuits, missions), the popups it opens and the
// platform services it talks to.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Builds the menu scene under one UI root named "UI Root". Each Popup call adds a
		/// controller object under that root and a child named "Popup" under it. The popup's labels
		/// and buttons hang from that child, so a tap is typed as a path such as "UI Root/Unlock
		/// Popup/Popup/Close|OnClick".
		/// </summary>
		static void MainMenu()
		{
			Cam(null, "Main Camera", "MainCamera");
			Obj("Common").AddComponent<DorteVikCommon>().appId = "com.example.racer";
			GameObject ui = UIRoot();
			// AddComponent returns the AudioSource, and its gameObject is the "Sound" object
			// itself, so both components sit on that one object.
			Obj("Sound", ui).AddComponent<AudioSource>().gameObject.AddComponent<GUISoundController>();
			// The IAP controller is kept in a local because MoreCoins reads its six SKU fields
			// when it fills the coins popup.
			IAPController_OLD iap = Obj("IAP", ui).AddComponent<IAPController_OLD>();
			Obj("Messages", ui).AddComponent<MessagePopupController>();
			// This out variable is shared. Each Popup call overwrites it with that popup's child,
			// so the lines after a call build into the popup just made.
			GameObject popup;

			UnlockPopupController unlock = Popup<UnlockPopupController>(ui, "Unlock Popup", out popup);
			unlock.unlockCarTitle = Label(popup, "Unlock Car Title", "Unlock this car");
			unlock.unlockCircuitTitle = Label(popup, "Unlock Circuit Title", "Unlock this circuit");
			unlock.specialOfferTitle = Label(popup, "Special Offer Title", "Special offer");
			unlock.enoughCoinsTextLabel = Label(popup, "Enough Coins", "Buy it with your coins?");
			unlock.notEnoughCoinsTextLabel = Label(popup, "Not Enough Coins", "You need more coins");
			unlock.specialOfferTextLabel = Label(popup, "Special Offer Text", "Unlock every car and circuit");
			// Each button names its handler as a string on the given controller, and NGUI's
			// EventDelegate resolves it by name at runtime. A renamed handler is therefore not
			// caught by the compiler.
			unlock.buyWithCoinsButton = Button(popup, "Buy With Coins", unlock, "onBuyWithCoinsClick");
			unlock.unlockEverythingButton = Button(popup, "Unlock Everything", unlock, "onUnlockEverythingClick");
			// Both unlock-everything buttons call the same handler; only the field that holds them
			// differs.
			unlock.unlockEverythingSingleButton = Button(popup, "Unlock Everything Single", unlock, "onUnlockEverythingClick");
			// Close is wired to its handler but stored in no field.
			Button(popup, "Close", unlock, "onCloseClick");

			// The controller object and its child are both named "Popup", so this popup's close
			// button is at "UI Root/Popup/Popup/Close".
			PopupController message = Popup<PopupController>(ui, "Popup", out popup);
			message.titleLabel = Label(popup, "Title");
			message.textLabel = Label(popup, "Text");
			message.button1 = Button(popup, "Button 1", message, "onButton1Tap");
			// Each button's caption is a "Label" child of the button object, so it is listed one
			// level under the button.
			message.button1Label = Label(message.button1.gameObject, "Label");
			message.button2 = Button(popup, "Button 2", message, "onButton2Tap");
			message.button2Label = Label(message.button2.gameObject, "Label");
			message.closeButton = Button(popup, "Close", message, "onCloseTap");

			// Child paths as CL.PopupController looks them up; it starts hidden.
			GameObject panel = Obj("Panel - Popup", ui, null, false);
			// The panel is inactive, and the show listing skips an inactive object together with
			// its whole subtree, so none of these children are listed. A typed path still reaches
			// them, because the path lookup walks hidden objects too.
			CL.PopupController generic = panel.AddComponent<CL.PopupController>();
			// The window's name has two spaces after the dash. It has to stay exactly so for the
			// name lookups to match.
			GameObject window = Obj("Texture -  Window", Obj("GameObject - Window", panel));
			window.AddComponent<Animation>();
			Label(window, "Label - Title");
			Label(window, "Label - Text");
			// Each pair is a button name and the handler it calls on the generic controller. All
			// four buttons also get a "Label" child for their caption.
			foreach (string[] b in new[] { new[] { "Texture - Ok Button", "onOkButtonClick" }, new[] { "Texture - Cancel Button", "onCancelButtonClick" },
				new[] { "Texture - Ok Single", "onOkSingleButtonClick" }, new[] { "Texture - Cancel Single", "onCancelSingleButtonClick" } })
				Label(Button(window, b[0], generic, b[1]).gameObject, "Label");

			SettingsController settings = Popup<SettingsController>(ui, "Settings", out popup);
			settings.volumeSlider = Add<UISlider>(popup, "Volume");
			// The slider reports a change by sending functionName to eventReceiver. Both must
			// point at the settings object, and the name must match its handler.
			settings.volumeSlider.eventReceiver = settings.gameObject;
			settings.volumeSlider.functionName = "OnSliderVolumeChange";
			settings.notificationsYesButton = Button(popup, "Notifications Yes", settings, "disableNotifications");
			settings.notificationsNoButton = Button(popup, "Notifications No", settings, "enableNotifications");
			// The No button starts inactive, so only Yes of the notifications pair is visible and
			// listed at first.
			settings.notificationsNoButton.gameObject.SetActive(false);
			settings.voteButton = Button(popup, "Vote", settings, "onVoteClick");
			settings.supportButton = Button(popup, "Support", settings, "onSupportClick");
			// The Play Services button's object is kept so that the Enabled and Disabled sprites
			// become its children.
			GameObject services = Button(popup, "Play Services", settings, "onPlayServicesClick").gameObject;
			settings.servicesEnabled = Add<UISprite>(services, "Enabled");
			settings.servicesDisabled = Add<UISprite>(services, "Disabled");
			Button(popup, "Close", settings, "onCloseClick");

			RateUsPopupController rateUs = Popup<RateUsPopupController>(ui, "Rate Us", out popup);
			rateUs.goldRewardLabel = Label(popup, "Reward");
			Button(popup, "Rate", rateUs, "onRateUsClick");
			Button(popup, "Close", rateUs, "onCloseClick");

			RewardPopupController reward = Popup<RewardPopupController>(ui, "Reward Popup", out popup);
			Label(popup, "Text", "You won 100 coins!");
			Button(popup, "OK", reward, "hide");

			MoreCoinsPopupController moreCoins = MoreCoins(ui, iap);

			MissionInfoPopupController missionInfo = MissionInfo(ui);

			ExitPopup exit = Popup<ExitPopup>(ui, "Exit Popup", out popup);
			// The exit controller's object also carries a UIPanel, and that panel is what
			// testController receives below.
			exit.gameObject.AddComponent<UIPanel>();
			// The Yes button is made with no target because ExitApp must exist before an
			// EventDelegate can name it. The handler is wired on the next line, once the component
			// has been added.
			ExitApp quit = Button(popup, "Yes", null, null).gameObject.AddComponent<ExitApp>();
			quit.GetComponent<UIButton>().onClick.Add(new EventDelegate(quit, "onClick"));
			Button(popup, "No", exit, "closePopup");
			Obj("Controller").AddComponent<testController>().exitPopupPanel = exit.GetComponent<UIPanel>();
			// The share dialog's answer reaches this listener; the scene's callback prints it.
			Obj("Share Listener").AddComponent<AN_PlusShareListener>().AttachBuilderCallback(result => Debug.Log("Share result: " + result.IsSucceeded));

			GUIController gui = Obj("Menu", ui).AddComponent<GUIController>();
			GameObject main = Obj("Main", ui), cars = Obj("Cars", ui), circuits = Obj("Circuits", ui), missions = Obj("Missions", ui);
			// The array's indexes matter: 0 is Main, and 1 to 3 are Cars, Circuits and Missions,
			// which the loop below passes to showScreen.
			gui.screens = new[] { main, cars, circuits, missions };
			// Starting at 1 skips Main. Main gets one button per other screen, named after it, and
			// each other screen gets a Back button.
			for (int i = 1; i < gui.screens.Length; i++)
			{
				// The copy gives each delegate its own index. Capturing i would share one loop
				// variable that ends at 4, and every button would call showScreen(4). With the
				// copy, "UI Root/Main/Cars" calls showScreen(1) and "UI Root/Main/Missions" calls
				// showScreen(3).
				int screen = i;
				Button(main, gui.screens[i].name, delegate { gui.showScreen(screen); });
				Button(gui.screens[i], "Back", gui, "onBackClick");
			}
			gui.SpecialOfferButton = Button(main, "Special Offer", unlock, "showSpecialOffer");
			Button(main, "Settings", settings, "show");
			Button(main, "Rate Us", rateUs, "showPopup");
			Button(main, "More Coins", moreCoins, "show");
			Button(main, "Mission Info", missionInfo, "show");
			// More Games has a collider but no UIButton, so a typed OnClick reaches only the
			// components on that object directly.
			Obj("More Games", main).AddComponent<MoreGames>().gameObject.AddComponent<BoxCollider>();
			// The level name starts with "LEVEL_", which Scenes.Build routes to the race scene.
			Obj("Race", main).AddComponent<LoadLevelOnClickNGUISample>().levelName = "LEVEL_0_0_0";

			GameObject board = Obj("Leaderboard", main);
			board.AddComponent<QueryTracks>();
			// The leaderboard component sits on the Leaderboard object, while its achievement
			// badge is a sibling under Main.
			GameCenterSelection leaderboard = board.AddComponent<GameCenterSelection>();
			leaderboard.leaderboardID = "leaderboard_track";
			leaderboard.AchievementBadge = Obj("Badge", main);
			Button(main, "Achievements", leaderboard, "showAchievementsBoard");
			GPGSController gpgs = Obj("GPGS", ui).AddComponent<GPGSController>();
			// The GPGS controller's leaderboard button is the Leaderboard's child "Button", and
			// its tap calls the GameCenterSelection on the parent.
			gpgs.leaderboardButton = Button(board, "Button", leaderboard, "onClick");
			gpgs.playerInfoContiner = Add<UIWidget>(main, "Player Info");

			CarListController carList = cars.AddComponent<CarListController>();
			// Range(1, 16) yields 1 to 16, giving rows "Car 1" to "Car 16"; one row is reached as,
			// for example, "UI Root/Cars/Car 3".
			carList.rows = Enumerable.Range(1, 16).Select(i => Row(cars, "Car " + i)).ToArray();
			cars.AddComponent<QueryTracks>();
			CircuitListController circuitList = circuits.AddComponent<CircuitListController>();
			circuits.AddComponent<QueryTracks>();
			// Five circuit rows, "Circuit 1" to "Circuit 5", built the same way as the car rows.
			circuitList.rows = Enumerable.Range(1, 5).Select(i => Row(circuits, "Circuit " + i)).ToArray();

			CircuitMissionsController missionList = missions.AddComponent<CircuitMissionsController>();
			missionList.grid = Add<UIGrid>(missions, "Grid");
			// Tabs are numbered from 1 in their names but carry tabIndex from 0, so "Tab 1" has
			// tabIndex 0 and "Tab 4" has tabIndex 3.
			missionList.tabs = Enumerable.Range(0, 4).Select(i =>
			{
				// The tab button is made with no target and wired after CircuitMissionTab is
				// added, since the delegate needs that component as its target.
				CircuitMissionTab tab = Button(missions, "Tab " + (i + 1), null, null).gameObject.AddComponent<CircuitMissionTab>();
				tab.tabIndex = i;
				tab.selectedBackground = Add<UISprite>(tab.gameObject, "Selected");
				tab.GetComponent<UIButton>().onClick.Add(new EventDelegate(tab, "onTabClick"));
				return tab;
			}).ToArray();
			// The item is built at the scene root, not under the Missions screen, and is then
			// registered as the list's prefab under its path.
			GameObject item = Button(null, "Mission Item", null, null).gameObject;
			CircuitMissionItem mission = item.AddComponent<CircuitMissionItem>();
			mission.titleLabel = Label(item, "Title");
			mission.levelAvailableLabel = Label(item, "Level Available");
			mission.levelUnavailableLabel = Label(item, "Level Unavailable");
			mission.chronoTexture = Add<UISprite>(item, "Chrono");
			mission.raceTexture = Add<UISprite>(item, "Race");
			mission.duelTexture = Add<UISprite>(item, "Duel");
			mission.selectedBackground = Add<UISprite>(item, "Selected");
			mission.checkDoneTexture = Add<UISprite>(item, "Done");
			missionList.missionItemPrefab = Prefab("Prefabs/GUI/MissionItem", item);
		}

		/// <summary>A list row: a button with the "Lock" and "Selected" marks the lists switch.</summary>
		static GameObject Row(GameObject list, string name)
		{
			// A row gets no handler here: it is a plain collider-backed button with its two mark
			// sprites as children.
			GameObject row = Button(list, name, null, null).gameObject;
			Add<UISprite>(row, "Lock");
			Add<UISprite>(row, "Selected");
			return row;
		}

		static MoreCoinsPopupController MoreCoins(GameObject ui, IAPController_OLD iap)
		{
			GameObject popup;
			// The popup holds four UIWidget containers: Free Or Buy, Free, Install and Buy. The
			// first offers the two choices, and Install and Buy each nest a scroll view with a
			// grid inside.
			MoreCoinsPopupController coins = Popup<MoreCoinsPopupController>(ui, "More Coins", out popup);
			coins.freeOrBuyContainer = Add<UIWidget>(popup, "Free Or Buy");
			Button(coins.freeOrBuyContainer.gameObject, "Free Coins", coins, "showFreeCoinsWindow");
			Button(coins.freeOrBuyContainer.gameObject, "Buy Coins", coins, "showBuyCoinsWindow");
			coins.freeContainer = Add<UIWidget>(popup, "Free");
			coins.videoRewardLabel = Label(coins.freeContainer.gameObject, "Video Reward");
			coins.installRewardLabel = Label(coins.freeContainer.gameObject, "Install Reward");
			Button(coins.freeContainer.gameObject, "Watch Video", coins, "onWatchVideoClick");
			Button(coins.freeContainer.gameObject, "Install Games", coins, "showInstallGamesWindow");
			coins.installContainer = Add<UIWidget>(popup, "Install");
			coins.installScrollView = Add<UIScrollView>(coins.installContainer.gameObject, "Scroll View");
			coins.installGrid = Add<UIGrid>(coins.installScrollView.gameObject, "Grid");
			coins.buyContainer = Add<UIWidget>(popup, "Buy");
			coins.buyScrollView = Add<UIScrollView>(coins.buyContainer.gameObject, "Scroll View");
			coins.buyGrid = Add<UIGrid>(coins.buyScrollView.gameObject, "Grid");
			Button(popup, "Close", coins, "hide");
			// The six SKU strings are read from the IAP controller's fields when the scene is
			// built, so reassigning one of those fields later does not change this list.
			coins.SKUs = new List<string> { iap.coins2500SKU, iap.coins10000SKU, iap.coins25000SKU, iap.coins50000SKU, iap.coins100000SKU, iap.coins500000SKU };

			// Both item templates are built in the same order: the button with no target, then the
			// item component, then its handler, then the prefab registration.
			GameObject game = Button(null, "Install Game Item", null, null).gameObject;
			InstallGameItem install = game.AddComponent<InstallGameItem>();
			install.iconTexture = Add<UITexture>(game, "Icon");
			install.titleLabel = Label(game, "Title");
			install.rewardLabel = Label(game, "Reward");
			game.GetComponent<UIButton>().onClick.Add(new EventDelegate(install, "onGameClick"));
			coins.installGamePrefab = Prefab("Prefabs/GUI/InstallGameItem", game);

			GameObject buy = Button(null, "Buy Coins Item", null, null).gameObject;
			BuyCoinsItem buyItem = buy.AddComponent<BuyCoinsItem>();
			buyItem.coinsLabel = Label(buy, "Coins");
			buyItem.priceLabel = Label(buy, "Price");
			buy.GetComponent<UIButton>().onClick.Add(new EventDelegate(buyItem, "onBuyClick"));
			coins.buyItemPrefab = Prefab("Prefabs/GUI/BuyCoinsItem", buy);
			return coins;
		}
	}
}
