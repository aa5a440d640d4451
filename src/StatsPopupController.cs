/*
 * Shows the end-of-race results popup. While enabled, it listens for the countdown timer's
 * race-finished event, decides whether the race was won and passes the result to show. show pauses
 * the game, blurs the cameras chosen by setCameraGameObjects, fills the position, laps and reward
 * labels, pays out and records a won mission, and hands off to MessagePopupController. The
 * continue, back and restart handlers later read the mission that show stored, set the time scale
 * back to 1, and then either load the main menu or restart the race through GameController.
 */
using System;
using UnityEngine;

public class StatsPopupController : MonoBehaviour
{
    [Header("GUI References")]
    public UIWidget historyModeContainer;
    public UIWidget quickRaceModeContainer;
 
    public UILabel positionLabel;
    public UILabel lapsLabel;
    public UILabel rewardLabel;
    public UILabel winTitleLabel;
    public UILabel loseTitleLabel;
    public UIWidget positionContainer;
    public UIWidget lapsContainer;
    public UIWidget rewardContainer;

    /// <summary>
    /// The first child of this object; Awake hides it, so the results only appear through show.
    /// </summary>
    private GameObject _popup;

    private GameObject _cameraInGameObject;
    private GameObject _cameraOutGameObject;
    private GameObject _cameraDuelGameObject;

    /// <summary>
    /// Set by show and read by onContinueClick and onRestartClick, so those handlers need show to
    /// have run first.
    /// </summary>
    private Mission _mission;

    #region SINGLETON PATTERN ------------------------------------
    static StatsPopupController _instance = null;

    /// <summary>
    /// Registers the singleton and hides the popup and both mode containers, so Instance only
    /// returns this object after this runs.
    /// </summary>
    void Awake(){
        _instance = this;
        _popup = transform.GetChild(0).gameObject;
        _popup.SetActive(false);
        historyModeContainer.gameObject.SetActive(false);
        quickRaceModeContainer.gameObject.SetActive(false);
    }

    void Start () {
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable ties the results handler to this
        // component being active, and avoids a double subscription when the object is re-enabled.
        countDownTimer.OnRaceFinishedResults += HandleOnRaceFinishedResults;
    }

    void OnDisable()
    {
        countDownTimer.OnRaceFinishedResults -= HandleOnRaceFinishedResults;   
    }

    public static StatsPopupController Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.LogError("ERROR: No se puede llamar a la instancia de StatsPopupController hasta que no se haya hecho el Awake del gameobject que contiene el script de StatsPopupController. Una causa probable es que se esté llamando a StatsPopupController desde un método Awake.");
            }

            return _instance;
        }
    }
    #endregion

    public void show(Mission mission, bool historyMode, int laps, int position, bool won) {
        // The mission is stored before setCameraGameObjects because that method chooses the
        // cameras from the mission type.
        _mission = mission;
        _popup.SetActive(true);
        
        setCameraGameObjects();
        
        Debug.Log ("Parte 1 - Mission:" + _mission.type);

        // Practice runs blur the in-car and outside cameras whatever the mission type, while in
        // history mode a duel blurs the duel camera instead, the same split that
        // setCameraGameObjects uses.
        if (PlayerData.Instance.practiceMode) {
            Debug.Log ("Parte A");
			if (_cameraOutGameObject.GetComponent<BlurEffect> () != null) {
				_cameraOutGameObject.GetComponent<BlurEffect> ().enabled = true;
			}

            Debug.Log ("Parte B");
			if (_cameraInGameObject.GetComponent<BlurEffect> () != null) {        
				_cameraInGameObject.GetComponent<BlurEffect> ().enabled = true;
			}
		} else if (_mission.type != Mission.Type.Duel) {
			if (_cameraOutGameObject.GetComponent<BlurEffect> () != null) {
				_cameraOutGameObject.GetComponent<BlurEffect> ().enabled = true;
			}

			if (_cameraInGameObject.GetComponent<BlurEffect> () != null) {        
				_cameraInGameObject.GetComponent<BlurEffect> ().enabled = true;
			}
		}
		else{
            Debug.Log ("Parte C");
			_cameraDuelGameObject.GetComponent<BlurEffect>().enabled = true;
		}
		
		Debug.Log ("Parte 2");
		
		// A zero time scale freezes the race behind the popup until onContinueClick or
		// onRestartClick sets it back to 1.
		Time.timeScale = 0;
		Screen.showCursor = true;
		
		int reward = 0;
		
		if(historyMode){
			Debug.Log ("Parte 3");
			// Duels hide the laps row and chrono missions hide the position row.
			lapsContainer.gameObject.SetActive (_mission.type != Mission.Type.Duel);
			positionContainer.gameObject.SetActive (_mission.type != Mission.Type.Chrono);
			historyModeContainer.gameObject.SetActive(true);
			quickRaceModeContainer.gameObject.SetActive(false);
            winTitleLabel.gameObject.SetActive(won);
            loseTitleLabel.gameObject.SetActive(!won);
			Debug.Log ("Parte 4");
			if(won){
				PlayerData.Instance.setMissionCompleted(mission.id);
				
				// CALCULAR LA RECOMPENSA (EN MODO HISTORIA) EN FUNCION DEL NIVEL Y LA FASE (Reign Level/Phases)
				reward = FDAdvanceController.getRewardPerLevel(mission.levelNumber, mission.phaseNumber);
			}
		}else{
			Debug.Log ("Parte 5");
			
			//CALCULAR LA RECOMPENSA (EN MODO QUICK RACE) EN FUNCION DEL NIVEL Y LA FASE (Reign Level/Phases)
			reward = won ? FDAdvanceController.getRewardPerFarm(Missions.Instance.getCurrentLevel(), Missions.Instance.getCurrentPhase()) : 0;		
			
			// Quick race shows its own container instead of the history one, so the win and lose
			// titles inside the history container are not shown.
			historyModeContainer.gameObject.SetActive(false);
			quickRaceModeContainer.gameObject.SetActive(true);
		}
		
		// Any win, in either mode, adds the reward to the player's coins and marks the mission
		// completed both in PlayerData and in the Missions list.
		if(won){
			Debug.Log ("Parte 6");
			PlayerData.Instance.coins += reward;
			PlayerData.Instance.setMissionCompleted(mission.id);
			Missions.Instance.missions[mission.id].completed = true;
		}
		
		if(mission.type == Mission.Type.Duel){
			// A duel always has two racers, so its total is fixed; other races count the AI cars
			// plus the player, so position 2 with 5 AI cars reads "2 / 6".
			positionLabel.text = position.ToString() + " / 2";
		}else{
			positionLabel.text = position.ToString() + " / " + (GameController.Instance.AICarsInstantiated.Count + 1).ToString();
			// Laps are capped at MAX_LAPS, so with MAX_LAPS 3 and 4 laps reported the label reads
			// "3 / 3"; duels leave this label untouched.
			lapsLabel.text = Mathf.Min (GameController.Instance.MAX_LAPS, laps) + " / " + GameController.Instance.MAX_LAPS;
		}
		
		rewardLabel.text = reward.ToString();
		
		MessagePopupController.Instance.decidePopupOnEndRace(won, historyMode, mission);
	}
	
	public void onContinueClick() {
		Debug.Log ("***** Setting comingFromPlay = true **********");
		PlayerData.Instance.isComingFromGameplay = true;
		// These flags tell the main menu that it is being entered from a race and whether that
		// race was a duel.
		PlayerData.Instance.isComingFromDuel = (_mission.type == Mission.Type.Duel);
		
		Screen.showCursor = true;
		Time.timeScale = 1;
		// The time scale is restored before leaving, since the 0 set by show would otherwise carry
		// into the main menu.
		Application.LoadLevel("MainMenu");
	}
	
	public void onRestartClick() {
        // Uses the same condition as setCameraGameObjects to pick which blur to undo, so only the
        // cameras that show blurred are switched off.
        if (!PlayerData.Instance.practiceMode && _mission.type == Mission.Type.Duel) {
            _cameraDuelGameObject.GetComponent<BlurEffect>().enabled = false;
        } else {
            _cameraOutGameObject.GetComponent<BlurEffect>().enabled = false;
            _cameraInGameObject.GetComponent<BlurEffect>().enabled = false;
        }
        		
		_popup.SetActive(false);
		
		Time.timeScale = 1;
		Screen.showCursor = true;

        StartCoroutine(GameController.Instance.reset());
	}
	
	public void onBackClick() {
		onContinueClick();
	}
	
	/// <summary>
	/// Fills either the in-car and outside camera pair or the duel camera; the fields of the other
	/// branch keep whatever they held before.
	/// </summary>
	void setCameraGameObjects() {
        if (PlayerData.Instance.practiceMode) {
            _cameraInGameObject = GameController.Instance.GetComponent<CameraInCarToggle>().CameraInCarReference[0];
            _cameraOutGameObject = GameController.Instance.RCCMainCamera;
        } else if (_mission.type != Mission.Type.Duel) {
            _cameraInGameObject = GameController.Instance.GetComponent<CameraInCarToggle>().CameraInCarReference[0];
            _cameraOutGameObject = GameController.Instance.RCCMainCamera;
        } else {
            _cameraDuelGameObject = GameObject.FindGameObjectWithTag("DuelFinishedCamera");
        }
    }

    #region Gestion de Eventos ---------------------------------------
    /// <summary>
    /// Chrono missions, practice runs and results with no position (below 1) use missionAchieved.
    /// Other races count as won for places 1 to 3, so 3 wins and 4 loses.
    /// </summary>
    public void HandleOnRaceFinishedResults(Mission.Type missionType, bool missionAchieved, int lapsCompleted, int position = -1)
    {
        // Mission info
        Mission currentMission = Missions.Instance.getMission(PlayerData.Instance.missionSelected);

        // History Mode
        bool historyMode = !PlayerData.Instance.practiceMode;

        // Have we won?
        bool won = (missionType == Mission.Type.Chrono || historyMode == false || position < 1) ? missionAchieved : position <= 3;

        // Mostramos los resultados de la carrera
        show(currentMission, historyMode, lapsCompleted, position, won);
    }
    #endregion    
}
