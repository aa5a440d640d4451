using UnityEngine;

public class MessagePopupController : MonoBehaviour {

	/// <summary>
	/// Values are persisted as ints in PlayerPrefs, so renumbering a member changes how an already
	/// saved popup is read back; zero means nothing queued.
	/// </summary>
	public enum MessageType {
		MUST_SHOW_PROGRESS_POPUP = 1,
		MUST_SHOW_VICTORY_POPUP = 10,
		MUST_SHOW_LOSS_POPUP = 100,
		MUST_SHOW_UPGRADE_POPUP = 1000,
		MUST_SHOW_UPGRADECAR_POPUP = 1001,
		MUST_SHOW_INFO_POPUP = 10000,
		MUST_SHOW_SUGGESTION_POPUP = 100000,
		MUST_SHOW_ACHIEVEMENT_LAP_POPUP = 1000000
	}

	/// <summary>
	/// Each MAX_ value is the count of localized keys for its kind, numbered from 1; Random.Range
	/// with an int upper bound excludes it, hence the +1 at each use.
	/// </summary>
	private int MAX_PROGRESS = 16;		//Valor de referencia: 16
	private int MAX_VICTORY = 6;		//Valor de referencia: 6
	private int MAX_LOSS = 6;			//Valor de referencia: 6
	private int MAX_UPGRADE = 6;		//Valor de referencia: 6
	private int MAX_UPGRADECAR = 6;		//Valor de referencia: 6
	private int MAX_INFO = 7;			//Valor de referencia: 7
	private int MAX_SUGGESTION = 4;		//Valor de referencia: 4
	private int MAX_ACHIEVEMENT_LAP = 2; //Valor de referencia: 2



	private static MessagePopupController _instance = null;

	void Awake() {
		_instance = this;
	}

	public static MessagePopupController Instance {
		get {
			if(_instance == null) {
				Debug.LogError(
					"ERROR: No se puede llamar a la instancia de MessagePopupController hasta que no se haya hecho el Awake " +
					"del gameobject que contiene el script de MessagePopupController. " +
					"Una causa probable es que se esté llamando a MessagePopupController desde un método Awake.");
			}
			return _instance;
		}
	}

	Mission getNextMission() {
		return Missions.Instance.getNextMission();
	}

	public void setNextMessage(MessageType messageType) {
		PlayerPrefs.SetInt("POPUP_TO_SHOW", (int )messageType);
	}

	public void setNextProgressMessage(int progressMessageIndex) {
		PlayerPrefs.SetInt("POPUP_PROGRESS_TO_SHOW", progressMessageIndex);
	}

	string getRandomUpgradeMessage() {
		return Localization.Get(string.Format("GUI_UPGRADE_{0}", Random.Range(1, MAX_UPGRADE + 1)));
	}

	string getRandomUpgradeCarMessage() {
		return Localization.Get(string.Format("GUI_UPGRADECAR_{0}", Random.Range(1, MAX_UPGRADECAR + 1)));
	}

	//
	// En base al resultado de la carrera, el modo de juego y la misión completada
	// se decide el popup a mostrar al final de la carrera y se salva en PlayerPrefs.
	//
	public void decidePopupOnEndRace(bool won, bool historyMode, Mission missionJustCompleted) {
		if(historyMode) {
			if(won) {
                // Only a mission whose level ends in 80 within each hundred counts as finishing a
                // level, e.g. 380 gives (380 - 80) / 100 = 3, so GUI_PROGRESS_3 is queued.
                if (missionJustCompleted.levelRequired >= 100 && (missionJustCompleted.levelRequired - 80) % 100 == 0)
                {
                    //Si ha completado el nivel actual de manera victoriosa, debemos ver si corresponde lanzar popup de progreso. 
                    int levelCompleted = (missionJustCompleted.levelRequired - 80) / 100;
                    if (levelCompleted >= 1 && levelCompleted <= MAX_PROGRESS ) 
                    {
                        Instance.setNextProgressMessage(levelCompleted);
                        
                    }
                }

                // The progress message is kept in its own key, so it is queued alongside whichever
                // popup this branch picks, not instead of it.
                int nextMissionLevel = Missions.Instance.getNextMission().levelRequired;
				int myPoints = PlayerData.Instance.points;

				//Si no es una misión desbloqueada (puntos de prestigio en el perfil de player para poder acceder a ella), hay que indicarle que suba en upgrades.
				if(nextMissionLevel > myPoints) {
					// A next mission on an exact hundred needs a new car, so the car upgrade popup
					// is queued rather than the generic one.
					if(nextMissionLevel % 100 == 0) {
						Instance.setNextMessage(MessageType.MUST_SHOW_UPGRADECAR_POPUP);
					}
					else {
						Instance.setNextMessage(MessageType.MUST_SHOW_UPGRADE_POPUP);
					}
				}
				else
				{
					Instance.setNextMessage(MessageType.MUST_SHOW_VICTORY_POPUP);
				}
            }
            else
            {
				Instance.setNextMessage(MessageType.MUST_SHOW_LOSS_POPUP);
			}
		}
		else {
			//Cuidado!! probabilidades
			int sortedNum = Random.Range(1,20);
			if(sortedNum == 1) {
				Instance.setNextMessage(MessageType.MUST_SHOW_SUGGESTION_POPUP);
			}
			else if(sortedNum == 2) {
				Instance.setNextMessage(MessageType.MUST_SHOW_INFO_POPUP);
			}
		}
	}

	public void upgradePopupButton1Click() {
		PopupController.Instance.buttonCloseAction();
	}

	public void upgradePopupButton2Click() {
		GUIController.Instance.onBackClick();
	}

	public void upgradeCarPopupButton1Click() {
		PopupController.Instance.buttonCloseAction();
	}

	public void upgradeCarPopupButton2Click() {
		GUIController.Instance.onBackClick();
		// Level 300 gives 3 apertures and car setup 2; the range check keeps carSetup within 0 to
		// 15.
		int apertures = Missions.Instance.getNextMission().levelRequired / 100;
		int carSetup = apertures - 1;

		if(carSetup >= 0 && carSetup < BagConstants.MAX_NUMBER_PLAYERCARS) {
			PlayerData.Instance.carSelected = carSetup;
		}
	}

    public void progressPopupButton1Click() {
        PopupController.Instance.buttonCloseAction();
        // Closing the progress popup shows the rest of the queue, which was left stored because
        // the progress popup was taken first.
        Instance.showQueuedPopup();
    }



    public void presentationPopupButton1Click() {
		PopupController.Instance.buttonCloseAction();
		Instance.showQueuedPopup();
	}

	/// <summary>
	/// SHOW_PRESENTATION walks pages 0 to 4 and -1 ends it; each call shows one page and stores the
	/// next, so pages follow one another across OK clicks.
	/// </summary>
	bool checkPresentationConditions() {
		int presentationPage = PlayerPrefs.GetInt("SHOW_PRESENTATION", 0);
		if(presentationPage >= 0) {
			// A player already at 200 points or more on first run skips the introduction
			// altogether.
			if(presentationPage == 0 && PlayerData.Instance.points >= 200) {
				PlayerPrefs.SetInt("SHOW_PRESENTATION", -1);
				return false;
			}

			// Returns true whenever the introduction is still running, so queued race popups wait
			// until it ends.
			PopupController.Instance.onButton1Click = presentationPopupButton1Click;
			if(presentationPage == 0 || presentationPage == 1) {
				PopupController.Instance.show("Mia", Localization.Get("GUI_PRESENTATION_1"), false, "OK");
				PlayerPrefs.SetInt("SHOW_PRESENTATION", 2);
			}
			if(presentationPage == 2) {
				PopupController.Instance.show("Mia", Localization.Get("GUI_PRESENTATION_2"), false, "OK");
				PlayerPrefs.SetInt("SHOW_PRESENTATION", 3);
			}
			if(presentationPage == 3) {
				PopupController.Instance.show("Mia", Localization.Get("GUI_PRESENTATION_3"), false, "OK");
				PlayerPrefs.SetInt("SHOW_PRESENTATION", 4);
			}
			if(presentationPage == 4) {
				PopupController.Instance.show("Mia", Localization.Get("GUI_PRESENTATION_4"), false, "OK");
				PlayerPrefs.SetInt("SHOW_PRESENTATION", -1);
			}
			return true;
		}
		return false;
	}

	//Al arrancar la pantalla se comprueba si tiene algo que mostrar en el PlayerPrefs almacenado.
	//En ese caso, lo muestra.
	public void showQueuedPopup() {

		if(checkPresentationConditions()) {
			return;
		}

		//Recupera popup de progreso encolado.
		int progressMessageToShow = PlayerPrefs.GetInt("POPUP_PROGRESS_TO_SHOW", 0);
		
		//Recupera popups encolados.
		int messageToShow = PlayerPrefs.GetInt("POPUP_TO_SHOW", 0);
		
		//Limpia popup de progreso encolado.
		PlayerPrefs.SetInt("POPUP_PROGRESS_TO_SHOW", 0);

		// With a progress popup pending, POPUP_TO_SHOW is deliberately left in place so the next
		// call can still show it.
		if(progressMessageToShow == 0) { //Si no hay popup de progreso acumulado se muestran los demás popups encolados.
			//Limpia popup encolado.
			PlayerPrefs.SetInt("POPUP_TO_SHOW", 0);
		
			//Obtiene mensaje y lo muestra en un popup
			if(messageToShow == (int)MessageType.MUST_SHOW_VICTORY_POPUP) {
				// Each branch clears its own queue before showing, so a popup is shown at most
				// once even if the screen reloads.
				PopupController.Instance.show("Mia", Localization.Get(string.Format("GUI_VICTORY_{0}", Random.Range(1, MAX_VICTORY + 1))), false, "OK");
			}
			if(messageToShow == (int)MessageType.MUST_SHOW_LOSS_POPUP) {
				PopupController.Instance.show("Mia", Localization.Get(string.Format("GUI_LOSS_{0}", Random.Range(1, MAX_LOSS + 1))), false, "OK");
			}
			if(messageToShow == (int)MessageType.MUST_SHOW_UPGRADE_POPUP) {
				string msg = Instance.getRandomUpgradeMessage();
				// Button callbacks are assigned before show, and every popup that uses them sets
				// its own, so none carries over from an earlier popup.
				PopupController.Instance.onButton1Click = upgradePopupButton1Click;
				PopupController.Instance.onButton2Click = upgradePopupButton2Click;
				PopupController.Instance.show("Mia", msg, false, "OK", Localization.Get("GUI_UPGRADE"));
			}
			if(messageToShow == (int)MessageType.MUST_SHOW_UPGRADECAR_POPUP) {
				string msg = Instance.getRandomUpgradeCarMessage();
				PopupController.Instance.onButton1Click = upgradeCarPopupButton1Click;
				PopupController.Instance.onButton2Click = upgradeCarPopupButton2Click;
				PopupController.Instance.show("Mia", msg, false, "OK", Localization.Get("GUI_UPGRADECAR"));
			}
			if(messageToShow == (int)MessageType.MUST_SHOW_INFO_POPUP) {
				PopupController.Instance.show("Mia", Localization.Get(string.Format("GUI_INFO_{0}", Random.Range(1, MAX_INFO + 1))), false, "OK");
			}
			if(messageToShow == (int)MessageType.MUST_SHOW_SUGGESTION_POPUP) {
				PopupController.Instance.show("Mia", Localization.Get(string.Format("GUI_SUGGESTION_{0}", Random.Range(1, MAX_SUGGESTION + 1))), false, "OK");
			}
			if(messageToShow == (int)MessageType.MUST_SHOW_ACHIEVEMENT_LAP_POPUP) {
				PopupController.Instance.show("Mia", Localization.Get(string.Format("GUI_ACHIEVEMENT_LAP_{0}", Random.Range(1, MAX_ACHIEVEMENT_LAP + 1))), false, "OK");
			}
		}
		else{
            //Se muestra primero el popup de progreso; al cerrarlo se muestran los demás popups encolados.
            PopupController.Instance.onButton1Click = progressPopupButton1Click;
			PopupController.Instance.show("Mia", Localization.Get(string.Format("GUI_PROGRESS_{0}", progressMessageToShow)), false, "OK");
		}
	}

}
