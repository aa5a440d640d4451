/*
 * Shows a modal popup before a race and pauses the game through Time.timeScale while it is open.
 * show fills the label with a localization key for practice mode or for the selected mission's
 * type. Closing restores a time scale of 1, and the start button closes the popup first and then
 * raises the static OnStartRaceClicked event.
 */
using UnityEngine;
using DorteVik;

public class MissionInfoPopupController : MonoBehaviour {
	public delegate void StartRaceClicked();
	public static event StartRaceClicked OnStartRaceClicked;
	
	private static MissionInfoPopupController _instance = null;
	
	private GameObject _popup;

	public UILabel InfoMissiontext;
	
	void Awake() {
		_instance = this;
		
		// Ponemos el popup en modo hide
		_popup = transform.GetChild(0).gameObject;
		// The first child is the popup root, and it stays hidden until show is called.
		_popup.SetActive(false);
	}
	
	public static MissionInfoPopupController Instance {
		get {
			if (_instance == null) {
				Debug.LogError("ERROR: No se puede llamar a la instancia de MissionInfoPopupController hasta que no se haya hecho el Awake del gameobject que contiene el script de MissionInfoPopupController. Una causa probable es que se esté llamando a MissionInfoPopupController desde un método Awake.");
			}
			
			return _instance;
		}
	}
	
	public void show() {
		// Activaos el popup
		_popup.SetActive(true);

		setMissionText ();

		// Pausamos el juego
		Time.timeScale = 0f;

		// Mostramos el cursor
		Screen.showCursor = true;
	}

	public void onCloseClick() {
		// Desactivamos el popup
		_popup.SetActive(false);
		
		// Reanudamos el juego
		Time.timeScale = 1f;

		// Mostramos el cursor
		Screen.showCursor = true;
	}

	public void onStartClick() {
		// Closing first puts the time scale back to 1 before event subscribers start the race.
		onCloseClick ();

		// Comenzamos la cuenta
		if(OnStartRaceClicked != null) {
			OnStartRaceClicked();
		}
	}

	private void setMissionText () {
		if (PlayerData.Instance.practiceMode) {
			// Practice mode takes priority; otherwise the key comes from the mission at
			// PlayerData.missionSelected.
			InfoMissiontext.GetComponent<UILocalize>().key = "GUI_PRACTICE";
		} else {
			Mission.Type type = Missions.Instance.getMission (PlayerData.Instance.missionSelected).type;
			switch(type) {
			case Mission.Type.Chrono :		
				InfoMissiontext.GetComponent<UILocalize>().key = "GUI_MISSIONTYPE_CHRONO";
				break;
			case Mission.Type.Race :	
				InfoMissiontext.GetComponent<UILocalize>().key = "GUI_MISSIONTYPE_RACE";
				break;
			case Mission.Type.Duel :
				InfoMissiontext.GetComponent<UILocalize>().key = "GUI_MISSIONTYPE_DUEL";
				break;
			}
		}
	}
}
