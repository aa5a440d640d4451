/*
 * Quits the application on the next GUI pass after onClick has set a flag, and clears the flag
 * before quitting.
 */
using UnityEngine;

public class ExitApp : MonoBehaviour {

	bool clicked;
	// Use this for initialization
	void Start () {
		clicked = false;
	}
	
	void OnGUI () {
		if (clicked) {

			clicked = false;
			Application.Quit ();
		}
	}

	
	public void onClick ()
	{
		clicked = true;
	}
}
