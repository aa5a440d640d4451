/*
 * Runs a side-by-side drag race between the player's car and an AI copy of the same car. When the
 * level-start event arrives, it looks up the UI by tag and loads the selected car prefab twice,
 * once from Resources and once from the level's asset bundle. It then swaps components on each
 * copy and parks both cars as kinematic bodies at their start points. A start request runs a
 * countdown coroutine, after which KeepOnStarting hands the player car to mobile and NGUI
 * dashboard input, releases physics on both cars and raises OnStartRace. Crossing the finish line
 * records the winner and switches to the static look-at camera; the finish-game event then freezes
 * both cars and opens the stats popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ParallelRaceController : MonoBehaviour {

	/// <summary>
	/// Assigned at the end of initCarPlayer, so it stays unset until the level-start event has run;
	/// Update, the finish handlers and KeepOnStarting all read it.
	/// </summary>
	[HideInInspector]
	public RCCCarControllerV2 RCCCarPlayerController;	
	private RCCCarControllerV2 RCCCarAIController; 


	/// <summary>
	/// Set true only in KeepOnStarting when the countdown ends; until then Update writes nothing to
	/// the speed label.
	/// </summary>
	private bool _startedRace = false;
	public GameObject CarPlayer;
	public GameObject AICar;
	/// <summary>
	/// Both car arrays are reallocated in HandleOnStartRealLevel with sizes from BagConstants, so
	/// any Inspector contents are discarded; only the slot at PlayerData.Instance.carSelected is
	/// ever filled.
	/// </summary>
	public GameObject[] playerCars;
	public GameObject[] AICars;
	public GameObject SpeedLabelPlayer;
	public GameObject SpeedLabelAI;
	public GameObject GearLabelPlayer;
	public GameObject GearLabelAI;

	/// <summary>
	/// Written by the car controller's suggestion events (true on a perfect-shift suggestion, false
	/// on an out-of-perfect one) and read by ShiftGearUP at the moment of the press.
	/// </summary>
	public bool PerfectShiftGear;
	[HideInInspector]
	public bool raceAlreadyFinished = false;

	public GameObject GearShiftIndicator;
	public GameObject GearShiftIndicatorOutOfPerfect;

	/// <summary>
	/// Set by HandleOnFinishLineCrossed1 from the crossing object's name and shown by
	/// HandleOnFinishGameCrossed; if that runs first, the null name concatenates as empty text.
	/// </summary>
	private string WinnerName;
	/// <summary>
	/// Holds the countdown step "3", "2" or "1" as WaitToStart advances.
	/// </summary>
	private string startStatus;

	[HideInInspector]
	public RCCDashboardInputs DashboardInputs;
	[HideInInspector]
	public GameObject RPMNeedle;
	[HideInInspector]
	public GameObject KMHNeedle;
	[HideInInspector]
	public GameObject Gear;	
	[HideInInspector]
	public GameObject FinishedRaceWindow;
	public GameObject FinishedRaceLabel;
	public GameObject FinishedRaceWinnerLabel;
	public GameObject FinishedRaceSprite;
	public UIButton startRaceAcceleratorButton;
	public GameObject shiftGearUpButton;
	public GameObject shiftGearDownButton;
	/// <summary>
	/// Countdown sprites found by tag at level start; WaitToStart enables at most one of them at a
	/// time.
	/// </summary>
	private UISprite Counter3;
	private UISprite Counter2;
	private UISprite Counter1;
	public Camera CameraStaticFollow;
	public bool DevelopmentMode;

	public GameObject BodyCarTunning;
	public GameObject[] WheelsTunning;

	public Transform StartAIPosition;
	public Transform StartPlayerPosition;

	/// <summary>
	/// True when the finish-line crosser is not named "AICar"; EnableFinishRaceWindow turns it into
	/// place 1 or 2.
	/// </summary>
	private bool _playerWon;

	/// <summary>
	/// This instance is created by the field initializer rather than found in the scene, and
	/// KeepOnStarting installs it as the player car's brakePedal.
	/// </summary>
	public RCCNGUIController FakeBrakePedal = new RCCNGUIController();	

	/// <summary>
	/// The events are static, so subscribers attach to the type rather than to a scene instance,
	/// and each raise is guarded by a null check. OnCarPlayerCreated fires in initCarPlayer before
	/// RCCCarPlayerController is assigned, so its handlers still see the previous value of that
	/// field.
	/// </summary>
	public delegate void StartRace();
	public static event StartRace OnStartRace;

	public delegate void CarPlayerCreated();
	public static event CarPlayerCreated OnCarPlayerCreated;
	
	public delegate void ShiftGearUPRequested();
	public static event ShiftGearUPRequested OnShiftGearUPRequested;
	
	public delegate void ShiftGearDownRequested();
	public static event ShiftGearDownRequested OnShiftGearDownRequested;

   public delegate void DidPerfectShiftGear();
   public static event DidPerfectShiftGear OnDidPerfectShiftGear;

   private static ParallelRaceController _instance = null;

   /// <summary>
   /// Reading this before Awake has run only logs an error and returns null; it does not throw.
   /// </summary>
   public static ParallelRaceController Instance { 
      get { 
            if (_instance == null) {
               Debug.LogError("ERROR: No se puede llamar a la instancia de ParallelRaceController hasta que no se haya hecho el Awake del gameobject que contiene el script de ParallelRaceController. Una causa probable es que se esté llamando a ParallelRaceController desde un método Awake.");
            }
            return _instance;
      }         
   }

   /// <summary>
   /// Awake runs before OnEnable, so Instance is already set when the subscribed events can first
   /// arrive; a later Awake on another copy would overwrite _instance.
   /// </summary>
   void Awake() {
      _instance = this;
      DevelopmentMode = DorteVik.CL_DebugModeSettings.getDebugMode();
   }

    /// <summary>
    /// OnDisable removes exactly this set of handlers. Two different finish-line events are
    /// handled: checkpoint's resets waypoints, while FinishLineController's picks the winner and
    /// the camera.
    /// </summary>
    void OnEnable()
    {
        RCCCarControllerV2.OnCarGearChange += OnCarShiftGear;
        InitRealLevelParallelController.OnStartRealLevel += HandleOnStartRealLevel;
        checkpoint.OnFinishLineCrossed += HandleOnFinishLineCrossed;
        MissionInfoPopupController.OnStartRaceClicked += HandleOnStartRaceClicked;
        RCCCarControllerV2.OnSuggestShiftGear += HandleOnSuggestShiftGear;
        RCCCarControllerV2.OnSuggestShiftGearOutOfPerfect += HandleOnSuggestShiftGearOutOfPerfect;
        RCCCarControllerV2.OnSuggestHideIndicator += HandleOnSuggestHideIndicator;
        FinishLineController.OnFinishLineCrossed += HandleOnFinishLineCrossed1;
        FinishGameController.OnFinishGameCrossed += HandleOnFinishGameCrossed;
    }

	/// <summary>
	/// Turning off control and making both bodies kinematic stops physics from moving either car
	/// before the stats popup opens.
	/// </summary>
	void HandleOnFinishGameCrossed (GameObject Winner)
	{
		AICar.GetComponent<RCCCarControllerV2>().canControl = false;
		AICar.rigidbody.isKinematic = true;
		RCCCarPlayerController.canControl = false;
		CarPlayer.rigidbody.isKinematic = true;
		AICar.GetComponent<RCCCarControllerV2>().StopEngineSound();
		RCCCarPlayerController.StopEngineSound();
		FinishedRaceWinnerLabel.GetComponent<UILabel>().text = "Winner: " + WinnerName;
		EnableFinishRaceWindow();
	}

	/// <summary>
	/// The AI instance is renamed "AICar" in initAICars, so any other crossing object counts as a
	/// player win.
	/// </summary>
	void HandleOnFinishLineCrossed1 (GameObject Winner)
	{
        WinnerName = Winner.name;
		if(WinnerName == "AICar")
		{
			CameraStaticFollow.GetComponent<CamSmoothLookAt>().target = AICar.transform;
			_playerWon = false;
        } else {
            CameraStaticFollow.GetComponent<CamSmoothLookAt>().target = CarPlayer.transform;
			_playerWon = true;
        }

        // The main camera's listener is disabled before the static camera's listener is enabled,
        // so two AudioListeners are never active together.
        CameraStaticFollow.GetComponent<CamSmoothLookAt>().enabled = true;
		Camera.main.GetComponent<AudioListener>().enabled = false;
		CameraStaticFollow.enabled = true;
		CameraStaticFollow.GetComponent<AudioListener>().enabled = true;
		Camera.main.enabled = false;
	}

    private void EnableFinishRaceWindow()
    {
		// The place argument is 1 when the player won and 2 otherwise; the HUD is hidden before
		// the popup is shown.
		Mission mission = Missions.Instance.getMission(PlayerData.Instance.missionSelected);
		HUDShiftController.Instance.disableHUD();
		StatsPopupController.Instance.show( mission, true, 0, (this._playerWon) ? 1 : 2, this._playerWon);
    }

    /// <summary>
    /// Replaces the start button's whole onClick list with one delegate that calls onClickStart by
    /// its name string, so any responders set in the editor are dropped and renaming that method
    /// breaks the link without a compile error.
    /// </summary>
    void setRespondersButtonClick()
    {
        List<EventDelegate> buttonRepsonders = new List<EventDelegate>();
        EventDelegate buttonResponder = new EventDelegate(this, "onClickStart");
        buttonRepsonders.Add(buttonResponder);
        startRaceAcceleratorButton.GetComponent<UIButton>().onClick = buttonRepsonders;

        List<EventDelegate> shiftGearButtonRepsonders = new List<EventDelegate>();
        EventDelegate ShiftGearButtonResponder = new EventDelegate(this, "ShiftGearUP");
        shiftGearButtonRepsonders.Add(ShiftGearButtonResponder);

        List<EventDelegate> ShiftGearDownButtonRepsonders = new List<EventDelegate>();
        EventDelegate ShiftGearDownButtonResponder = new EventDelegate(this, "ShiftGearDown");
        ShiftGearDownButtonRepsonders.Add(ShiftGearDownButtonResponder);
    }

    void HandleOnSuggestShiftGearOutOfPerfect()
    {
        PerfectShiftGear = false;
    }

    void HandleOnSuggestShiftGear()
    {
        PerfectShiftGear = true;
    }

	void Start()
    {
	}

	/// <summary>
	/// Comes from the mission popup and joins the same path as a direct button click through
	/// StartRacingGame.
	/// </summary>
	void HandleOnStartRaceClicked ()
	{
		StartRacingGame();
	}

	/// <summary>
	/// Rewinds the player's waypoint counters to 0 and 1 when a checkpoint reports the finish line.
	/// </summary>
	void HandleOnFinishLineCrossed()
	{
		CarPlayer.GetComponent<CarAdditionalController>().oldCurrentWaypoint = 0;
		CarPlayer.GetComponent<CarAdditionalController>().currentWaypoint = 1;
	}


    void OnDisable() {
        RCCCarControllerV2.OnCarGearChange -= OnCarShiftGear;
        InitRealLevelParallelController.OnStartRealLevel -= HandleOnStartRealLevel;
        checkpoint.OnFinishLineCrossed -= HandleOnFinishLineCrossed;
        MissionInfoPopupController.OnStartRaceClicked -= HandleOnStartRaceClicked;
        RCCCarControllerV2.OnSuggestShiftGear -= HandleOnSuggestShiftGear;
        RCCCarControllerV2.OnSuggestShiftGearOutOfPerfect -= HandleOnSuggestShiftGearOutOfPerfect;
        RCCCarControllerV2.OnSuggestHideIndicator -= HandleOnSuggestHideIndicator;
        FinishLineController.OnFinishLineCrossed -= HandleOnFinishLineCrossed1;
        FinishGameController.OnFinishGameCrossed -= HandleOnFinishGameCrossed;
        
    }

	void HandleOnSuggestHideIndicator()
	{
	}

    /// <summary>
    /// The order here matters: UI lookups and button wiring come first, the car arrays must exist
    /// before the Load methods index into them, and both cars must exist before their positions are
    /// aligned. Every tagged object must be in the scene, because a missing tag returns null and
    /// the chained GetComponent then throws. DevelopmentMode can only be switched on here, never
    /// off.
    /// </summary>
    void HandleOnStartRealLevel()
    {
		if (InitRealLevelParallelController.Instance.DevelopmentMode)
        {
            DevelopmentMode = true;
        }
		AICars = new GameObject[BagConstants.MAX_NUMBER_AICARS];
      
		GearShiftIndicator = GameObject.FindGameObjectWithTag("GearShiftIndicator");
		GearShiftIndicatorOutOfPerfect = GameObject.FindGameObjectWithTag("GearShiftIndicatorOutOfPerfect");
		SpeedLabelPlayer = GameObject.FindGameObjectWithTag("SpeedLabel");
		SpeedLabelAI = GameObject.FindGameObjectWithTag("SpeedLabelAI");

        // A leading "/" makes Transform.Find search from the hierarchy root, so "UI Root" must be
        // a top-level object.
        Transform trFinishedRaceWindow = this.gameObject.transform.Find("/UI Root").Find("Finish Race Window");
        FinishedRaceWindow = trFinishedRaceWindow.gameObject;
        
        startRaceAcceleratorButton = GameObject.FindGameObjectWithTag("StartButton").GetComponent<UIButton>();
        shiftGearUpButton = GameObject.FindGameObjectWithTag("ShiftGearUp");
        shiftGearDownButton = GameObject.FindGameObjectWithTag("ShiftGearDown");

        FinishedRaceLabel		= FinishedRaceWindow.transform.Find ("Label Finish Race").gameObject;
		FinishedRaceSprite		= FinishedRaceWindow.transform.Find ("Sprite").gameObject;
		FinishedRaceWinnerLabel	= FinishedRaceWindow.transform.Find ("Label Winner").gameObject;

        setRespondersButtonClick();
        
		DashboardInputs = GameObject.FindGameObjectWithTag("Dashboard").GetComponent<RCCDashboardInputs>();
		RPMNeedle = GameObject.FindGameObjectWithTag("RPMNeedle");
		KMHNeedle = GameObject.FindGameObjectWithTag("KMHNeedle");
		Gear	  = GameObject.FindGameObjectWithTag("Gear");
		GearLabelPlayer = GameObject.FindGameObjectWithTag("CurrentGearLabelPlayer");
		GearLabelAI = GameObject.FindGameObjectWithTag("CurrentGearLabelAI");

        Counter3		= GameObject.FindGameObjectWithTag("Counter3").GetComponent<UISprite>();
		Counter2		= GameObject.FindGameObjectWithTag("Counter2").GetComponent<UISprite>();
		Counter1		= GameObject.FindGameObjectWithTag("Counter1").GetComponent<UISprite>();

        // Requests the unloading of assets no longer referenced before the car prefabs are loaded.
        Resources.UnloadUnusedAssets ();

        playerCars = new GameObject[BagConstants.MAX_NUMBER_PLAYERCARS];
		initCarPlayer();
        initAICars();

		// Only z is copied, so the cars line up side by side. For example, a player car at (3, 0,
		// 10) and an AI car at (-3, 0, 12) put the player at (3, 0, 12).
		Vector3 carAIPos = AICar.transform.position;
		Vector3 newCarPlayerPos = new Vector3 (CarPlayer.transform.position.x, CarPlayer.transform.position.y, carAIPos.z);

		CarPlayer.transform.position = newCarPlayerPos;
		// Zeroing both rotations overrides the start rotations applied in the init methods.
		CarPlayer.transform.rotation = Quaternion.Euler (Vector3.zero);

		AICar.transform.rotation = Quaternion.Euler (Vector3.zero);

		Camera.main.GetComponent<CamSmoothFollow>().target = CarPlayer.transform;
				
		CameraStaticFollow.GetComponent<CamSmoothLookAt>().target = CarPlayer.transform;

		RCCCarPlayerController.ParallelRace = true;
	}

    void OnCarShiftGear(int delay, bool isShiftUp)
    {
    }

    void HandleOnEndTimeGame()
    {
        RCCCarPlayerController.canControl = false;
    }

    /// <summary>
    /// Runs the countdown while the start button still waits for it; once started, the race goes on.
    /// </summary>
    void StartRacingGame()
    {
        // WaitToStart hides this button as its first step, so a second start request during the
        // countdown or the race does nothing.
        if (startRaceAcceleratorButton.gameObject.activeSelf) {
            onClickStart();
        }
    }

	void SetupCarAndRace()
	{

	}

	void Update() {
		if (_startedRace)
		{
			// A speed of 87.6 shows "88" and gives the background scroll a speed of
			// RoundToInt(8.76) = 9.
			SpeedLabelPlayer.GetComponent<UILabel>().text =  Mathf.RoundToInt(RCCCarPlayerController.speed).ToString();
			BodyCarTunning.GetComponent<SetScrollSpeedC> ().speed =  Mathf.RoundToInt(RCCCarPlayerController.speed / 10);
		}
	}

	/// <summary>
	/// The AI car uses the same carSelected prefab and table values as the player, except for the
	/// torque.
	/// </summary>
	void initAICars()
	{
        Debug.Log("Player Car Selected: " + PlayerData.Instance.carSelected);

		LoadCarAIResources(PlayerData.Instance.carSelected);

        AICar = Instantiate(AICars[PlayerData.Instance.carSelected]) as GameObject;

        AICar.name = "AICar";

       	// Destroy is deferred to the end of the frame, so the removed components still exist
       	// during the rest of this call.
       	Destroy(AICar.GetComponent<CarAdditionalController>());

		Destroy(AICar.GetComponent<AICarV2>());
		AICar.AddComponent<AICarV2Parallel>();
		AICar.GetComponent<RCCCarControllerV2>().minEngineRPM = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.minrpm);
		AICar.GetComponent<RCCCarControllerV2>().maxEngineRPM = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.rpm);
		// The AI gets 60 less torque than the table value; for example, 300 becomes 240.
		AICar.GetComponent<RCCCarControllerV2>().engineTorque = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.torque) - 60;
		AICar.GetComponent<RCCCarControllerV2>().gearShiftRate = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.gearshiftrate);
		AICar.GetComponent<RCCCarControllerV2>().maxspeed = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.gametopspeed);
		// The numeric traction value is cast straight to WheelType, so the table must hold a value
		// matching one of that enum's members.
		AICar.GetComponent<RCCCarControllerV2>()._wheelTypeChoise = (RCCCarControllerV2.WheelType) DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.traction);
		AICar.GetComponent<RCCCarControllerV2>().brake = 100;

        // Kinematic with no control keeps the AI parked until KeepOnStarting releases it.
        AICar.rigidbody.isKinematic = true;

        AICar.GetComponent<RCCCarControllerV2>().canControl = false;
        AICar.GetComponent<RCCCarControllerV2>().AIController = true;
        AICar.GetComponent<RCCCarControllerV2>().EngineCurveInit();
        AICar.GetComponent<RCCCarControllerV2>().AdjustSuspension(0.1f);

        AICar.GetComponent<RCCCarControllerV2>().SteeringWheel = null;
        AICar.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;

		AICar.transform.position = StartAIPosition.position;
		AICar.transform.localRotation = StartAIPosition.localRotation;

        // Freezing X keeps the car in its lane by blocking sideways movement.
        AICar.rigidbody.constraints = RigidbodyConstraints.FreezePositionX;
	}

	/// <summary>
	/// This runs before initAICars, so SetTunningParts' tag lookups find the player's body and
	/// wheels while the AI copy, built from the same prefab, does not exist yet.
	/// </summary>
	void initCarPlayer()
	{		
		LoadCarPlayerResources(PlayerData.Instance.carSelected);
		CarPlayer = Instantiate (playerCars[PlayerData.Instance.carSelected]) as GameObject;
		Destroy (CarPlayer.GetComponent<CarAdditionalController>());
        Destroy(CarPlayer.GetComponent<CarCheckpoint>());
        Destroy(CarPlayer.GetComponent<RCCDriftController>());
        Destroy(CarPlayer.GetComponent<RCCCarCamera>());

		CarPlayer.AddComponent<CarAdditionalControllerParallel>();

		// Index 0 gives "playerCar1", matching the prefab naming in LoadCarPlayerResources.
		CarPlayer.name = "playerCar" + (PlayerData.Instance.carSelected + 1).ToString();

        CarPlayer.GetComponent<RCCCarControllerV2>().canControl = false;
        CarPlayer.GetComponent<RCCCarControllerV2>().minEngineRPM = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.minrpm);
        CarPlayer.GetComponent<RCCCarControllerV2>().maxEngineRPM = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.rpm);
        CarPlayer.GetComponent<RCCCarControllerV2>().engineTorque = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.torque);
        CarPlayer.GetComponent<RCCCarControllerV2>().gearShiftRate = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.gearshiftrate);
        CarPlayer.GetComponent<RCCCarControllerV2>().maxspeed = DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.gametopspeed);
        CarPlayer.GetComponent<RCCCarControllerV2>()._wheelTypeChoise = (RCCCarControllerV2.WheelType) DataManagerController.Instance.queryCars.getValueCarInfo(PlayerData.Instance.carSelected, QueryCars.infotype.traction);        
		CarPlayer.GetComponent<RCCCarControllerV2>().brake = 100;
		// Manual gearbox: gear changes come from the shift-up and shift-down requests rather than
		// the controller itself.
		CarPlayer.GetComponent<RCCCarControllerV2>().automaticGear = false;
        CarPlayer.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;

        CarPlayer.GetComponent<RCCCarControllerV2>().SteeringWheel = null;
        CarPlayer.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;

        CarPlayer.rigidbody.isKinematic = true;
        
		CarPlayer.transform.position = StartPlayerPosition.position;
		CarPlayer.transform.localRotation = StartPlayerPosition.localRotation;

        CarPlayer.rigidbody.constraints = RigidbodyConstraints.FreezePositionX;

		// The dashboard RPM needle is mapped to sweep from -15 to 225 degrees.
		CarPlayer.GetComponent<RCCCarControllerV2>().minimumRPMNeedleAngle = -15;
		CarPlayer.GetComponent<RCCCarControllerV2>().maximumRPMNeedleAngle = 225;

		SetTunningParts();

        SetCameraFlare();

        // Raised before RCCCarPlayerController is assigned just below.
        if (OnCarPlayerCreated != null)
        {
			OnCarPlayerCreated ();
		}

        RCCCarPlayerController = CarPlayer.GetComponent<RCCCarControllerV2>();
        RCCCarPlayerController.AdjustSuspension(0.1f);
	}

    void SetCameraFlare()
    {
        // The FlareLayer is fetched by type name and may be absent, hence the null check before
        // disabling it in the two listed levels.
        Behaviour cameraFlare = (Behaviour)Camera.main.GetComponent("FlareLayer");
        if (Application.loadedLevelName == "LEVEL_1_0_1" || Application.loadedLevelName == "LEVEL_1_0_3")
        {
            if (cameraFlare != null)
            {
                cameraFlare.enabled = false;
            }
        }
    }

	/// <summary>
	/// In development mode, index 2 loads
	/// "AssetBundleGameBase/Prefabs/GamePlay/PlayerCars/playerCar3" from Resources. Otherwise the
	/// same path with ".prefab" appended is loaded from the level's bundle. A missing asset leaves
	/// a null slot, which Instantiate then rejects.
	/// </summary>
	public void LoadCarPlayerResources(int idx)
	{
		if (DevelopmentMode)
		{
			string assetCarPlayerToLoad = "Prefabs/GamePlay/PlayerCars/playerCar" + (idx + 1).ToString();
			assetCarPlayerToLoad = "AssetBundleGameBase/" + assetCarPlayerToLoad;

			playerCars[idx] = Resources.Load(assetCarPlayerToLoad, typeof(GameObject)) as GameObject;
		}
		else
		{
			string assetCarPlayerToLoad = "Prefabs/GamePlay/PlayerCars/playerCar" + (idx + 1).ToString() + ".prefab";
			playerCars[idx] = InitRealLevelParallelController.Instance.bundle.Load(assetCarPlayerToLoad, typeof(GameObject)) as GameObject;
		}
	}

	/// <summary>
	/// Builds the same paths as LoadCarPlayerResources but stores the result in AICars, so the AI
	/// loads the player's prefab.
	/// </summary>
	public void LoadCarAIResources(int idx)
	{
		if (DevelopmentMode)
		{
			string assetCarAIToLoad = "Prefabs/GamePlay/PlayerCars/playerCar" + (idx + 1).ToString();
			assetCarAIToLoad = "AssetBundleGameBase/" + assetCarAIToLoad;

			AICars[idx] = Resources.Load(assetCarAIToLoad, typeof(GameObject)) as GameObject;
		}
		else
		{
			string assetCarAIToLoad = "Prefabs/GamePlay/PlayerCars/playerCar" + (idx + 1).ToString() + ".prefab";
			AICars[idx] = InitRealLevelParallelController.Instance.bundle.Load(assetCarAIToLoad, typeof(GameObject)) as GameObject;
		}
	}
		 
	void SetTunningParts()
	{
		// Both tag lookups rely on the player car having just been instantiated.
		BodyCarTunning = GameObject.FindGameObjectWithTag("BodyMeshRender");
        WheelsTunning = GameObject.FindGameObjectsWithTag("WheelMeshRender");
		BodyCarColorControllerInParallel.Instance.GetCarColorStored(PlayerData.Instance.carSelected);
	    WheelsColorControllerInParallel.Instance.GetCarColorStored(PlayerData.Instance.carSelected);

        if(BodyCarTunning != null)
        {
            Debug.Log("Body Car Tunning Found");
        }

        Debug.Log("Body Wheels Count: " + WheelsTunning.Length);
        
        // Reading renderer.material gives this renderer its own material instance, so the textures
        // do not change other objects sharing the original material.
        BodyCarTunning.renderer.material.SetTexture ("_EnvSide", Resources.Load<Texture2D> ("Images/2D/GamePlay/envsideRC"));
		BodyCarTunning.renderer.material.SetTexture ("_EnvTop", Resources.Load<Texture2D> ("Images/2D/GamePlay/envtopRC"));
		// The scroll starts stopped and enabled; once the race starts, Update drives its speed
		// from the car's speed.
		BodyCarTunning.GetComponent<SetScrollSpeedC> ().speed = 0;
		BodyCarTunning.GetComponent<SetScrollSpeedC> ().enabled = true;

  }

	/// <summary>
	/// The request event is always raised first; the perfect-shift event follows only if
	/// PerfectShiftGear was true at that moment.
	/// </summary>
	public void ShiftGearUP()
	{
		if (OnShiftGearUPRequested != null)
			OnShiftGearUPRequested();
		
      if(PerfectShiftGear) {
         if (OnDidPerfectShiftGear != null) {
            OnDidPerfectShiftGear();
         }
      }
	}

	public void ShiftGearDown()
	{
		if (OnShiftGearDownRequested != null)
			OnShiftGearDownRequested ();
	}

    /// <summary>
    /// Reached both by the start button's name-string delegate and by StartRacingGame, so it must
    /// stay public with this exact name.
    /// </summary>
    public void onClickStart()
    {
        StartCoroutine(WaitToStart());
	}

    /// <summary>
    /// The player controller gets its input, dashboard and control before physics is released.
    /// OnStartRace is raised before the AI receives control and full torque power.
    /// </summary>
    void KeepOnStarting()
    {
		_startedRace = true;

        RCCCarPlayerController.mobileController = true;
        RCCCarPlayerController.useAccelerometerForSteer = true;
        RCCCarPlayerController.steeringWheelControl = false;

        RCCCarPlayerController.brakePedal = FakeBrakePedal;
        RCCCarPlayerController.ParallelRace = true;
		RCCCarPlayerController.canControl = true;

        RCCCarPlayerController.dashBoard = true;
       	RCCCarPlayerController._dashboardType = RCCCarControllerV2.DashboardType.NGUIDashboard;
        RCCCarPlayerController.NGUIInputs = DashboardInputs;
        RCCCarPlayerController.NGUIRPMNeedle = RPMNeedle;
        RCCCarPlayerController.NGUIKMHNeedle = KMHNeedle;
        RCCCarPlayerController.NGUIGear = Gear;
        
        // Hides the object that holds the KMH needle while the needle itself is still passed to
        // the controller.
        KMHNeedle.transform.parent.gameObject.SetActive(false);
        
        CarPlayer.rigidbody.isKinematic = false;
        AICar.rigidbody.isKinematic = false;

		if (OnStartRace != null)
		{
			OnStartRace();
		}
		AICar.GetComponent<RCCCarControllerV2>().canControl = true;
		AICar.GetComponent<RCCCarControllerV2>().AIController_TorquePower = 1;
    }
	
    /// <summary>
    /// WaitForSeconds uses scaled time. The "3" appears 0.25 s after the click, the engine sound
    /// starts 0.15 s later, and "2" and "1" follow a second apart. The race starts 3.4 s after the
    /// click.
    /// </summary>
    IEnumerator WaitToStart()
    {
        startRaceAcceleratorButton.gameObject.SetActive(false);
        startStatus = "3";
        yield return new WaitForSeconds(0.25f);
        Counter3.enabled = true;
        Counter2.enabled = false;
        Counter1.enabled = false;
        yield return new WaitForSeconds(0.15f);
		CarPlayer.GetComponent<AudioSource>().audio.Play();
        yield return new WaitForSeconds(1);
        startStatus = "2";
        Counter3.enabled = false;
        Counter2.enabled = true;
        Counter1.enabled = false;
        yield return new WaitForSeconds(1);
        startStatus = "1";
        Counter3.enabled = false;
        Counter2.enabled = false;
        Counter1.enabled = true;
        yield return new WaitForSeconds(1);
        Counter3.enabled = false;
        Counter2.enabled = false;
        Counter1.enabled = false;

        KeepOnStarting();
    }

	/// <summary>
	/// Logs each index of the car's gearSpeed array together with its value.
	/// </summary>
	void DebugLogGearSpeedArray(GameObject car)
	{
		Debug.Log("Gear Speed Array Car: " + car.name);
		for(int i = 0; i < car.GetComponent<RCCCarControllerV2>().gearSpeed.Length; i++)
		{
			Debug.Log("Gear: " + i + " Speed: " + car.GetComponent<RCCCarControllerV2>().gearSpeed[i]);
		}
	}
}
