using UnityEngine;

/// <summary>
/// The career's layout: mission type and level of improvement required per level and phase.
/// </summary>
public class FDLevelsController {
	/// <summary>
	/// Every third level is a duel (2, 5, 8...); the others alternate Chrono (0, 3...) and Race (1, 4...).
	/// </summary>
	public static Mission.Type getMissionTypeForLevel(int level, int phase) {
		switch(level % 3) {
		case 2:
			return Mission.Type.Duel;
		case 0:
			return Mission.Type.Chrono;
		default:
			return Mission.Type.Race;
		}
	}

	/// <summary>
	/// 100 for the first mission and 20 more for each one after it, across phases: level 4 of
	/// phase 1 gives 100 + 20 * 20 = 500.
	/// </summary>
	public static int getLevelOfImprovementRequired(int level, int phase) {
		return 100 + 20 * (phase * Missions.LEVELS_PER_PHASE + level);
	}
}
