/*
 * These tests load the race level, or build a small scene by hand, and drive it with typed lines
 * such as "path|Message|argument", "wait seconds", "load Level" and "key T". They then check cars,
 * HUD labels, cameras, popups, stored player data, log lines and drawn output. The helpers At,
 * Shown, Text, Paint and Counters read scene state by path from the scene roots. Player data is
 * set before Load, and static events are subscribed before the lines that raise them, because both
 * must be in place when those lines run. PlayerData.Instance and the static CarCheckpoint counters
 * are shared by every test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Message = MessagePopupController.MessageType;

/// <summary>The race level LEVEL_0_0_0 from the start, driven by typed lines.</summary>
public class RaceTests : GameTest
{
	/// <summary>
	/// Path prefixes are built by concatenation, so Quick is "UI Root/Stats/Popup/Quick Race/" and
	/// History ends in "Popup/History/".
	/// </summary>
	const string Popup = "UI Root/Stats/Popup/", History = Popup + "History/", Quick = Popup + "Quick Race/";
	/// <summary>
	/// Wheel and Lights also end in paths; Lights keeps its trailing slash so a lamp name can be
	/// appended directly.
	/// </summary>
	const string Level = "LEVEL_0_0_0", Hud = "UI Root/HUD/", Wheel = Hud + "Steering Wheel", Lights = "Track/Street Lights/";

	/// <summary>The race level with that mission selected, started with a tap and past the countdown.</summary>
	static void StartRace(int mission = 0)
	{
		// The mission is written before Load so the loaded level uses it. Below, mission 2 ends
		// with a two-car position result and mission 1 with a lap count out of three.
		Player.missionSelected = mission;
		Load(Level);
		// The countdown releases the cars between 3.3 and 3.6 seconds after the tap, so 3.5
		// seconds is past it, as the drag race test traces.
		Type(Hud + "Start|OnClick", "wait 3.5");
	}

	/// <summary>The object at a path from the scene's top, hidden ones included.</summary>
	static GameObject At(string path)
	{
		// A count of 2 splits only at the first slash. "Track/Tunnel/Wall Left" becomes "Track"
		// and "Tunnel/Wall Left".
		string[] names = path.Split(new[] { '/' }, 2);
		// The root is matched by name among Host.Roots. First throws if no root has that name.
		Transform root = Host.Roots.First(r => r.name == names[0]).transform;
		// Transform.Find walks the rest of the path and can reach inactive children, which
		// GameObject.Find cannot. A path with no slash returns the root itself.
		return (names.Length == 1 ? root : root.Find(names[1])).gameObject;
	}

	/// <summary>
	/// activeInHierarchy is false when the object or any of its parents is inactive, so a hidden
	/// popup also hides its buttons.
	/// </summary>
	static bool Shown(string path) { return At(path).activeInHierarchy; }

	static PlayerData Player { get { return PlayerData.Instance; } }

	static RCCCarControllerV2 Car(string name) { return Find<RCCCarControllerV2>(name); }

	/// <summary>
	/// The stored value is compared with MessageType values cast to int. It reads 0 when nothing
	/// was ever stored.
	/// </summary>
	static int Queued() { return PlayerPrefs.GetInt("POPUP_TO_SHOW", 0); }

	static string Text(string path) { return At(path).GetComponent<UILabel>().text; }

	/// <summary>
	/// The default property is the main colour. The colour tests also pass "_ReflectColor" and
	/// "_SpecColor".
	/// </summary>
	static Color Paint(string part, string name = "_Color") { return Find<Renderer>(part).material.GetColor(name); }

	/// <summary>
	/// Digits of enabled counter sprites are joined in 3, 2, 1 order. If only Counter 2 is enabled,
	/// this gives "2"; if none are enabled, it gives "".
	/// </summary>
	static string Counters() { return string.Concat(new[] { 3, 2, 1 }.Where(i => Find<UISprite>(Hud + "Counter " + i).enabled)); }

	[Fact]
	public void DragRaceStartBuildsBothCarsLevelAndReleasesThemAfterTheCountdown()
	{
		// Car index 2 appears as "playerCar3", one above the index. Body colour 3 and tire colour
		// 5 index MainColor below.
		Player.carSelected = 2;
		Player.setCarBodyColorId(2, 3);
		Player.setCarTireColorId(2, 5);
		Load(Level);
		RCCCarControllerV2 player = Car("playerCar3"), ai = Car("AICar");
		// Player and AI get their own torque, with the same rev limit and top speed.
		Assert.Equal(new[] { 380f, 7000f, 200f }, new[] { player.engineTorque, player.maxEngineRPM, player.maxspeed });
		Assert.Equal(new[] { 320f, 7000f, 200f }, new[] { ai.engineTorque, ai.maxEngineRPM, ai.maxspeed });
		Assert.Equal(RCCCarControllerV2.WheelType.RWD, ai._wheelTypeChoise);
		Assert.Equal(new[] { new Vector3(2, 0, 12), new Vector3(-2, 0, 12) }, new[] { player.transform.position, ai.transform.position });
		Assert.Equal(ColorManager.Instance.MainColor[3], Paint("playerCar3/Body"));
		Assert.Equal(ColorManager.Instance.MainColor[5], Paint("playerCar3/Wheel RL"));
		// Before the tap, both cars are kinematic and take no input.
		Assert.True(player.rigidbody.isKinematic && ai.rigidbody.isKinematic && !player.canControl && !ai.canControl);

		// After 0.9 seconds the start button is hidden, only counter 3 shows, and the player's
		// engine sound plays.
		Type(Hud + "Start|OnClick", "wait 0.9");
		Assert.False(Shown(Hud + "Start"));
		Assert.Equal("3", Counters());
		Assert.True(player.audio.isPlaying);
		Type("wait 1");
		Assert.Equal("2", Counters());
		Type("wait 1");
		Assert.Equal("1", Counters());
		// At 3.3 seconds the cars are still held. By 3.6 seconds the counters are gone, both cars
		// are released, and the player shifts by hand.
		Type("wait 0.4");
		Assert.True(ai.rigidbody.isKinematic && !player.canControl);
		Type("wait 0.3");
		Assert.Equal("", Counters());
		Assert.True(player.canControl && ai.canControl && !player.automaticGear);
		Assert.False(player.rigidbody.isKinematic || ai.rigidbody.isKinematic);
	}

	[Fact]
	public void OnceStartedTheSpeedLabelAndBodyScrollFollowThePlayersCar()
	{
		Load(Level);
		// The speed is set before the tap. The label still reads "0" at 3 seconds and shows the
		// truncated "123" only at 3.5, after the cars are released.
		Car("playerCar1").speed = 123.4f;
		Type(Hud + "Start|OnClick", "wait 3");
		Assert.Equal("0", Text(Hud + "Speed"));
		Type("wait 0.5");
		Assert.Equal("123", Text(Hud + "Speed"));
		Assert.Equal(12f, Find<SetScrollSpeedC>("playerCar1/Body").speed);
	}

	[Fact]
	public void ShiftButtonsRequestGearsAndShiftingUpWhileSuggestedIsPerfect()
	{
		List<string> heard = new List<string>();
		// Handlers add to one list, so the asserts check both which gear events fired and their
		// order.
		ParallelRaceController.OnShiftGearUPRequested += () => heard.Add("up");
		ParallelRaceController.OnShiftGearDownRequested += () => heard.Add("down");
		ParallelRaceController.OnDidPerfectShiftGear += () => heard.Add("perfect");
		StartRace();
		// Pressing Shift Up moves its tween fully to 1, and releasing it returns it to 0.
		Type(Hud + "Shift Up|OnPress|true");
		Assert.Equal(1f, Find<TweenPosition>(Hud + "Shift Up").tweenFactor);
		Type(Hud + "Shift Up|OnPress|false", Hud + "Shift Down|OnPress|true");
		Assert.Equal(0f, Find<TweenPosition>(Hud + "Shift Up").tweenFactor);
		Assert.Equal(new[] { "up", "down" }, heard);
		// The suggestion is sent to the "Race" object first. The next up press then raises "up"
		// followed by "perfect".
		Type("Race|HandleOnSuggestShiftGear", Hud + "Shift Up|OnPress|true");
		Assert.Equal(new[] { "up", "down", "up", "perfect" }, heard);
	}

	[Fact]
	public void APerfectShiftNeedsTheSuggestionAndOnlyCountsShiftingUp()
	{
		int perfect = 0;
		ParallelRaceController.OnDidPerfectShiftGear += () => perfect++;
		StartRace();
		// A suggestion that arrives while Shift Up is held does not count. Neither does a down
		// press, nor releasing Shift Up.
		Type(Hud + "Shift Up|OnPress|true", "Race|HandleOnSuggestShiftGear", Hud + "Shift Down|OnPress|true", Hud + "Shift Up|OnPress|false");
		Assert.Equal(0, perfect);
		// The out-of-perfect message ends the suggestion, so the later up press still gives no
		// perfect shift.
		Type("Race|HandleOnSuggestShiftGearOutOfPerfect", Hud + "Shift Up|OnPress|true");
		Assert.Equal(0, perfect);
	}

	[Fact]
	public void FinishLineTurnsTheCameraToTheWinnerAndGameFinishShowsTheDuelResult()
	{
		StartRace(2);
		// The AI crosses the finish line first, so the static camera targets it and takes over the
		// view and audio from the main camera.
		Type("Track/Finish Line|OnTriggerEnter|AICar");
		Camera still = Find<Camera>("Static Camera");
		Assert.Same(GameObject.Find("/AICar").transform, still.GetComponent<CamSmoothLookAt>().target);
		Assert.True(still.enabled && still.GetComponent<CamSmoothLookAt>().enabled && still.GetComponent<AudioListener>().enabled);
		Assert.False(Find<Camera>("Main Camera").enabled || Find<AudioListener>("Main Camera").enabled);

		// The end trigger freezes both cars and stops their engines. It hides the HUD, shows the
		// AI as winner with a loss title and position "2 / 2", blurs the static camera and pauses
		// time.
		Type("Track/Finish Game|OnTriggerEnter|AICar");
		RCCCarControllerV2 player = Car("playerCar1"), ai = Car("AICar");
		Assert.True(player.rigidbody.isKinematic && ai.rigidbody.isKinematic);
		Assert.False(player.canControl || ai.canControl || player.engineRunning || ai.engineRunning);
		Assert.Equal("Winner: AICar", Text("UI Root/Finish Race Window/Label Winner"));
		Assert.False(Shown("UI Root/HUD"));
		Assert.True(Shown(History + "Lose Title") && Shown(History + "Continue"));
		Assert.False(Shown(History + "Laps") || Shown(Quick + "Restart"));
		Assert.Equal("2 / 2", Text(History + "Position/Label"));
		Assert.True(Find<BlurEffect>("Static Camera").enabled);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ThePlayersDuelWinTakesOnlyTheFirstCarsAndPaysOnce()
	{
		int coins = Player.coins;
		StartRace(2);
		// A non-car object entering is ignored. After that, only the first car, the player,
		// becomes the camera target, and the AI's later entry does not move it.
		Type("Track/Finish Line|OnTriggerEnter|Track/Repair", "Track/Finish Line|OnTriggerEnter|playerCar1", "Track/Finish Line|OnTriggerEnter|AICar");
		Assert.Same(GameObject.Find("/playerCar1").transform, Find<CamSmoothLookAt>("Static Camera").target);
		// Both cars reach the end trigger, yet the 200 coin reward is added once. The mission is
		// marked complete and the victory popup is queued.
		Type("Track/Finish Game|OnTriggerEnter|playerCar1", "Track/Finish Game|OnTriggerEnter|AICar");
		Assert.Equal("Winner: playerCar1", Text("UI Root/Finish Race Window/Label Winner"));
		Assert.Equal("1 / 2", Text(History + "Position/Label"));
		Assert.True(Shown(History + "Win Title"));
		Assert.Equal("200", Text(Popup + "Reward/Label"));
		Assert.Equal(coins + 200, Player.coins);
		Assert.True(Player.isMissionCompleted(2));
		Assert.Equal((int)Message.MUST_SHOW_VICTORY_POPUP, Queued());
		// Continue loads MainMenu and marks the player as coming from a duel and from gameplay.
		Type(History + "Continue|OnClick");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Player.isComingFromDuel && Player.isComingFromGameplay);
	}

	[Fact]
	public void ATimedOutRaceIsLostQueuesTheLossAndContinueGoesToTheMenuUnpaused()
	{
		int coins = Player.coins;
		StartRace(1);
		// Waiting 70 seconds runs out the timer in mission 1. The result is a loss with no reward,
		// "0 / 3" laps, unchanged coins and a queued loss popup.
		Type("wait 70");
		Assert.True(Shown(History + "Lose Title"));
		Assert.False(Shown(History + "Win Title"));
		Assert.Equal("0", Text(Popup + "Reward/Label"));
		Assert.Equal("0 / 3", Text(History + "Laps/Label"));
		Assert.Equal(coins, Player.coins);
		Assert.False(Player.isMissionCompleted(1));
		Assert.Equal((int)Message.MUST_SHOW_LOSS_POPUP, Queued());
		Assert.True(Find<BlurEffect>("Car Camera").enabled);
		Assert.Equal(0f, Time.timeScale);
		// Continue returns time scale to 1 after the pause, and this time the duel flag stays
		// false.
		Type(History + "Continue|OnClick");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Player.isComingFromGameplay);
		Assert.False(Player.isComingFromDuel);
	}

	[Fact]
	public void APracticeResultShowsTheQuickRaceButtonsAndRestartStartsTheRaceAgain()
	{
		// In practice mode, a finish line crossing followed by the timeout shows the Quick Race
		// buttons instead of History. Both the car camera and the first in-car camera are blurred.
		Player.practiceMode = true;
		StartRace();
		Type("Track/Finish Line|OnTriggerEnter|playerCar1", "wait 70");
		Assert.True(Shown(Quick + "Restart") && Shown(Quick + "Back"));
		Assert.False(Shown(Popup + "History"));
		Assert.True(Find<BlurEffect>("Car Camera").enabled && At("Game/In Car Camera 1").GetComponent<BlurEffect>().enabled);
		// Restart unpauses and hides the popup. It shows the start button again, freezes the cars
		// and stops the timer, so the race needs another tap and countdown.
		Type(Quick + "Restart|OnClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("UI Root/Stats/Popup"));
		Assert.True(Shown(Hud + "Start") && Find<Camera>("Main Camera").enabled);
		Assert.True(Car("playerCar1").rigidbody.isKinematic && !Car("AICar").canControl);
		Assert.False(Find<countDownTimer>("Track/Timer").running);
		Type(Hud + "Start|OnClick", "wait 3.5");
		Assert.True(Car("playerCar1").canControl && Find<countDownTimer>("Track/Timer").running);
	}

	[Fact]
	public void TheTimerStartsWithTheRaceAndRaisesTheMissedResultOnTimeOut()
	{
		List<string> results = new List<string>();
		// The handler takes result type, achieved flag, laps and position, and joins them with
		// spaces.
		countDownTimer.OnRaceFinishedResults += (type, achieved, laps, position) => results.Add(type + " " + achieved + " " + laps + " " + position);
		Load(Level);
		countDownTimer timer = Find<countDownTimer>("Track/Timer");
		Assert.False(timer.running);
		Type(Hud + "Start|OnClick", "wait 3.5");
		Assert.True(timer.running);
		// Right after the release the timer holds just under 70 seconds. The race level's car has
		// no CarCheckpoint, so laps are tested separately below.
		Assert.InRange(timer.timeLeft, 69.8f, 70f);
		Assert.Null(GameObject.Find("/playerCar1").GetComponent<CarCheckpoint>());
		// At 69.6 seconds no result has been raised. By 70.0 seconds the lost "Chrono" result has
		// been raised once with 0 laps and position -1, and the timer has stopped.
		Type("wait 69.6");
		Assert.Empty(results);
		Type("wait 0.4");
		Assert.Equal(new[] { "Chrono False 0 -1" }, results);
		Assert.False(timer.running);
	}

	/// <summary>A lap level's circuit: four checkpoints and a car that keeps its CarCheckpoint.</summary>
	[Fact]
	public void OnALapCircuitCheckpointsInOrderAddTimeCountLapsAndTheLastLapAchievesTheMission()
	{
		List<string> results = new List<string>();
		countDownTimer.OnRaceFinishedResults += (type, achieved, laps, position) => results.Add(type + " " + achieved + " " + laps);
		// This test builds its own scene: a GameController, a timer object with QueryExtraTimes
		// and countDownTimer, a "Player"-tagged car with a collider and CarCheckpoint, and four
		// checkpoints.
		new GameObject("Game").AddComponent<GameController>();
		countDownTimer timer = new GameObject("Timer").AddComponent<QueryExtraTimes>().gameObject.AddComponent<countDownTimer>();
		GameObject car = new GameObject("Car") { tag = "Player" };
		car.AddComponent<BoxCollider>();
		CarCheckpoint laps = car.AddComponent<CarCheckpoint>();
		laps.checkPointArray = Enumerable.Range(1, 4).Select(i => new GameObject("Checkpoint " + i).AddComponent<BoxCollider>().gameObject.AddComponent<checkpoint>().transform).ToArray();
		laps.CheckPointsPassed = new bool[4];
		// One frame passes before resetTimer so the new objects have run before the race is
		// started by hand.
		Type("wait 0.02");
		timer.resetTimer(); // what the race's start does
		// An out-of-order checkpoint is ignored, and so is a checkpoint touched by another
		// checkpoint, so currentCheckpoint stays 0.
		Type("Checkpoint 2|OnTriggerEnter|Car", "Checkpoint 1|OnTriggerEnter|Checkpoint 2");
		Assert.Equal(0, CarCheckpoint.currentCheckpoint);
		float left = timer.timeLeft;
		// Checkpoint 1 advances the car to index 1, and Checkpoint 3 is skipped as out of order.
		// The timer gains about 14 seconds over these entries, and the displayed lap is one above
		// the lap count.
		Type("Checkpoint 1|OnTriggerEnter|Car", "Checkpoint 3|OnTriggerEnter|Car");
		Assert.Equal(new[] { 1, 0, 1 }, new[] { CarCheckpoint.currentCheckpoint, CarCheckpoint.currentLap, CarCheckpoint.currentLapGUI });
		Assert.InRange(timer.timeLeft - left, 13.9f, 14f);
		// Each pass through checkpoints 2, 3, 4 and back to 1 completes a lap. No result appears
		// before the third lap ends; after it, "Chrono True 3" is raised once and the timer stops.
		for (int lap = 1; lap <= 3; lap++)
		{
			Assert.Empty(results);
			foreach (int c in new[] { 2, 3, 4, 1 }) Type("Checkpoint " + c + "|OnTriggerEnter|Car");
			Assert.Equal(new[] { lap, lap + 1 }, new[] { CarCheckpoint.currentLap, CarCheckpoint.currentLapGUI });
		}
		Assert.All(laps.CheckPointsPassed, passed => Assert.True(passed));
		Assert.Equal(new[] { "Chrono True 3" }, results);
		Assert.False(timer.running);
	}

	[Fact]
	public void ThePlayerPicksEachPickupOnceWithItsCode()
	{
		List<string> heard = new List<string>();
		TriggerMoreSecondosObject.OnMoreSecondsCaptured += () => heard.Add("more");
		TriggerLessSecondosObject.OnLessSecondsCaptured += () => heard.Add("less");
		TriggerRepairObject.OnRepairObjectCaptured += () => heard.Add("repair");
		Load(Level);
		// Each pickup is entered once in order. It hides its renderer and sets objectCaptured to
		// its code, 1 for More Seconds, 2 for Less Seconds and 3 for Repair.
		int[] codes = new[] { "More Seconds", "Less Seconds", "Repair" }.Select(p =>
		{
			Type("Track/" + p + "|OnTriggerEnter|playerCar1");
			Assert.False(Find<Renderer>("Track/" + p).enabled);
			return GameController.Instance.objectCaptured;
		}).ToArray();
		Assert.Equal(new[] { 1, 2, 3 }, codes);
		// Entering pickups that were already taken raises no event, leaves the code at 3 and keeps
		// each itemsCounter at 1.
		Type("Track/More Seconds|OnTriggerEnter|playerCar1", "Track/Repair|OnTriggerEnter|playerCar1");
		Assert.Equal(new[] { "more", "less", "repair" }, heard);
		Assert.Equal(3, GameController.Instance.objectCaptured);
		Assert.Equal(1, Find<TriggerMoreSecondosObject>("Track/More Seconds").itemsCounter);
		Assert.Equal(1, Find<TriggerRepairObject>("Track/Repair").itemsCounter);
	}

	[Fact]
	public void PickupsLetAnythingButThePlayerPass()
	{
		int heard = 0;
		TriggerMoreSecondosObject.OnMoreSecondsCaptured += () => heard++;
		TriggerLessSecondosObject.OnLessSecondsCaptured += () => heard++;
		TriggerRepairObject.OnRepairObjectCaptured += () => heard++;
		Load(Level);
		foreach (string p in new[] { "More Seconds", "Less Seconds", "Repair" })
		{
			// A non-player object entering, or the player leaving, captures nothing and leaves
			// each pickup visible.
			Type("Track/" + p + "|OnTriggerEnter|Track/Finish Game", "Track/" + p + "|OnTriggerExit|playerCar1");
			Assert.True(Find<Renderer>("Track/" + p).enabled);
		}
		Assert.Equal(0, heard);
		Assert.Equal(0, GameController.Instance.objectCaptured);
	}

	[Fact]
	public void CamerasLookAtTheWinnerShakeThenGiveTheCarCameraBackAndSwitchInCar()
	{
		Load(Level);
		GameObject car = GameObject.Find("/Car Camera");
		Vector3 rest = car.transform.localPosition;
		// The shake turns off the car camera script and offsets the camera by at most 0.7. The
		// script is still off at 0.3 seconds, and by 0.6 it is back on with the camera at rest.
		Type("Car Camera|ShakeCamera");
		Assert.False(car.GetComponent<RCCCarCamera>().enabled);
		Assert.NotEqual(rest, car.transform.localPosition);
		Assert.InRange((car.transform.localPosition - rest).magnitude, 0f, 0.7f);
		Type("wait 0.3");
		Assert.False(car.GetComponent<RCCCarCamera>().enabled);
		Type("wait 0.3");
		Assert.True(car.GetComponent<RCCCarCamera>().enabled);
		Assert.Equal(rest, car.transform.localPosition);

		// Each switch click swaps which of the two in-car cameras is active.
		Type("Camera Switch|OnClick");
		Assert.Equal(new[] { false, true }, new[] { Shown("Game/In Car Camera 1"), Shown("Game/In Car Camera 2") });
		Type("Camera Switch|OnClick");
		Assert.Equal(new[] { true, false }, new[] { Shown("Game/In Car Camera 1"), Shown("Game/In Car Camera 2") });

		// One second after the player crosses the line, the static camera faces the player car's
		// start position (2, 0, 12) almost exactly.
		Type("Track/Finish Line|OnTriggerEnter|playerCar1", "wait 1");
		Transform still = GameObject.Find("/Static Camera").transform;
		Assert.True(Vector3.Dot(still.forward, (new Vector3(2, 0, 12) - still.position).normalized) > 0.9999f);
	}

	[Fact]
	public void FixedCameraAndBlobShadowFollowTheirObjectsEachFrame()
	{
		Load(Level);
		Transform start = GameObject.Find("/Start Player").transform, car = GameObject.Find("/playerCar1").transform;
		// Start Player and the car are both turned 90 degrees about y, so their forward is +x.
		start.position = new Vector3(5, 1, 3);
		start.rotation = Quaternion.Euler(0, 90, 0);
		car.position = new Vector3(2, 0, 40);
		car.rotation = Quaternion.Euler(0, 90, 0);
		// One frame later the fixed camera copies Start Player's position and facing. The shadow
		// plane sits above the car facing down, with its up axis along the car's forward.
		Type("wait 0.02");
		Transform fixedCamera = GameObject.Find("/Fixed Camera").transform, shadow = car.Find("shadowplane");
		Assert.Equal(start.position, fixedCamera.position);
		Assert.Equal(new Vector3(1, 0, 0), fixedCamera.forward);
		Assert.Equal(new Vector3(2, 8.246965f, 40), shadow.position);
		Assert.Equal(new Vector3(0, -1, 0), shadow.forward);
		Assert.Equal(new Vector3(1, 0, 0), shadow.rotation * Vector3.up);
	}

	[Fact]
	public void BodyAndWheelColoursCycleAreStoredAndComeBackNextRace()
	{
		// Body colour is set to the last index, and the body shows MainColor[7]. One ChangeColor
		// wraps it to 0, and one wheel change moves the tires from 0 to 1.
		Player.setCarBodyColorId(0, ColorManager.MAX_BODY_COLORS - 1);
		Load(Level);
		Color[] main = ColorManager.Instance.MainColor;
		Assert.Equal(main[7], Paint("playerCar1/Body"));
		Type("Level/Body Color|ChangeColor", "Level/Wheels Color|ChangeColor");
		Assert.Equal(main[0], Paint("playerCar1/Body"));
		Assert.Equal(main[1], Paint("playerCar1/Wheel FR"));
		Assert.Equal(new[] { 0, 1 }, new[] { Player.getCarBodyColorId(0), Player.getCarTireColorId(0) });

		// After a reload the stored ids are applied again. The wheels also take the matching
		// reflection colour and the shared wheel specular colour.
		Type("load " + Level);
		Assert.Equal(main[0], Paint("playerCar1/Body"));
		Assert.Equal(main[1], Paint("playerCar1/Wheel RR"));
		Assert.Equal(ColorManager.Instance.ReflectionColor[1], Paint("playerCar1/Wheel RR", "_ReflectColor"));
		Assert.Equal(ColorManager.Instance.WheelSpecularColor, Paint("playerCar1/Wheel RR", "_SpecColor"));
	}

	[Fact]
	public void ColourChangesWrapAndAreKeptPerCar()
	{
		// Car 4 appears as "playerCar5". Its tire colour starts at the last index, the in-race
		// button wraps it to 0 and then 1, and the body goes to 1. Car 0 keeps 0 and 0.
		Player.carSelected = 4;
		Player.setCarTireColorId(4, ColorManager.MAX_BODY_COLORS - 1);
		Load(Level);
		Type("Level/Wheels Color In Race|ChangeColor");
		Assert.Equal(0, Player.getCarTireColorId(4));
		Type("Level/Wheels Color In Race|ChangeColor", "Level/Body Color|ChangeColor");
		Assert.Equal(new[] { 1, 1 }, new[] { Player.getCarTireColorId(4), Player.getCarBodyColorId(4) });
		Assert.Equal(new[] { 0, 0 }, new[] { Player.getCarTireColorId(0), Player.getCarBodyColorId(0) });
		Assert.Equal(ColorManager.Instance.ReflectionColor[1], Paint("playerCar5/Body", "_ReflectColor"));
	}

	[Fact]
	public void SteeringWheelTurnsWithinItsLimitReturnsToZeroAndTheSpeedLabelRounds()
	{
		Load(Level);
		// Sent directly, 87.6 shows as "88", so this path rounds.
		Type(Hud + "Speed|updateGUISpeed|87.6");
		Assert.Equal("88", Text(Hud + "Speed"));

		GameObject wheelObject = GameObject.Find("/" + Wheel);
		SteeringWheelController wheel = wheelObject.GetComponent<SteeringWheelController>();
		// Press and drag start from this touch position set the wheel's local position before any
		// angle change.
		UICamera.lastTouchPosition = new Vector2(640, 360);
		Type(Wheel + "|OnPress|true", Wheel + "|OnDragStart");
		Assert.Equal(new Vector3(1, 0.5f, 0), wheelObject.transform.localPosition);
		// Horizontal drag turns the wheel opposite to its sign. +50 gives -50, then -900 would
		// give 850, which is held at the 500 limit, and the rotation follows.
		wheelObject.SendMessage("OnDrag", new Vector2(50, 0));
		Type("wait 0.02");
		Assert.Equal(-50f, wheel.GetAngle());
		wheelObject.SendMessage("OnDrag", new Vector2(-900, 0));
		Type("wait 0.02");
		Assert.Equal(500f, wheel.GetAngle());
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 500), wheelObject.transform.localRotation) < 0.01f);
		// After release the wheel returns toward zero. From 500 it is between 290 and 300 after
		// one second and at exactly 0 two seconds later.
		Type(Wheel + "|OnDragEnd", "wait 1");
		Assert.InRange(wheel.GetAngle(), 290f, 300f);
		Type("wait 2");
		Assert.Equal(0f, wheel.GetAngle());
	}

	[Fact]
	public void SteeringIgnoresStraightAndTinyDrags()
	{
		Load(Level);
		GameObject wheelObject = GameObject.Find("/" + Wheel);
		UICamera.lastTouchPosition = new Vector2(400, 240);
		Type(Wheel + "|OnPress|true", Wheel + "|OnDragStart");
		// A purely vertical drag and a half-unit drag both leave the angle at 0.
		wheelObject.SendMessage("OnDrag", new Vector2(0, 80));
		Type("wait 0.02");
		wheelObject.SendMessage("OnDrag", new Vector2(0.5f, 0.5f));
		Type("wait 0.02");
		Assert.Equal(0f, wheelObject.GetComponent<SteeringWheelController>().GetAngle());
	}

	[Fact]
	public void SceneryTriggersLightsAnimationParkedCarsAndCarDestroyedEvent()
	{
		List<string> heard = new List<string>();
		// Sound events carry the car, so the log records which car entered or left.
		SoundToggler.OnCarTriggeredSoundEnter += c => heard.Add("enter " + c.name);
		SoundToggler.OnCarTriggeredSoundExit += c => heard.Add("exit " + c.name);
		OnDestroyCarController.OnCarDestroyed += () => heard.Add("destroyed");
		Load(Level);
		Renderer left = Find<Renderer>("Track/Tunnel/Wall Left"), right = At("Track/Tunnel/Wall Right").renderer, sign = Find<Renderer>("Track/Warning Sign");
		Assert.False(sign.enabled);
		// While the player is inside, the tunnel walls are hidden and the warning sign is shown.
		// Leaving reverses both.
		Type("Track/Tunnel Trigger|OnTriggerEnter|playerCar1", "Track/Warning Sign|OnTriggerEnter|playerCar1", "Track/Sound Zone|OnTriggerEnter|playerCar1");
		Assert.False(left.enabled || right.enabled);
		Assert.True(sign.enabled);
		Type("Track/Tunnel Trigger|OnTriggerExit|playerCar1", "Track/Warning Sign|OnTriggerExit|playerCar1", "Track/Sound Zone|OnTriggerExit|AICar");
		Assert.True(left.enabled && right.enabled);
		Assert.False(sign.enabled);

		// One second after switching on, the front lamps reach 0.55 to 0.6 intensity and the back
		// light stays at 0.
		Type("Track/Street Lights|SwitchOnLights", "wait 1");
		Assert.All(new[] { "Front Light Left", "Front Light Right" }, n => Assert.InRange(Find<Light>(Lights + n).intensity, 0.55f, 0.6001f));
		Assert.Equal(0f, Find<Light>(Lights + "Back Light").intensity);

		Assert.False(Find<Animation>("Track/Flag").isPlaying);
		// Pressing T starts the flag animation.
		Type("key T");
		Assert.True(Find<Animation>("Track/Flag").isPlaying);

		// Enabling both parked cars and then calling disableCar leaves only the second visible.
		Type("Track/Parked Cars|enableCar", "Track/Parked Cars|enableCar2", "Track/Parked Cars|disableCar");
		Assert.Equal(new[] { false, true }, new[] { Shown("Track/Parked Cars/Parked Car 1"), Shown("Track/Parked Cars/Parked Car 2") });

		// The traffic car made here is destroyed by the scene change, and that raises the
		// destroyed event last.
		Type("Track/Traffic|initNewAICar", "load MainMenu");
		Assert.Equal(new[] { "enter playerCar1", "exit AICar", "destroyed" }, heard);
	}

	[Fact]
	public void LightsCoolDownToDarkAndFlaresOnlyLightTheFrontLamps()
	{
		Load(Level);
		// Switching off after switching on fades the front lamp to about zero within one second.
		Type("Track/Street Lights|SwitchOnLights", "wait 1", "Track/Street Lights|SwitchOffLights", "wait 1");
		Light front = Find<Light>(Lights + "Front Light Left");
		Assert.InRange(front.intensity, -0.05f, 0f);
		// In flares-only mode the front lamps are disabled and show a LensFlare at brightness 0.5
		// using the light's own flare. The back light stays enabled with no LensFlare.
		Type("Track/Street Lights|SwitchOnFlaresOnly");
		LensFlare flare = front.GetComponent<LensFlare>();
		Assert.Same(front.flare, flare.flare);
		Assert.Equal(0.5f, flare.brightness);
		Assert.False(front.enabled || Find<Light>(Lights + "Front Light Right").enabled);
		Assert.True(Find<Light>(Lights + "Back Light").enabled);
		Assert.Null(At(Lights + "Back Light").GetComponent<LensFlare>());
	}

	[Fact]
	public void ATrafficCarByMessageIsAPrefabPlacedUnderTheTrack()
	{
		Load(Level);
		Type("Track/Traffic|initNewAICar");
		// Single requires exactly one new root with "_D_" in its name. It is placed far below the
		// track, and the regex limits its number to 1, 3 to 7, 9 or 10.
		GameObject car = Host.Roots.Single(r => r.name.Contains("_D_"));
		Assert.Equal(new Vector3(0, -2000, 0), car.transform.position);
		Assert.Matches(@"^Car1667_D_([13-79]|10)$", car.name);
		Assert.NotNull(car.GetComponent<OnDestroyCarController>());
	}

	[Fact]
	public void TrafficCarsAreChosenByLevel()
	{
		Load("LEVEL_0_0_2");
		// On this level, all 100 spawned cars take numbers from 11 to 15, read after the last
		// underscore.
		for (int i = 0; i < 100; i++) GameObject.Find("/Track/Traffic").SendMessage("initNewAICar");
		int[] ids = Host.Roots.Where(r => r.name.Contains("_D_")).Select(r => int.Parse(r.name.Split('_').Last())).ToArray();
		Assert.Equal(100, ids.Length);
		Assert.All(ids, id => Assert.Contains(id, new[] { 11, 12, 13, 14, 15 }));
	}

	[Fact]
	public void PositionsSortsSevenCarsByLapThenWaypoint()
	{
		Load(Level);
		// The log is parsed into car number mapped to lap and waypoint. Seven cars, 0 to 6, are
		// expected, with laps 1 to 3 and waypoints 0 to 299.
		Dictionary<int, int[]> cars = Host.Log.Select(l => Regex.Match(l, @"^Car (\d+), Lap: (\d+), Waypoint: (\d+)$")).Where(m => m.Success)
			.ToDictionary(m => int.Parse(m.Groups[1].Value), m => new[] { int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value) });
		Assert.Equal(Enumerable.Range(0, 7), cars.Keys.OrderBy(k => k));
		Assert.All(cars.Values, c => { Assert.InRange(c[0], 1, 3); Assert.InRange(c[1], 0, 299); });
		// Sorting lines must give positions 1 to 7 in order for seven different cars.
		Match[] sorted = Host.Log.Select(l => Regex.Match(l, @"^Sorting Car\[(\d+)\] at position: (\d+)$")).Where(m => m.Success).ToArray();
		Assert.Equal(Enumerable.Range(1, 7), sorted.Select(m => int.Parse(m.Groups[2].Value)));
		int[] order = sorted.Select(m => int.Parse(m.Groups[1].Value)).ToArray();
		Assert.Equal(7, order.Distinct().Count());
		for (int i = 1; i < order.Length; i++)
		{
			int[] ahead = cars[order[i - 1]], behind = cars[order[i]];
			// Each car must be ahead of the next, with a higher lap or the same lap and a waypoint
			// at least as far.
			Assert.True(ahead[0] > behind[0] || ahead[0] == behind[0] && ahead[1] >= behind[1]);
		}
		// The sorting must not log this line.
		Assert.False(Logged("Me he quedado sin coches"));
	}

	[Fact]
	public void FpsLabelAndWaypointGizmoAreDrawn()
	{
		Load(Level);
		Type("wait 3");
		// After three seconds, Host.Drawn holds the fps label, a red sphere gizmo of radius 0.25
		// at the origin and the waypoint icon slightly above it.
		Assert.Contains("label: 16.7 ms (60 fps)", Host.Drawn);
		Assert.Contains("gizmo sphere (0.0, 0.0, 0.0) radius 0.25 RGBA(1.000, 0.000, 0.000, 1.000)", Host.Drawn);
		Assert.Contains("gizmo icon waypoint (0.0, 0.4, 0.0)", Host.Drawn);
	}

	[Fact]
	public void FpsIsSmoothedFromTheFirstFrameAndAWaypointWithoutIconDrawsTheSphereOnly()
	{
		Load(Level);
		// The label already shows a value on the first frame.
		Assert.Contains("label: 1.7 ms (600 fps)", Host.Drawn);
		// With an empty icon name, only one sphere and no icon are drawn on the next frame.
		Find<WaypointBase>("Track/Waypoint 1").iconName = "";
		Type("wait 0.02");
		Assert.Single(Host.Drawn, d => d.StartsWith("gizmo sphere"));
		Assert.DoesNotContain(Host.Drawn, d => d.StartsWith("gizmo icon"));
	}
}
