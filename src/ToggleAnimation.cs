using UnityEngine;

public class ToggleAnimation : MonoBehaviour {
	
	bool changingAnimation; 
	int currentAnimation;
	Animation scriptAnimation;
	// Use this for initialization
	void Start () {
		scriptAnimation = transform.animation;
	}
	
	// Update is called once per frame
	void Update () {
		// changingAnimation is never reset here, so only the first press of T plays the animation.
		if(Input.GetKeyDown("t") && changingAnimation != true) { 
			changingAnimation = true;
			NavigateAnimations();
		}
		
	}
	
	
	void NavigateAnimations(){
		animation.Play();	
			
	}
}
