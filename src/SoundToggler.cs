/*
 * Rebroadcasts this object's trigger enter and exit callbacks, passing the other collider, through
 * static events that every instance shares.
 */
using UnityEngine;

public class SoundToggler : MonoBehaviour {
	
	public delegate void CarTriggeredSoundEnter(Collider col);
    public static event CarTriggeredSoundEnter OnCarTriggeredSoundEnter;

	public delegate void CarTriggeredSoundExit(Collider col);
    public static event CarTriggeredSoundExit OnCarTriggeredSoundExit;

	void OnTriggerEnter(Collider coll) {		
		
		// Raising is skipped when no handler is subscribed, because invoking a null event throws.
		if (OnCarTriggeredSoundEnter != null)
			OnCarTriggeredSoundEnter(coll);
	}

	void OnTriggerExit(Collider coll) {
		if (OnCarTriggeredSoundExit != null)
			OnCarTriggeredSoundExit(coll);
	}
}
