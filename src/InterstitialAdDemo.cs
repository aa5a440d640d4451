/*
 * Sets up one interstitial ad in test mode, using AdMob on WP8, iOS and Android. Pressing the
 * button calls Cache. When eventCallback later receives the Cached event it calls Show, so the ad
 * appears once it has loaded, not at the moment of the click. Creation results and errors are only
 * logged.
 */
using Reign;
using UnityEngine;

public class InterstitialAdDemo : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start. Both the button handler and the Cached event use it.
    /// </summary>
    private static InterstitialAd ad;

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);

        var interstitialAdDesc = new InterstitialAdDesc();
        interstitialAdDesc.Testing = true;
        interstitialAdDesc.EventCallback = this.eventCallback;

        interstitialAdDesc.WP8_AdAPI = InterstitialAdAPIs.AdMob;
        interstitialAdDesc.WP8_AdMob_UnitID = string.Empty;

        interstitialAdDesc.iOS_AdAPI = InterstitialAdAPIs.AdMob;
        interstitialAdDesc.iOS_AdMob_UnitID = string.Empty;

        interstitialAdDesc.Android_AdAPI = InterstitialAdAPIs.AdMob;
        interstitialAdDesc.Android_AdMob_UnitID = string.Empty;

        ad = InterstitialAdManager.CreateAd(interstitialAdDesc, this.createdCallback);
    }

    private void createdCallback(bool success)
    {
        Debug.Log(success);

        if(!success)
        {
            Debug.LogError("Failed to create InterstitialAd!");
        }
    }

    private void eventCallback(InterstitialAdEvents adEvent, string eventMessage)
    {
        Debug.Log(adEvent);


        if(adEvent == InterstitialAdEvents.Error)
        {
            Debug.LogError(eventMessage);
        }


        if(adEvent == InterstitialAdEvents.Cached)
        {
            ad.Show();
        }
    }

    void OnGUI()
    {
        GUI.matrix = Matrix4x4.identity;
        GUI.color = Color.white;
        
        if(GUI.Button(new Rect(0.0f, 0.0f, 128.0f, 64.0f), "Show Ad"))
        {
            InterstitialAdDemo.ad.Cache();
        }
    }

    void Update()
    {
        // Escape quits the app.
        if(Input.GetKeyUp(KeyCode.Escape))
            ApplicationEx.Quit();
    }
}
