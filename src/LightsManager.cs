/*
 * Fades the front lights in or out in 0.05 steps every 0.03 s, and each switch cancels the
 * opposite fade first so the two repeating steps never run together.
 */
using UnityEngine;

public class LightsManager : MonoBehaviour {

	public GameObject[] FrontLights;
	public GameObject[] BackLights;

	/// <summary>
	/// Fade-in ceiling, checked only against the first front light.
	/// </summary>
	private float MAXLIGHT=0.55f;

	public void SwitchOnLights () {
		CancelInvoke("ColdingLights");
		if (FrontLights.Length>0)
			InvokeRepeating("WarmingLights",0.2f,0.03f);
			
	}
	
	public void SwitchOffLights () {
		CancelInvoke("WarmingLights");
		if (FrontLights.Length>0)
			InvokeRepeating("ColdingLights",0.2f,0.03f);		
	}

	public void SwitchOnFlaresOnly(){
		for (int i=0;i<FrontLights.Length;i++) {
			// The Light is disabled afterwards so only the added flare remains visible.
			FrontLights[i].AddComponent<LensFlare>();
			FrontLights[i].GetComponent<LensFlare>().flare=FrontLights[i].light.flare;
			FrontLights[i].GetComponent<LensFlare>().brightness=0.5f;
			FrontLights[i].GetComponent<Light>().enabled=false;
		}
	}

	void WarmingLights(){

		if (FrontLights[0].light.intensity<MAXLIGHT) {
			for (int i=0;i<FrontLights.Length;i++) {
				FrontLights[i].light.intensity+=0.05f;
			}
		}

		if (FrontLights[0].light.intensity>MAXLIGHT)
			CancelInvoke("WarmingLights");


	}

	void ColdingLights(){

		for (int i=0;i<FrontLights.Length;i++) {
			FrontLights[i].light.intensity-=0.05f;
		}

		// Only the first light decides when the fade-out stops.
		if (FrontLights[0].light.intensity<=0f)
			CancelInvoke("ColdingLights");


	}

}
