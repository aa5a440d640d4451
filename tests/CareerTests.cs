/*
 * Exercises the career layer of the game: the 64-mission table, car and reward price tables, the
 * player save, the track, config, results, extra-time, colour and achievement query components,
 * and the results scene. Query components come from Query, which adds a fresh component to a new
 * GameObject, so values a test reads back through a second Query call have to outlive the
 * component that wrote them. The results-screen tests first store a race row and config values
 * through StoreRace, then Load the scene and read label texts by path. Several tests call Restart
 * between writing and reading, so those asserts check what survives it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CareerTests : GameTest
{
	/// <summary>
	/// Every call builds a new GameObject and component, so no instance is shared between calls.
	/// </summary>
	static T Query<T>() where T : Component { return new GameObject().AddComponent<T>(); }

	/// <summary>The last race's row and the config values that the results screen reads, written by the test.</summary>
	static void StoreRace(string time, int laps, float distance)
	{
		// The arguments follow the row fields read back later: circuit 2, the time string, 3
		// collisions, the laps, ranking "1", last waypoint 17 and the distance.
		Query<QueryResults>().updateCurrentResults(2, time, 3, laps, "1", 17, distance);
		QueryConfig config = Query<QueryConfig>();
		config.insertConfigValue("playerName", "Ana");
		config.insertConfigValue("rankingPosition", "1");
		Query<QueryTracks>().setActiveTrack("track3");
	}

	/// <summary>
	/// Needs three colon-separated fields: "01:02:05" gives 1 * 3600 + 2 * 60 + 5 = 3725, and
	/// "100:00:59" gives 360059; fewer fields throw an index error.
	/// </summary>
	static int Seconds(string hhmmss)
	{
		int[] p = hhmmss.Split(':').Select(int.Parse).ToArray();
		return p[0] * 3600 + p[1] * 60 + p[2];
	}

	static string Text(string path) { return Find<UILabel>(path).text; }

	[Fact]
	public void MissionsGiveTypeLevelCircuitTitleAndTheNextOne()
	{
		PlayerData.Instance.setMissionCompleted(0);
		PlayerData.Instance.setMissionCompleted(1);
		Missions missions = Missions.Instance;
		Assert.Equal(64, missions.missions.Count);
		Mission duel = missions.getMission(2);
		Assert.Equal(Mission.Type.Duel, duel.type);
		Assert.Equal("Downtown Duel", duel.title);
		Assert.Equal(140, duel.levelRequired);
		Assert.Equal(0, duel.circuitId);
		Assert.True(missions.getMission(1).completed);
		Assert.Same(duel, missions.getNextMission());
		Assert.Equal(1, missions.getCurrentLevel());
		Assert.Equal(0, missions.getCurrentPhase());
		Assert.Equal(0, missions.getCurrentWorld());
		Assert.Equal(Enumerable.Range(16, 16), missions.getMissionsForPhase(1, 0).Select(m => m.id));
	}

	[Fact]
	public void MissionLayoutHasADuelEveryThirdLevelValidCircuitsAndTitleCasedTitles()
	{
		List<Mission> all = Missions.Instance.missions;
		for (int id = 0; id < 64; id++)
		{
			Mission m = all[id];
			Assert.Equal(id, m.phaseNumber * 16 + m.levelNumber);
			Assert.Same(m, Missions.Instance.getMission(m.levelNumber, m.phaseNumber, 0));
			Assert.Equal(100 + 20 * id, m.levelRequired);
			Assert.Equal(m.levelNumber % 3 == 2 ? Mission.Type.Duel : m.levelNumber % 3 == 0 ? Mission.Type.Chrono : Mission.Type.Race, m.type);
			Assert.InRange(m.circuitId, 0, m.type == Mission.Type.Duel ? 3 : 4);
			Assert.False(m.completed);
		}
		// Phase 0 has duels at levels 2, 5, 8, 11 and 14, whose circuits cycle through four
		// values, while its other eleven levels cycle through five.
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, all.Where(m => m.phaseNumber == 0 && m.type == Mission.Type.Duel).Select(m => m.circuitId));
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0 }, all.Where(m => m.phaseNumber == 0 && m.type != Mission.Type.Duel).Select(m => m.circuitId));
		Assert.Equal("Harbour Head To Head", all[24].title);
		Assert.Equal("Forest Final Countdown", all[63].title);
		Assert.Equal(Mission.Type.Chrono, all[48].type);
		Assert.Equal(Mission.Type.Race, all[49].type);
	}

	[Fact]
	public void NextMissionIsTheFirstNotDoneAndTheLastWhenAllAreDone()
	{
		Assert.Equal(0, Missions.Instance.getNextMission().id);
		Assert.Empty(Missions.Instance.getMissionsForPhase(4, 0));
		Restart();
		PlayerData.Instance.setMissionCompleted(0);
		PlayerData.Instance.setMissionCompleted(2);
		PlayerData.Instance.setMissionCompleted(20);
		// The next mission is the first one not done, but the expected current level and phase (4
		// and 1) are those of mission 20, the highest completed.
		Assert.Equal(1, Missions.Instance.getNextMission().id);
		Assert.Equal(4, Missions.Instance.getCurrentLevel());
		Assert.Equal(1, Missions.Instance.getCurrentPhase());
		Restart();
		for (int id = 0; id < 64; id++) PlayerData.Instance.setMissionCompleted(id);
		// With every mission done, there is no undone one left, so the last mission, id 63 (phase
		// 3, level 15), is returned.
		Assert.Equal(63, Missions.Instance.getNextMission().id);
		Assert.Equal(15, Missions.Instance.getCurrentLevel());
		Assert.Equal(3, Missions.Instance.getCurrentPhase());
	}

	[Fact]
	public void PricesAndRewardsComeFromThePhaseTables()
	{
		Assert.Equal(0, FDAdvanceController.getCarCost(0));
		Assert.Equal(1300, FDAdvanceController.getCarCost(1));
		Assert.Equal(60000, FDAdvanceController.getCarCost(15));
		Assert.Equal(1400, FDAdvanceController.getImprovementCarCost(5, 2));
		Assert.Equal(1000, FDAdvanceController.getRewardPerLevel(3, 0));
		Assert.Equal(3100, FDAdvanceController.getRewardPerLevel(4, 1));
		Assert.Equal(200, FDAdvanceController.getRewardPerFarm(8, 0));
		Assert.Equal(3500, FDAdvanceController.getRewardPerFarm(15, 2));
	}

	[Fact]
	public void UpgradeCostIndexesThePhaseTableOfTheCarAtEachPhaseBoundary()
	{
		// Each row holds the two arguments and the expected cost; the first arguments pair the
		// ends of the ranges 0–3, 8–11 and 12–15.
		int[,] cases = { { 0, 1, 100 }, { 3, 4, 400 }, { 8, 1, 2000 }, { 11, 4, 3500 }, { 12, 1, 4500 }, { 15, 4, 7000 } };
		for (int i = 0; i < cases.GetLength(0); i++)
			Assert.Equal(cases[i, 2], FDAdvanceController.getImprovementCarCost(cases[i, 0], cases[i, 1]));
	}

	[Fact]
	public void PhasesPastTheThirdUseItsTable()
	{
		// Phases 7 and 5 give the values the test name ties to the third phase's table.
		Assert.Equal(16000, FDAdvanceController.getRewardPerLevel(15, 7));
		Assert.Equal(7000, FDAdvanceController.getRewardPerFarm(15, 5));
	}

	[Fact]
	public void PlayerSaveOutlastsASecondRun()
	{
		PlayerData player = PlayerData.Instance;
		player.coins = 2500;
		player.setCarUnlocked(3);
		player.setTrackUnlocked(1);
		player.recalculateTotalPoints();
		player.setMissionCompleted(5);
		player.setCarTireColorId(2, 4);
		// Everything set above is asserted again after Restart, so it has to be stored where a
		// restart reads it back.
		Restart();
		player = PlayerData.Instance;
		Assert.Equal(2500, player.coins);
		Assert.True(player.isCarUnlocked(3));
		// The 400 points are what recalculateTotalPoints gave with car 3 and track 1 unlocked
		// before the restart.
		Assert.Equal(400, player.points);
		Assert.True(player.isMissionCompleted(5));
		Assert.True(Missions.Instance.getMission(5).completed);
		Assert.Equal(5, Missions.Instance.getCurrentLevel());
		Assert.Equal(4, player.getCarTireColorId(2));
		// Track index 1 from setTrackUnlocked shows up under the tag "track2", and
		// isPurchasedTrack answers 1 or 0 rather than a bool.
		Assert.Equal(1, Query<QueryTracks>().isPurchasedTrack("track2"));
	}

	[Fact]
	public void TracksListPricesPurchasesAndTheActiveTrack()
	{
		QueryTracks tracks = Query<QueryTracks>();
		List<TracksTags> list = tracks.getAllSpecTrack();
		Assert.Equal(new[] { "track1", "track2", "track3", "track4", "track5" }, list.Select(t => t.tracktag));
		Assert.Equal(new[] { 0, 500, 1000, 1500, 2000 }, list.Select(t => t.moneyToUnlock));
		Assert.Equal("Memphis Streets", list[2].name);
		Assert.Equal(1000, tracks.getMoneyToUnlockTrack("track3"));
		Assert.Equal(0, tracks.isPurchasedTrack("track2"));
		tracks.purchaseTrack("track2");
		Assert.Equal(1, tracks.isPurchasedTrack("track2"));
		Assert.Equal(2, tracks.numberOfTracksPurchased());
		tracks.purchaseAllTracks();
		Assert.Equal(5, tracks.numberOfTracksPurchased());
		Assert.All(tracks.getAllSpecTrack(), t => Assert.Equal(1, t.purchased));
		tracks.setActiveTrack("track3");
		// The active track is set by its tag but read back as its number only: "track3" gives "3".
		Assert.Equal("3", tracks.getActiveTrack());
	}

	[Fact]
	public void TracksStartWithTrackOneOnly()
	{
		QueryTracks tracks = Query<QueryTracks>();
		// A fresh save has only track1 bought and active.
		Assert.Equal("1", tracks.getActiveTrack());
		Assert.Equal(new[] { 1, 0, 0, 0, 0 }, tracks.getAllSpecTrack().Select(t => t.purchased));
		Assert.Equal(1, tracks.numberOfTracksPurchased());
		tracks.purchaseTrack("track5");
		Assert.Equal(new[] { 1, 0, 0, 0, 1 }, tracks.getAllSpecTrack().Select(t => t.purchased));
	}

	[Fact]
	public void ConfigValuesAndTheLastRaceRowReadBack()
	{
		QueryConfig config = Query<QueryConfig>();
		config.insertConfigValue("playerName", "Ana");
		// The update overwrites the value the insert put in, and a key never written reads as an
		// empty string.
		config.updateConfigValue("playerName", "Bea");
		Assert.Equal("Bea", config.getConfigValue("playerName"));
		Assert.Equal("", config.getConfigValue("perfectLaps"));
		QueryResults results = Query<QueryResults>();
		Assert.Empty(results.getResults());
		results.updateCurrentResults(1, "99", 0, 2, "3", 5, 100f);
		// The second call replaces the first row rather than adding one, so exactly one row
		// remains, holding the second call's values.
		results.updateCurrentResults(2, "83.7", 3, 4, "2", 17, 2500f);
		LastResults row = Assert.Single(results.getResults());
		Assert.Equal(new object[] { 2, "83.7", 3, 4, "2", 17, 2500f }, new object[] { row.circuitId, row.time_played, row.collisions, row.laps, row.ranking, row.lastWayPoint, row.distance });
	}

	[Fact]
	public void ExtraTimeIsSeventyAtTheFirstCheckpointAndFourteenLater()
	{
		QueryExtraTimes times = Query<QueryExtraTimes>();
		// The third argument decides the value: 0 gives 70, and any other value tried gives 14,
		// whatever the first two are.
		Assert.Equal(70f, times.getExtratime(1, 1, 0));
		Assert.Equal(14f, times.getExtratime(1, 1, 1));
		Assert.Equal(14f, times.getExtratime(2, 3, 5));
		Assert.Equal(70f, times.getExtratime(0, 0, 0));
		Assert.Equal(14f, times.getExtratime(15, 4, 2));
	}

	[Fact]
	public void CarColoursOneRowPerColourAndAchievementsReadBack()
	{
		List<Carcolors> colours = Query<QueryCarcolors>().getColorsOfCar(2);
		Assert.Equal(Query<ColorManager>().MainColor.Length, colours.Count);
		Assert.Equal(System.Enum.GetNames(typeof(ColorManager.CarColors)), colours.Select(c => c.color));
		Assert.Equal(Enumerable.Range(0, 8), colours.Select(c => c.numcolor));
		// Car 2's colour ids run 16 to 23, that is 2 * 8 plus the colour number 0 to 7, in the
		// enum's name order.
		Assert.Equal(Enumerable.Range(16, 8), colours.Select(c => c.id));
		Assert.All(colours, c => Assert.Equal(2, c.carid));
		QueryAchievements achievements = Query<QueryAchievements>();
		string id = achievements.buildAchievementIDString(1, 3, "laps");
		achievements.setAchievementAchieved(id, 7);
		Achievements read = achievements.getAchievementData(id);
		Assert.Equal(7, read.value);
		Assert.True(read.achieved);
		Assert.Equal(7, achievements.getAchievementDataConsecutiveLaps(1, 3).value);
		List<Achievements> list = achievements.getAchievementsList("laps");
		// The "laps" list holds 5 * 16 entries, and only the one set above is achieved.
		Assert.Equal(5 * 16, list.Count);
		Assert.True(list.Single(a => a.trackid == 1 && a.carid == 3).achieved);
		Assert.Equal(1, list.Count(a => a.achieved));
	}

	[Fact]
	public void AchievementsNotSetReadAsZeroAndEveryAchievementHasItsOwnId()
	{
		QueryAchievements achievements = Query<QueryAchievements>();
		Achievements none = achievements.getAchievementDataConsecutiveLaps(0, 2);
		Assert.Equal(0, none.value);
		Assert.False(none.achieved);
		achievements.setAchievementAchieved(achievements.buildAchievementIDString(0, 2, "laps"), 3);
		// Track 0 with car 2 and track 2 with car 0 are separate achievements, so argument order
		// matters.
		Assert.False(achievements.getAchievementDataConsecutiveLaps(2, 0).achieved);
		Assert.DoesNotContain(achievements.getAchievementsList("speed"), a => a.achieved);
		List<Achievements> laps = achievements.getAchievementsList("laps");
		// All 80 "laps" entries have distinct achievement ids and row ids 0 to 79 in order.
		Assert.Equal(80, laps.Select(a => a.achievementid).Distinct().Count());
		Assert.Equal(Enumerable.Range(0, 80), laps.Select(a => a.id));
		Assert.All(laps, a => Assert.Equal("laps", a.type));
	}

	[Fact]
	public void ResultsScreenShowsTheStoredRaceAndFourSlowerRivals()
	{
		StoreRace("3725", 4, 2500f);
		PlayerData.Instance.coins = 1234567;
		PlayerData.Instance.setCarUnlocked(3);
		PlayerData.Instance.recalculateTotalPoints();
		Load("EscenaPuntuaciones");
		// The stored time "3725" counts seconds: 1 h, 2 min, 5 s.
		Assert.Equal("01:02:05", Text("GUI/Time"));
		Assert.Equal("2.5 km", Text("GUI/Distance"));
		// Four stored laps show as "3", one less than stored.
		Assert.Equal("3", Text("GUI/Laps"));
		Assert.Equal("1", Text("GUI/Ranking"));
		Assert.Equal("Ana", Text("GUI/Player Name"));
		// Coins show with comma thousands separators, and the distance 2500 shows as "2.5 km".
		Assert.Equal("1,234,567", Text("GUI/Total Coins"));
		Assert.Equal("400", Text("GUI/Total Points"));
		Assert.Equal("Level 7", Text("GUI/Level Game"));
		Assert.Equal("EXPERT", Text("GUI/Level Driver"));
		Assert.Equal("Cup 7", Find<UITexture>("GUI/Cup").mainTexture.name);
		Assert.Equal("You", Text("GUI/Drivers/Driver 0"));
		Assert.Equal("01:02:05", Text("GUI/Drivers/Driver Time 0"));
		// DriverNames is a private instance field of CodeDataResults on "GUI/Camera", read by
		// reflection, so renaming it breaks this test.
		string[] names = (string[])typeof(CodeDataResults).GetField("DriverNames", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<CodeDataResults>("GUI/Camera"));
		for (int i = 1; i <= 4; i++)
		{
			// Each rival finishes 10 to 44 seconds (both inclusive) after the driver above, so the
			// list is slowest last.
			Assert.InRange(Seconds(Text("GUI/Drivers/Driver Time " + i)) - Seconds(Text("GUI/Drivers/Driver Time " + (i - 1))), 10, 44);
			Assert.Contains(Text("GUI/Drivers/Driver " + i), names);
			// All four rivals are expected to show the same flag sprite name.
			Assert.Equal("74310", Find<UI2DSprite>("GUI/Drivers/Driver Flag " + i).sprite2D.name);
		}
	}

	[Fact]
	public void ResultsTimeIsCutAtTheDotHoursKeepAllDigitsAndLapsStayAtZero()
	{
		StoreRace("83.7", 0, 750f);
		Load("EscenaPuntuaciones");
		// The time "83.7" is cut at the dot to 83 s, that is 1 min 23 s; 750 shows as "0.75 km",
		// and zero stored laps stay "0" rather than going negative.
		Assert.Equal("00:01:23", Text("GUI/Time"));
		Assert.Equal("0.75 km", Text("GUI/Distance"));
		Assert.Equal("0", Text("GUI/Laps"));
		Query<QueryResults>().updateCurrentResults(2, "360059", 0, 1, "1", 0, 0f);
		Load("EscenaPuntuaciones");
		// 360059 s is 100 h, 0 min, 59 s, and the hours keep all three digits; a stored lap count
		// of 1 shows as "0".
		Assert.Equal("100:00:59", Text("GUI/Time"));
		Assert.Equal("0", Text("GUI/Laps"));
		Assert.False(Logged("Exception"));
	}

	[Fact]
	public void CupLevelIsThreePerTrackByScoreInterval()
	{
		StoreRace("60", 1, 0f);
		Load("EscenaPuntuaciones");
		CodeDataResults results = Find<CodeDataResults>("GUI/Camera");
		// Rows are score, second argument and expected level: 1 gives levels 1 to 3, 2 gives 4 to
		// 6, 3 gives 7 to 9, and the score picks one within that group, with −5 still giving the
		// lowest.
		int[,] cases = { { -5, 1, 1 }, { 999999, 1, 1 }, { 1000000, 1, 2 }, { 2499999, 1, 2 }, { 2500000, 1, 3 }, { 6499999, 2, 4 }, { 8500000, 2, 6 }, { 12500000, 3, 8 } };
		for (int i = 0; i < cases.GetLength(0); i++)
		{
			results.SetPlayerStatus(cases[i, 0], cases[i, 1]);
			Assert.Equal("Level " + cases[i, 2], Text("GUI/Level Game"));
			Assert.Equal("Cup " + cases[i, 2], Find<UITexture>("GUI/Cup").mainTexture.name);
		}
	}

	[Fact]
	public void SubmitPutsTheShownPlayerNameIntoTheInput()
	{
		StoreRace("60", 1, 0f);
		Load("EscenaPuntuaciones");
		UIInput input = Find<UIInput>("GUI/Container");
		input.isSelected = true;
		Type("GUI/Container|Submit");
		// The input takes the player name StoreRace stored, loses its selection and the name is
		// logged.
		Assert.Equal("Ana", input.value);
		Assert.False(input.isSelected);
		Assert.True(Logged("Player Name: Ana"));
	}
}
