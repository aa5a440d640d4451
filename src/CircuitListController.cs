using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The circuit list: one row per track, each with a "Lock" child shown while the track is not
/// purchased and a "Selected" child shown on the active track. Needs a QueryTracks on the same
/// GameObject.
/// </summary>
public class CircuitListController : MonoBehaviour {
	public GameObject[] rows = new GameObject[0];

	private static CircuitListController _instance = null;

	void Awake() {
		_instance = this;
	}

	/// <summary>
	/// Null when the scene has no circuit list.
	/// </summary>
	public static CircuitListController Instance {
		get {
			return _instance;
		}
	}

	void Start() {
		for(int i = 0; i < rows.Length; i++) {
			int circuit = i;
			rows[i].GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate { onCircuitClick(circuit); }));
		}
		reloadCircuits();
	}

	public void reloadCircuits() {
		QueryTracks queryTracks = GetComponent<QueryTracks>();
		List<TracksTags> tracks = queryTracks.getAllSpecTrack();
		// getActiveTrack counts from 1.
		int activeTrack = int.Parse(queryTracks.getActiveTrack()) - 1;
		for(int i = 0; i < rows.Length && i < tracks.Count; i++) {
			rows[i].transform.Find("Lock").gameObject.SetActive(tracks[i].purchased == 0);
			rows[i].transform.Find("Selected").gameObject.SetActive(i == activeTrack);
		}
	}

	/// <summary>
	/// A purchased track becomes the active one; another opens the unlock popup.
	/// </summary>
	public void onCircuitClick(int circuit) {
		QueryTracks queryTracks = GetComponent<QueryTracks>();
		TracksTags track = queryTracks.getAllSpecTrack()[circuit];
		if(track.purchased == 1) {
			queryTracks.setActiveTrack(track.tracktag);
			reloadCircuits();
		} else {
			UnlockPopupController.Instance.show(track);
		}
	}
}
