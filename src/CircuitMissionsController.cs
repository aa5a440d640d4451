/*
 * Builds the rows of one phase's missions from Missions, marks the row of
 * PlayerData.missionSelected, and on a tap moves the mark and saves the new selection; the first
 * phase shown is the selected mission's phase.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The mission list of one phase: a CircuitMissionItem row per mission in the grid, the tab of
/// that phase highlighted, and a row's tap selects its mission.
/// </summary>
public class CircuitMissionsController : CL_MonoSingleton<CircuitMissionsController> {
	public UIGrid grid;
	public GameObject missionItemPrefab;
	public CircuitMissionTab[] tabs;

	private List<CircuitMissionItem> _rows = new List<CircuitMissionItem>();

	void Start() {
		reloadMissions(Missions.Instance.getMission(PlayerData.Instance.missionSelected).phaseNumber);
	}

	public void reloadMissions(int phase) {
		// Old rows are destroyed at once rather than at frame end, so Reposition below sees only
		// the new children.
		for(int i = grid.transform.childCount - 1; i >= 0; i--) {
			DestroyImmediate(grid.transform.GetChild(i).gameObject);
		}
		_rows.Clear();

		foreach(Mission mission in Missions.Instance.getMissionsForPhase(phase, 0)) {
			GameObject row = NGUITools.AddChild(grid.gameObject, missionItemPrefab);
			CircuitMissionItem item = row.GetComponent<CircuitMissionItem>();
			item.set(mission);
			if(mission.id == PlayerData.Instance.missionSelected) {
				item.selectRow();
			} else {
				item.deselectRow();
			}
			// Copied to a local so each row's delegate keeps its own id.
			int missionId = mission.id;
			row.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate { selectMission(item, missionId); }));
			_rows.Add(item);
		}

		grid.Reposition();
		// tabs is indexed by phase, so it needs an entry for every phase passed in.
		tabs[phase].select();
	}

	private void selectMission(CircuitMissionItem selected, int missionId) {
		foreach(CircuitMissionItem item in _rows) {
			if(item == selected) {
				item.selectRow();
			} else {
				item.deselectRow();
			}
		}
		PlayerData.Instance.missionSelected = missionId;
	}
}
