/*
 * Static price and reward tables for the game's economy, looked up by car, upgrade, level and
 * phase. Every table has 16 entries. The upgrade-cost tables are split into four phases, and
 * getImprovementCarCost turns a car id and a 1-based upgrade number into a flat index within the
 * phase table. The reward lookups pick a table by phase and index it directly by level.
 */
using UnityEngine;

public class FDAdvanceController : MonoBehaviour
{
	public FDAdvanceController ()
	{
	}

	/// <summary>
	/// Holds 16 entries, so improvementID - 1 + offset * MAX_CAR_UPGRADES must stay below 16 for
	/// every car in the phase.
	/// </summary>
	private static int[] improvementCostPhase0 = {100,100,100,100,200,200,200,200,300,300,300,300,400,400,400,400};
	private static int[] improvementCostPhase1 = {1200,1200,1200,1200,1400,1400,1400,1400,1500,1500,1500,1500,1600,1600,1600,1600};
	private static int[] improvementCostPhase2 = {2000,2000,2000,2000,2500,2500,2500,2500,3000,3000,3000,3000,3500,3500,3500,3500};
	private static int[] improvementCostPhase3 = {4500,4500,4500,4500,5000,5000,5000,5000,6000,6000,6000,6000,7000,7000,7000,7000};

	/// <summary>
	/// Indexed directly by car index from 0 to 15; car 0 costs nothing.
	/// </summary>
	private static int[] carCost = {0,1300,2900,3200,7000,9000,12000,15000,20000,23000,26000,32500,39000,42000,48000,60000};

	private static int[] rewardPerLevelPhase0 = {200,200,200,1000,500,500,500,2000,1200,1200,1200,1600,1800,1800,1800,1800};
	private static int[] rewardPerLevelPhase1 = {2500,2500,2500,2500,3100,3100,3100,3100,3800,3800,3800,3800,4200,4200,4200,4200};
	private static int[] rewardPerLevelPhase2 = {6000,6000,6000,6000,7000,7000,7000,7000,8000,8000,8000,8000,9000,9000,9000,9000};
	private static int[] rewardPerLevelPhase3 = {12000,12000,12000,12000,13000,13000,13000,13000,15000,15000,15000,15000,16000,16000,16000,16000};


	private static int[] rewardPerFarmPhase0 = {100,100,100,100,100,100,100,100,200,200,200,200,500,500,500,500};
	private static int[] rewardPerFarmPhase1 = {1000,1000,1000,1000,1100,1100,1100,1100,1400,1400,1400,1400,1600,1600,1600,1600};
	private static int[] rewardPerFarmPhase2 = {2000,2000,2000,2000,2500,2500,2500,2500,3000,3000,3000,3000,3500,3500,3500,3500};

	private static int[] rewardPerFarmPhase3 = {4500,4500,4500,4500,5000,5000,5000,5000,6000,6000,6000,6000,7000,7000,7000,7000};

	/// <summary>
	/// Cars 0-3, 4-7 and 8-11 use phases 0, 1 and 2, each offset from its first car. For example,
	/// car 5 with improvement 2 and a MAX_CAR_UPGRADES of 4 gives index 2 - 1 + 1 * 4 = 5 in the
	/// phase 1 table, which is 1400.
	/// </summary>
	public static int getImprovementCarCost (int carID, int improvementID)
	{
		if (carID >= 0 && carID <= 3) {
				return improvementCostPhase0 [improvementID - 1 + carID * BagConstants.MAX_CAR_UPGRADES];
		} else if (carID >= 4 && carID <= 7) {
			return improvementCostPhase1 [improvementID - 1 + (carID - 4) * BagConstants.MAX_CAR_UPGRADES];
		} else if (carID >= 8 && carID <= 11) {
			return improvementCostPhase2 [improvementID - 1 + (carID - 8) * BagConstants.MAX_CAR_UPGRADES];
		}

		// Every id above 11, and any negative id, lands here with offset carID - 12; an index
		// outside the 16 entries throws IndexOutOfRangeException.
		return improvementCostPhase3 [improvementID - 1 + (carID - 12) * BagConstants.MAX_CAR_UPGRADES];
	}

	public static int getCarCost (int carIndex)
	{
		return carCost [carIndex];
	}

	/// <summary>
	/// Phases 0, 1 and 2 pick their own table, and any other phase value uses phase 3.
	/// level_completed indexes from 0 to 15; for example, level 3 in phase 0 pays 1000.
	/// </summary>
	public static int getRewardPerLevel (int level_completed, int current_phase)
	{
		if (current_phase == 0) 
			return rewardPerLevelPhase0 [level_completed];
		else if (current_phase == 1)
			return rewardPerLevelPhase1 [level_completed];
		else if (current_phase == 2)
			return rewardPerLevelPhase2 [level_completed];
		else
			return rewardPerLevelPhase3 [level_completed];
	}

	/// <summary>
	/// Selects a farm table by phase the same way as getRewardPerLevel; for example, last level 8
	/// in phase 1 gives 1400.
	/// </summary>
	public static int getRewardPerFarm (int last_level_completed, int current_phase)
	{
		if(current_phase==0)
			return rewardPerFarmPhase0[last_level_completed];
		else if(current_phase==1)
			return rewardPerFarmPhase1[last_level_completed];
		else if(current_phase==2)
			return rewardPerFarmPhase2[last_level_completed];
		else
			return rewardPerFarmPhase3[last_level_completed];
	}
}
