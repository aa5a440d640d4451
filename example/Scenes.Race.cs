// The start's race level (LEVEL_0_0_0 and the other LEVEL_ scenes): the drag strip with its HUD,
// results, mission info and watch-video popups, cameras, the timer, pickups and scenery triggers,
// and the car prefabs, registered under the Resources path (debug mode) and the bundle path.
using System.Linq;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Every LEVEL_ name builds this same level. Level first gets the loading, data and colour
		/// managers; then come the cameras, the game controller, the start markers, the track, and
		/// the race controller that receives the static camera and the markers. The HUD, the popups
		/// and the car prefabs come last.
		/// </summary>
		static void RaceLevel()
		{
			GameObject level = Obj("Level");
			level.AddComponent<LoadBundleController>();
			level.AddComponent<InitRealLevelParallelController>();
			level.AddComponent<QueryCars>();
			level.AddComponent<DataManagerController>();
			level.AddComponent<ColorManager>();
			Obj("Body Color", level).AddComponent<BodyCarColorControllerInParallel>();
			Obj("Wheels Color", level).AddComponent<WheelsColorControllerInParallel>();
			Obj("Wheels Color In Race", level).AddComponent<WheelsColorControllerInRace>();

			// Only Main Camera and Static Camera come from Cam and so carry an AudioListener.
			// Static Camera's listener is disabled below, which leaves Main Camera's as the only
			// enabled listener.
			Cam(null, "Main Camera", "MainCamera").gameObject.AddComponent<CamSmoothFollow>();
			// The car camera uses Add rather than Cam, so it has no AudioListener; the game
			// controller receives it as its RCC main camera.
			GameObject carCamera = Add<Camera>(null, "Car Camera").gameObject;
			carCamera.AddComponent<RCCCarCamera>();
			carCamera.AddComponent<BlurEffect>().enabled = false;
			carCamera.AddComponent<CameraShake>().shake = 0.5f;
			// The static camera is tagged "DuelFinishedCamera" and built with its camera,
			// listener, look-at and blur all disabled. It is then handed to the race controller as
			// its static follow camera.
			Camera still = Cam(null, "Static Camera", "DuelFinishedCamera");
			still.enabled = false;
			still.GetComponent<AudioListener>().enabled = false;
			still.gameObject.AddComponent<CamSmoothLookAt>().enabled = false;
			still.gameObject.AddComponent<BlurEffect>().enabled = false;

			GameController game = Obj("Game").AddComponent<GameController>();
			game.RCCMainCamera = carCamera;
			CameraInCarToggle inCar = game.gameObject.AddComponent<CameraInCarToggle>();
			// The index makes only the first in-car camera active: "In Car Camera 1" starts active
			// and "In Car Camera 2" inactive, both under the Game object.
			inCar.CameraInCarReference = new[] { "In Car Camera 1", "In Car Camera 2" }.Select((n, i) => Obj(n, game.gameObject, null, i == 0)).ToArray();
			foreach (GameObject camera in inCar.CameraInCarReference) camera.AddComponent<Camera>().gameObject.AddComponent<BlurEffect>().enabled = false;
			Obj("Camera Switch").AddComponent<ChangeCameraOnTouchCar>().changeCamera = inCar;

			GameObject startPlayer = Obj("Start Player"), startAI = Obj("Start AI");
			// The player starts 2 units right at z 10 and the AI 2 units left at z 12, so the AI
			// begins 4 units across and 2 ahead along z.
			startPlayer.transform.position = new Vector3(2, 0, 10);
			startAI.transform.position = new Vector3(-2, 0, 12);
			// The fixed camera is tied to the player's start marker, not to a car.
			Obj("Fixed Camera").AddComponent<CamFixTo>().Pos = startPlayer.transform;
			Track();
			ParallelRaceController race = Obj("Race").AddComponent<ParallelRaceController>();
			race.CameraStaticFollow = still;
			race.StartPlayerPosition = startPlayer.transform;
			race.StartAIPosition = startAI.transform;

			RaceUI(race);
			CarPrefabs();
		}

		static void RaceUI(ParallelRaceController race)
		{
			GameObject ui = UIRoot();
			GameObject splash = Obj("Splash", ui);
			splash.AddComponent<InitRealLevelUIRootBoot>().splashImage = Add<UITexture>(splash, "Image");
			Obj("Sound", ui).AddComponent<AudioSource>().gameObject.AddComponent<GUISoundController>();
			Obj("Messages", ui).AddComponent<MessagePopupController>();
			GameObject window = Obj("Finish Race Window", ui);
			Label(window, "Label Finish Race", "Race finished");
			Add<UISprite>(window, "Sprite");
			Label(window, "Label Winner");

			GameObject hud = Obj("HUD", ui);
			hud.AddComponent<HUDShiftController>();
			// The Start button gets no handler; it carries the StartButton tag instead.
			Button(hud, "Start", null, null).tag = "StartButton";
			// One loop makes both shift buttons. UP gives "Shift Up" tagged ShiftGearUp, and DOWN
			// gives "Shift Down" tagged ShiftGearDown. Setting tag on the component sets the tag
			// of its object.
			foreach (ShiftController.ShiftType type in new[] { ShiftController.ShiftType.UP, ShiftController.ShiftType.DOWN })
			{
				ShiftController shift = Button(hud, type == ShiftController.ShiftType.UP ? "Shift Up" : "Shift Down", null, null).gameObject.AddComponent<ShiftController>();
				shift.type = type;
				shift.tag = type == ShiftController.ShiftType.UP ? "ShiftGearUp" : "ShiftGearDown";
				shift.gameObject.AddComponent<TweenPosition>();
			}
			UILabel speed = Label(hud, "Speed", "0");
			speed.tag = "SpeedLabel";
			// The speed updater sits on the same object as the label it is given.
			speed.gameObject.AddComponent<SpeedUpdater>().SpeedLbl = speed;
			// Each pair is a label name and the tag it gets; all five labels start with empty
			// text.
			string[][] tagged = { new[] { "Speed AI", "SpeedLabelAI" }, new[] { "Gear", "CurrentGearLabelPlayer" }, new[] { "Gear AI", "CurrentGearLabelAI" },
				new[] { "Shift Indicator", "GearShiftIndicator" }, new[] { "Shift Indicator Out Of Perfect", "GearShiftIndicatorOutOfPerfect" } };
			foreach (string[] t in tagged) Label(hud, t[0]).tag = t[1];
			GameObject dashboard = Obj("Dashboard", hud, "Dashboard");
			dashboard.AddComponent<RCCDashboardInputs>();
			Obj("RPM Needle", dashboard, "RPMNeedle");
			// The KMH needle sits one level deeper than the others, under a "KMH" child of
			// Dashboard.
			Obj("KMH Needle", Obj("KMH", dashboard), "KMHNeedle");
			Obj("Gear Needle", dashboard, "Gear");
			// Counting down creates the children in the order "Counter 3", "Counter 2", "Counter
			// 1". Each is tagged with its number, for example Counter3, and has its sprite
			// disabled.
			for (int i = 3; i >= 1; i--) Add<UISprite>(hud, "Counter " + i, "Counter" + i).enabled = false;
			UITexture wheel = Add<UITexture>(hud, "Steering Wheel");
			wheel.gameObject.AddComponent<TweenAlpha>();
			wheel.gameObject.AddComponent<BoxCollider>();
			wheel.gameObject.AddComponent<SteeringWheelController>();

			GameObject popup;
			// The stats popup splits into three containers. History holds position, laps, the win
			// and lose titles and Continue; Quick Race holds Restart and Back; Reward holds the
			// reward label.
			StatsPopupController stats = Popup<StatsPopupController>(ui, "Stats", out popup);
			stats.historyModeContainer = Add<UIWidget>(popup, "History");
			GameObject history = stats.historyModeContainer.gameObject;
			stats.positionContainer = Add<UIWidget>(history, "Position");
			stats.positionLabel = Label(stats.positionContainer.gameObject, "Label");
			stats.lapsContainer = Add<UIWidget>(history, "Laps");
			stats.lapsLabel = Label(stats.lapsContainer.gameObject, "Label");
			stats.winTitleLabel = Label(history, "Win Title", "You win!");
			stats.loseTitleLabel = Label(history, "Lose Title", "You lose");
			stats.quickRaceModeContainer = Add<UIWidget>(popup, "Quick Race");
			stats.rewardContainer = Add<UIWidget>(popup, "Reward");
			stats.rewardLabel = Label(stats.rewardContainer.gameObject, "Label");
			Button(history, "Continue", stats, "onContinueClick");
			Button(stats.quickRaceModeContainer.gameObject, "Restart", stats, "onRestartClick");
			Button(stats.quickRaceModeContainer.gameObject, "Back", stats, "onBackClick");
			// The stats popup's child is saved because the next Popup call overwrites popup, and
			// the Watch Video button below must go on the stats popup.
			GameObject statsPopup = popup;

			WatchVideoPopupController video = Popup<WatchVideoPopupController>(ui, "Watch Video", out popup);
			video.watchVideoLabel = Label(popup, "Watch Video Text", "Watch a video for 100 coins?");
			video.rewardLabel = Label(popup, "Reward Text", "You won 100 coins!");
			video.watchVideoButton = Button(popup, "Watch Video", video, "onWatchVideoClick");
			// The reward OK button and Close both call onCloseClick.
			video.rewardButton = Button(popup, "OK", video, "onCloseClick");
			Button(popup, "Close", video, "onCloseClick");
			// This button lives in the stats popup but targets the video controller, so it can
			// only be made once that controller exists.
			Button(statsPopup, "Watch Video", video, "showWatchVideoPopup");

			// The HUD button targets the controller that MissionInfo returns; that helper builds
			// the same mission info popup the menu uses.
			Button(hud, "Mission Info", MissionInfo(ui), "show");
		}

		/// <summary>The strip: finish triggers, timer, pickups, scenery and traffic.</summary>
		static void Track()
		{
			GameObject track = Obj("Track");
			Trigger<FinishLineController>(track, "Finish Line");
			Trigger<FinishGameController>(track, "Finish Game");
			Obj("Timer", track).AddComponent<QueryExtraTimes>().gameObject.AddComponent<countDownTimer>();
			// Trigger creates the "More Seconds" child, and Visible then finds that same child.
			// MoreSecondsObject is therefore the trigger's own object, carrying a collider, the
			// trigger script and a Renderer. Less Seconds and Repair work the same way.
			Trigger<TriggerMoreSecondosObject>(track, "More Seconds").MoreSecondsObject = Visible(track, "More Seconds");
			Trigger<TriggerLessSecondosObject>(track, "Less Seconds").LessSecondsObject = Visible(track, "Less Seconds");
			Trigger<TriggerRepairObject>(track, "Repair").RepairObject = Visible(track, "Repair");

			GameObject tunnel = Obj("Tunnel", track);
			Visible(tunnel, "Wall Left");
			// Only the left wall starts active; the Tunnel Trigger is given the whole tunnel as
			// its object.
			Visible(tunnel, "Wall Right").SetActive(false);
			Trigger<DisableObjects>(track, "Tunnel Trigger").theObject = tunnel;
			// Visible finds no Warning Sign and creates it, so the sign gets a Renderer and the
			// toggle script but no collider.
			Visible(track, "Warning Sign").AddComponent<ToggleObjectTrigger>();
			Trigger<SoundToggler>(track, "Sound Zone");
			LightsManager lights = Obj("Street Lights", track).AddComponent<LightsManager>();
			// The lamps are children of Street Lights: two front lights and one back light.
			lights.FrontLights = new[] { "Front Light Left", "Front Light Right" }.Select(n => Lamp(lights.gameObject, n)).ToArray();
			lights.BackLights = new[] { Lamp(lights.gameObject, "Back Light") };
			Obj("Flag", track).AddComponent<Animation>().gameObject.AddComponent<ToggleAnimation>();
			// Both parked cars start inactive under Parked Cars, which holds them in its car and
			// car2 fields.
			EnableCar parked = Obj("Parked Cars", track).AddComponent<EnableCar>();
			parked.car = Obj("Parked Car 1", parked.gameObject, null, false);
			parked.car2 = Obj("Parked Car 2", parked.gameObject, null, false);
			WaypointBase waypoint = Obj("Waypoint 1", track).AddComponent<WaypointBase>();
			waypoint.color = new Color(1, 0, 0);
			waypoint.iconName = "waypoint";
			// FPS and Positions are made at the scene root, not under Track.
			Obj("FPS").AddComponent<FPSDisplay>();
			Obj("Positions").AddComponent<TestsNorvezo>();
			Obj("Traffic", track).AddComponent<DynamicCarsAdded>();
			for (int i = 1; i <= 15; i++)
			{
				// Traffic cars Car1 to Car15 are built at the root, because Visible skips the
				// lookup when the parent is null. Each is registered as a prefab under its bare
				// name.
				GameObject traffic = Visible(null, "Car" + i);
				traffic.AddComponent<OnDestroyCarController>();
				Prefab("Car" + i, traffic);
			}
		}

		static T Trigger<T>(GameObject parent, string name) where T : Component
		{
			// An existing child with that name is reused, not duplicated, so a second call with
			// the same name adds a second collider and a second T to that object.
			GameObject trigger = parent.transform.Find(name) != null ? parent.transform.Find(name).gameObject : Obj(name, parent);
			trigger.AddComponent<BoxCollider>();
			return trigger.AddComponent<T>();
		}

		static GameObject Visible(GameObject parent, string name)
		{
			// Checking parent first keeps a null parent from reaching parent.transform; with no
			// parent, a new root object is made.
			GameObject go = parent != null && parent.transform.Find(name) != null ? parent.transform.Find(name).gameObject : Obj(name, parent);
			go.AddComponent<Renderer>();
			return go;
		}

		static GameObject Lamp(GameObject parent, string name)
		{
			Light light = Add<Light>(parent, name);
			// Each light starts dark at intensity 0 and gets its own Flare named "Headlight
			// Flare".
			light.intensity = 0;
			light.flare = new Flare { name = "Headlight Flare" };
			return light.gameObject;
		}

		/// <summary>The 16 player car prefabs, as the debug mode (Resources) and the level bundle find them.</summary>
		static void CarPrefabs()
		{
			for (int i = 1; i <= 16; i++)
			{
				// Each car is a root object tagged Player that carries the physics, audio,
				// controller, AI and camera scripts together.
				GameObject car = Obj("playerCar" + i, null, "Player");
				car.AddComponent<BoxCollider>();
				car.AddComponent<Rigidbody>();
				car.AddComponent<AudioSource>();
				car.AddComponent<RCCCarControllerV2>();
				car.AddComponent<CarAdditionalController>();
				car.AddComponent<CarCheckpoint>();
				car.AddComponent<RCCDriftController>();
				car.AddComponent<RCCCarCamera>();
				car.AddComponent<AICarV2>();
				Visible(car, "Body").tag = "BodyMeshRender";
				// Visible has just created Body, so Find returns that same child, which then gets
				// a disabled SetScrollSpeedC.
				car.transform.Find("Body").gameObject.AddComponent<SetScrollSpeedC>().enabled = false;
				foreach (string wheel in new[] { "Wheel FL", "Wheel FR", "Wheel RL", "Wheel RR" }) Visible(car, wheel).tag = "WheelMeshRender";
				Obj("shadowplane", car).AddComponent<BlobShadowController>();
				// The same object is registered under two paths: the bundle path without an
				// extension and the path that ends in ".prefab".
				Prefab("AssetBundleGameBase/Prefabs/GamePlay/PlayerCars/playerCar" + i, car);
				Prefab("Prefabs/GamePlay/PlayerCars/playerCar" + i + ".prefab", car);
			}
		}
	}
}
