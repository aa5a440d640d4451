using UnityEngine;

public class SpeedUpdater : MonoBehaviour {

	public UILabel SpeedLbl;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void updateGUISpeed(float speedVar) {
		// Rounds to the nearest integer, so 87.6 shows as 88.
		SpeedLbl.text = Mathf.RoundToInt(speedVar).ToString();
	}
}
