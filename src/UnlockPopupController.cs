/*
 * Shows a popup that offers to unlock a car, a circuit or everything at once. The three show
 * methods set at most one of the car and circuit fields and clear the other. showPopup reads which
 * field is set to choose the title and the cost, and whether to offer buying with coins.
 * onBuyWithCoinsClick charges the coins, unlocks the item, refreshes the matching list and sends
 * an analytics event. closePopup hides every label and button and then the popup itself.
 */
using UnityEngine;

public class UnlockPopupController : MonoBehaviour
{
    public UILabel unlockCarTitle;
    public UILabel unlockCircuitTitle;
    public UILabel specialOfferTitle;
    public UILabel enoughCoinsTextLabel;
    public UILabel notEnoughCoinsTextLabel;
    public UILabel specialOfferTextLabel;
    public UIButton buyWithCoinsButton;
    public UIButton unlockEverythingButton;
    public UIButton unlockEverythingSingleButton;
    
    private GameObject _popup;
    /// <summary>
    /// At most one of _carInfo and _circuitInfo is non-null; when both are null the popup shows the
    /// special offer.
    /// </summary>
    private CarsTags _carInfo;
    private TracksTags _circuitInfo;

    #region SINGLETON PATTERN ------------------------------------
    static UnlockPopupController _instance = null;

    void Awake(){
        _instance = this;
        _popup = transform.GetChild(0).gameObject;
        // Calling closePopup here makes the popup, with all its labels and buttons, start out
        // hidden.
        closePopup();
    }

    void Start () {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public static UnlockPopupController Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.LogWarning("ADVERTENCIA: No se puede llamar a la instancia de UnlockPopupController hasta que no se haya hecho el Awake del gameobject que contiene el script de UnlockPopupController. Una causa probable es que se esté llamando a UnlockPopupController desde un método Awake.");
            }

            return _instance;
        }
    }
    #endregion   

    public void show(CarsTags carInfo) {        
        _carInfo = carInfo;
        _circuitInfo = null;
        showPopup();
    }

    public void show(TracksTags circuitInfo) {
        _carInfo = null;
        _circuitInfo = circuitInfo;
        showPopup();
    }
    
    public void showSpecialOffer() {
        _carInfo = null;
        _circuitInfo = null;
        showPopup();
    }

    public void hide() {
        closePopup();
    }

    public void onCloseClick() {
        closePopup();
    }

    public void onBuyWithCoinsClick() {
        Debug.Log("onBuyWithCoinsClick");
        
        // The coins button is only shown when a car or circuit is set and the player had enough
        // coins when showPopup ran, so the price is taken here with no second check; when _carInfo
        // is null the circuit is assumed.
        if(_carInfo != null) {
            PlayerData.Instance.coins -= FDAdvanceController.getCarCost(_carInfo.idcar);
            PlayerData.Instance.setCarUnlocked(_carInfo.idcar);
            // Points are recalculated before the leaderboard update so that the submitted score
            // includes the new car; unlocking a circuit does neither step.
            PlayerData.Instance.recalculateTotalPoints();
            CarListController.Instance.reloadCars();
            
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GamePlay", "UnlockCar", _carInfo.idcar.ToString());
            if(PlayerData.Instance.GPGSEnabled)
            {
                GPGSController.Instance.updatePointsLeaderboard(PlayerData.Instance.points);
            }
        } else {
            PlayerData.Instance.coins -= _circuitInfo.moneyToUnlock;
            PlayerData.Instance.setTrackUnlocked(_circuitInfo.idtrack);
            CircuitListController.Instance.reloadCircuits();
            
            SA_Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("GamePlay", "UnlockTrack", _circuitInfo.idtrack.ToString());
        }
        
        closePopup();
    }
    
    public void onUnlockEverythingClick() {
        Debug.Log("onUnlockEverythingClick");
        // The purchase itself is handled by IAPController_OLD, and this pop-up stays open.
        IAPController_OLD.Instance.onUnlockAllButtonClick();
    }
    
    public void showPopup(){
        GUISoundController.Instance.playNotificationSound();
        _popup.SetActive(true);
                
        bool unlockingCar = (_carInfo != null);
        bool unlockingCircuit = (_circuitInfo != null);
        
        bool specialOffer = (!unlockingCar && !unlockingCircuit);
        
        // The cost stays 0 for the special offer, which makes enoughCoins true, but the
        // special-offer branch is tested first, so the coins buttons are not shown for it.
        int cost = 0;
        
        if(unlockingCar) {
            cost = FDAdvanceController.getCarCost(_carInfo.idcar);
        }
        
        if(unlockingCircuit) {
            cost = _circuitInfo.moneyToUnlock;
        }
        
        // A circuit costing 500 with 400 coins gives false, so the not-enough text and the single
        // unlock-everything button are shown.
        bool enoughCoins =  (cost <= PlayerData.Instance.coins);
                
        unlockCarTitle.gameObject.SetActive(unlockingCar);
        unlockCircuitTitle.gameObject.SetActive(unlockingCircuit);
        specialOfferTitle.gameObject.SetActive(specialOffer);
        
        
        // showPopup only switches widgets on, so it relies on closePopup having hidden those left
        // over from an earlier showing.
        if(specialOffer) {
            specialOfferTextLabel.gameObject.SetActive(true);
            unlockEverythingSingleButton.gameObject.SetActive(true);   
        } else if (enoughCoins && !specialOffer) {
            enoughCoinsTextLabel.gameObject.SetActive(true);
            buyWithCoinsButton.gameObject.SetActive(true);
            unlockEverythingButton.gameObject.SetActive(true);
        } else {
            notEnoughCoinsTextLabel.gameObject.SetActive(true);
            unlockEverythingSingleButton.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// Switches off every title, text and button before hiding the popup, which leaves a clean
    /// state for the next showPopup.
    /// </summary>
    private void closePopup(){
        unlockCarTitle.gameObject.SetActive(false);
        unlockCircuitTitle.gameObject.SetActive(false);
        specialOfferTitle.gameObject.SetActive(false);
        enoughCoinsTextLabel.gameObject.SetActive(false);
        notEnoughCoinsTextLabel.gameObject.SetActive(false);
        specialOfferTextLabel.gameObject.SetActive(false);
        buyWithCoinsButton.gameObject.SetActive(false);
        unlockEverythingButton.gameObject.SetActive(false);
        unlockEverythingSingleButton.gameObject.SetActive(false);
        
        _popup.SetActive(false);
    }
    
    
}
