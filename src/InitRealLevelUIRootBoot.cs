/*
 * On Awake, puts the splash texture from the general game settings on the UI image.
 */
using UnityEngine;
using DorteVik;

public class InitRealLevelUIRootBoot : MonoBehaviour {
    public UITexture splashImage;
	// Use this for initialization
	void Awake () {
	      splashImage.mainTexture = CL_GeneralGameSettings.getSplashImage ();
	}
}
