// The start's smaller scenes: the results screen, the ads mediation test screens, the two ad
// demos and the car capture tool.
using System.Linq;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>EscenaPuntuaciones: the results of the last race, read from the stored row.</summary>
		static void Results()
		{
			GameObject gui = UIRoot("GUI");
			GameObject camera = gui.transform.Find("Camera").gameObject;
			camera.AddComponent<QueryTracks>();
			camera.AddComponent<QueryResults>();
			camera.AddComponent<QueryConfig>();
			CodeDataResults results = camera.AddComponent<CodeDataResults>();
			results.timeVar = Label(gui, "Time");
			results.distanceVar = Label(gui, "Distance");
			results.collisionsVar = Label(gui, "Collisions");
			results.lapsVar = Label(gui, "Laps");
			results.rankingVar = Label(gui, "Ranking");
			results.circuitVar = Label(gui, "Circuit");
			results.playerNameVar = Label(gui, "Player Name");
			results.perfectLapsVar = Label(gui, "Perfect Laps");
			results.TotalPointsScore = Label(gui, "Total Points");
			results.TotalCoinsScore = Label(gui, "Total Coins");
			results.LevelGame = Label(gui, "Level Game");
			results.LevelDriver = Label(gui, "Level Driver");
			results.CupChampionship = Add<UITexture>(gui, "Cup");
			results.CupsChampionships = Enumerable.Range(1, 15).Select(i => new Texture2D(1, 1) { name = "Cup " + i }).ToArray();
			GameObject drivers = Obj("Drivers", gui);
			results.DriverLabels = Enumerable.Range(0, 5).Select(i => Label(drivers, "Driver " + i, i == 0 ? "You" : "")).ToArray();
			results.TimeDrivers = Enumerable.Range(0, 5).Select(i => Label(drivers, "Driver Time " + i)).ToArray();
			results.DriverFlags = Enumerable.Range(0, 5).Select(i => Add<UI2DSprite>(drivers, "Driver Flag " + i)).ToArray();
			UIInput input = Add<UIInput>(gui, "Container");
			SubmitPlayerName submit = input.gameObject.AddComponent<SubmitPlayerName>();
			input.onSubmit.Add(new EventDelegate(submit, "onSubmit"));
		}

		/// <summary>TestMediation and TestMediationBack: one CL_Tests draws the buttons of the scene it is in.</summary>
		static void Mediation()
		{
			Obj("Tests").AddComponent<CL_Tests>();
		}

		static void AdsDemo()
		{
			Obj("Ads Demo").AddComponent<global::AdsDemo>();
		}

		static void InterstitialAdDemo()
		{
			Obj("Interstitial Ad Demo").AddComponent<global::InterstitialAdDemo>();
		}

		/// <summary>The capture tool: shows each of the 16 cars in turn and saves playerCar1..16.png.</summary>
		static void CarCapture()
		{
			Cam(null, "Main Camera", "MainCamera");
			GameObject capture = Obj("Capture");
			capture.AddComponent<ScreenShot>();
			GameObject cars = Obj("Cars");
			ShowAllWeaponsToBeCaptured show = capture.AddComponent<ShowAllWeaponsToBeCaptured>();
			show.CarList = Enumerable.Range(1, 16).Select(i => Obj("playerCar" + i, cars, null, false)).ToArray();
		}
	}
}
