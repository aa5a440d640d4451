/*
 * Creates one banner ad at startup and shows its status on screen, with a button to refresh it by
 * hand. Start fills an AdDesc with test mode on and a provider, placement and size for each
 * platform. It then passes the AdDesc to AdManager.CreateAd along with two callbacks.
 * adCreatedCallback records whether creation worked, and adEvent records refresh, error and click
 * events. Both callbacks write adStatus, which OnGUI draws every frame.
 */
using Reign;
using UnityEngine;

public class AdsDemo : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start from CreateAd. The refresh button calls into it, so it must be set before
    /// the first click.
    /// </summary>
    private static Ad ad;
    /// <summary>
    /// Label text. It starts as "none", and the creation callback and ad events overwrite it, so
    /// the last one to fire wins.
    /// </summary>
    private string adStatus;

    void Start()
    {
        // Keeps this object, and with it the callbacks bound to it, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);

        this.adStatus = "none";

        var adDesc = new AdDesc();
        adDesc.Testing = true;
        adDesc.Visible = true;
        // Only Refreshed, Error and Clicked change the status. Any other event kind leaves it as
        // it was.
        adDesc.EventCallback = this.adEvent;

        // In the editor a test ad is drawn at bottom centre, 256 by 32, at GUI scale 1.0. The BB10
        // settings below use scale 2.0.
        adDesc.Editor_AdAPI = AdAPIs.EditorTestAd;
        adDesc.Editor_AdGravity = AdGravity.BottomCenter;
        adDesc.Editor_AdWidth = 256;
        adDesc.Editor_AdHeight = 32;
        adDesc.Editor_MillennialMediaAdvertising_APID = string.Empty;
        adDesc.Editor_MillennialMediaAdvertising_AdGravity = AdGravity.BottomCenter;
        adDesc.Editor_GuiAdScale = 1.0f;

        adDesc.Win8_AdAPI = AdAPIs.MicrosoftAdvertising;
        adDesc.Win8_MicrosoftAdvertising_ApplicationID = string.Empty;
        adDesc.Win8_MicrosoftAdvertising_UnitID = string.Empty;
        adDesc.Win8_MicrosoftAdvertising_AdGravity = AdGravity.BottomCenter;
        adDesc.Win8_MicrosoftAdvertising_AdSize = Win8_MicrosoftAdvertising_AdSize.Size_300x50;

        adDesc.WP8_AdAPI = AdAPIs.MicrosoftAdvertising;
        adDesc.WP8_MicrosoftAdvertising_ApplicationID = string.Empty;
        adDesc.WP8_MicrosoftAdvertising_UnitID = string.Empty;
        adDesc.WP8_MicrosoftAdvertising_AdGravity = AdGravity.BottomCenter;
        adDesc.WP8_MicrosoftAdvertising_AdSize = WP8_MicrosoftAdvertising_AdSize.Size_300x50;
        adDesc.WP8_AdMob_UnitID = string.Empty;
        adDesc.WP8_AdMob_AdGravity = AdGravity.BottomCenter;
        adDesc.WP8_AdMob_AdSize = WP8_AdMob_AdSize.Banner;

        adDesc.BB10_AdAPI = AdAPIs.BlackBerryAdvertising;
        adDesc.BB10_BlackBerryAdvertising_ZoneID = string.Empty;
        adDesc.BB10_BlackBerryAdvertising_AdGravity = AdGravity.BottomCenter;
        adDesc.BB10_BlackBerryAdvertising_AdSize = BB10_BlackBerryAdvertising_AdSize.SixHundredForty_By_One_Hundred;
        adDesc.BB10_MillennialMediaAdvertising_APID = string.Empty;
        adDesc.BB10_MillennialMediaAdvertising_AdGravity = AdGravity.BottomCenter;
        adDesc.BB10_GuiAdScale = 2.0f;

        adDesc.iOS_AdAPI = AdAPIs.AppleAdvertising;
        adDesc.iOS_iAd_AdGravity = AdGravity.BottomCenter;
        adDesc.iOS_AdMob_AdGravity = AdGravity.BottomCenter;
        adDesc.iOS_AdMob_UnitID = string.Empty;
        adDesc.iOS_AdMob_AdSize = iOS_AdMob_AdSize.Banner;

        adDesc.Android_AdAPI = AdAPIs.GoogleAdvertising;
        adDesc.Android_AdMob_UnitID = string.Empty;
        adDesc.Android_AdMob_AdGravity = AdGravity.BottomCenter;
        adDesc.Android_AdMob_AdSize = Android_AdMob_AdSize.Banner;
        adDesc.Android_AmazonAds_ApplicationKey = string.Empty;
        adDesc.Android_AmazonAds_AdSize = Android_AmazonAds_AdSize.Banner;
        adDesc.Android_AmazonAds_AdGravity = AdGravity.BottomCenter;

        // Whether creation succeeded is reported through adCreatedCallback, not through the
        // returned handle.
        ad = AdManager.CreateAd(adDesc, this.adCreatedCallback);
    }

    private void adCreatedCallback(bool succeeded)
    {
        adStatus = (succeeded ? "Ads Succeded" : "Ads Failed");
    }

    private void adEvent(AdEvents adEvent, string eventMessage)
    {
        // No default case, so event kinds other than these three leave the previous text on
        // screen.
        switch(adEvent)
        {
            case AdEvents.Refreshed:
            {
                this.adStatus = "Refreshed";
                break;
            }

            case AdEvents.Error:
            {
                // Appends the message that comes with the event, so the label shows why the error
                // happened.
                this.adStatus = "Error: " + eventMessage;
                break;
            }

            case AdEvents.Clicked:
            {
                this.adStatus = "Clicked";
                break;
            }
        }
    }

    void OnGUI()
    {
        // Resets the GUI matrix and colour so scale or tint left by other GUI code does not affect
        // these controls.
        GUI.matrix = Matrix4x4.identity;
        GUI.color = Color.white;

        // The label starts halfway down the screen. Screen.height / 2 is integer division, so 1080
        // gives y 540 and 1081 also gives 540.
        GUI.Label(new Rect(0.0f, Screen.height / 2, 256.0f, 64.0f), "Ad status: " + this.adStatus);

        if(GUI.Button(new Rect(0.0f, 0.0f, 128.0f, 64.0f), "Manual Refresh"))
        {
            AdsDemo.ad.Refresh();
        }
    }

    void Update()
    {
        // Escape, which is also the Android back button, quits through ApplicationEx.
        if(Input.GetKeyUp(KeyCode.Escape))
            ApplicationEx.Quit();
    }
}
