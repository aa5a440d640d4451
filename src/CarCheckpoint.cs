/*
 * Holds lap and checkpoint progress, mostly in static fields shared by every instance. Start and
 * initReset zero the counters, store the start position and show lap one, and initReset also
 * clears every checkpoint's passed flag.
 */
using UnityEngine;

public class CarCheckpoint : MonoBehaviour {
    public static bool firstTimeStart;
    public Transform[] checkPointArray;
    public static int currentCheckpoint;
    public static int currentLap,
        currentLapGUI = 1;
    static Vector3 startPos;
	public int perfectLapsCounter;
	public bool [] CheckPointsPassed;

    void Start()
    {
        firstTimeStart = true;
        startPos = transform.position;
        currentCheckpoint = 0;
        currentLap = 0;
		currentLapGUI = currentLap + 1;
		perfectLapsCounter = 0;
    }

	public void initReset(){
		for (int i = 0; i < CheckPointsPassed.Length; i++) {
			CheckPointsPassed [i] = false;
		}

		firstTimeStart = true;
		startPos = transform.position;
		currentCheckpoint = 0;
		currentLap = 0;
		currentLapGUI = currentLap + 1;
		perfectLapsCounter = 0;
	}
        
}
