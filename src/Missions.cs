/*
 * A lazy singleton holds the mission grid, which is built once on first use of Instance. The
 * constructor walks world, phase and level in order, giving ids 0 to 63. It reads each mission's
 * type, required level, title, circuit and completion from other game data. The query methods scan
 * that list in id order.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class Missions {
	public const int LEVELS_PER_PHASE = 16;
	public const int PHASES_PER_WORLD = 4;
	public const int TOTAL_WORLDS = 1;
	
	public List<Mission> missions;
	
	private static Missions _instance = null;
	
	private Missions() {
		// Generamos la matriz de misiones
		int missionId = 0;
		// 64 equals 1 × 4 × 16 from the constants; missionId advances even past the cap, so each
		// id matches its loop position.
		int totalMissions = 64;
		missions = new List<Mission>();

		// Comprobamos que están todos los circuitos (los circuitos son un número distinto por fase)
		for(int w=0; w<TOTAL_WORLDS; w++) {	// 4 mundos (por ahora sólo un mundo)
			for(int p=0; p<PHASES_PER_WORLD; p++) {	// 4 fases por cada mundo
				for(int l=0; l<LEVELS_PER_PHASE; l++) {	// 16 niveles por fase
					if(missionId < totalMissions) {
						int levelRequired = FDLevelsController.getLevelOfImprovementRequired(l, p);

						Mission.Type missionType = FDLevelsController.getMissionTypeForLevel(l, p);
						string title = Localization.Get("TITLE_" + w + "_" + p + "_" + l);
						title = GeneralFunctions.ToTitleCase(title.ToLower());

						// Duel levels move to the next duel track every third level, and other
						// types skip every third track index. For l = 7, a duel gets 2 and other
						// types get 5, each wrapped by its track count.
						int circuitId = (missionType == Mission.Type.Duel) ? ((l/3) % BagConstants.MAX_NUMBER_DUEL_TRACKS) : ((l - (l/3)) % BagConstants.MAX_NUMBER_TRACKS);

						bool completed = PlayerData.Instance.isMissionCompleted(missionId);
						
						Mission mission = new Mission(missionId, l, p, w, title, levelRequired, missionType, circuitId, completed);
						missions.Add(mission);
					}

					missionId++;
				}
			}
		}
	}

	public static Missions Instance {
		get {
			if(_instance == null) {
				_instance = new Missions();
			}		

			return _instance;
		}
	}

	public Mission getMission(int level, int phase, int world) {
		// For world 0 this is 16 × phase + level, so phase 2, level 5 gives 37, matching the id
		// the constructor assigned.
		return getMission((PHASES_PER_WORLD * world) + (LEVELS_PER_PHASE * phase) + level);
	}

	public Mission getMission(int id) {
		return missions[id];
	}

	/// <summary>
	/// Highest levelNumber among completed missions across all phases; 0 when none is complete.
	/// </summary>
	public int getCurrentLevel() {
		int maxLevel = 0;

		foreach(Mission m in missions) {
			if(m.completed && m.levelNumber > maxLevel) {
				maxLevel = m.levelNumber;
			}
		}

		return maxLevel;
	}

	public int getCurrentPhase() {
		int maxPhase = 0;
		
		foreach(Mission m in missions) {
			if(m.completed && m.phaseNumber > maxPhase) {
				maxPhase = m.phaseNumber;
			}
		}
		
		return maxPhase;
	}

	public int getCurrentWorld() {
		int maxWorld = 0;
		
		foreach(Mission m in missions) {
			if(m.completed && m.worldNumber > maxWorld) {
				maxWorld = m.worldNumber;
			}
		}
		
		return maxWorld;
	}

	public List<Mission> getMissionsForPhase(int phase, int world) {
		List<Mission> missionsForPhase = new List<Mission>();

		foreach(Mission m in missions) {
			if(m.phaseNumber == phase && m.worldNumber == world) {
				missionsForPhase.Add(m);
			}
		}

		return missionsForPhase;
	}

	/// <summary>
	/// Returns the first incomplete mission in id order. If all are complete it returns the last
	/// one, and it returns null only for an empty list.
	/// </summary>
	public Mission getNextMission() {
		Mission nextMission = null;

		foreach(Mission m in missions) {
			if(m.completed) {
				nextMission = m;
			} else {
				return m;
			}
		}

		return nextMission;
	}
}
