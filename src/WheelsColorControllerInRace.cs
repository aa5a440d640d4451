/*
 * Scene singleton that colors the wheels listed in GameController with one of ColorManager's
 * palette colors and saves the chosen color for each car in PlayerData. SetCarColor applies and
 * saves a color, GetCarColorStored reapplies the saved one, and ChangeColor steps the selected car
 * to the next palette entry and wraps to 0 after the last.
 */
using UnityEngine;

public class WheelsColorControllerInRace : MonoBehaviour {

	public WheelsColorControllerInRace ()
	{
	}

	private static WheelsColorControllerInRace _instance = null;

	public static WheelsColorControllerInRace Instance {
		get {
			
			// Logs an error but still returns null when no instance has run Awake yet.
			if(!_instance)
				Debug.LogError("ERROR: No se puede llamar a la instancia de " + 
			               "WheelsColorControllerInRace hasta que no se haya hecho el Awake del gameobject que contiene el script de WheelsColorControllerInRace. " +
			               "Una causa probable es que se esté llamando a WheelsColorControllerInRace desde un método Awake.");
			
			return _instance;
		}
	}


	/// <summary>
	/// _instance is set here, so Instance is null until this Awake runs; if a second instance
	/// wakes, it replaces the first.
	/// </summary>
	void Awake() {

		_instance = this;

	}

	public void SetCarColor(int carId,ColorManager.CarColors carColor){
		for(int a=0;a < GameController.Instance.WheelsTunning.Length; a++){
			// Each wheel material gets the palette main color, the shared wheel specular color and
			// the palette reflection color, all indexed by the enum's numeric value.
			GameController.Instance.WheelsTunning[a].renderer.material.SetColor ("_Color", ColorManager.Instance.MainColor [(int)carColor]);
			GameController.Instance.WheelsTunning[a].renderer.material.SetColor ("_SpecColor", ColorManager.Instance.WheelSpecularColor);
			GameController.Instance.WheelsTunning[a].renderer.material.SetColor ("_ReflectColor", ColorManager.Instance.ReflectionColor [(int)carColor]);
		}

		// Saving after painting lets GetCarColorStored restore the same color later.
		PlayerData.Instance.setCarTireColorId (carId, (int)carColor);
	}

	public void GetCarColorStored(int carId){

		// The stored int is cast to the enum without a range check, so it must be a valid palette
		// index for the array lookups below.
		ColorManager.CarColors carColor = (ColorManager.CarColors) PlayerData.Instance.getCarTireColorId (carId);

		for(int a=0;a < GameController.Instance.WheelsTunning.Length; a++){
			GameController.Instance.WheelsTunning[a].renderer.material.SetColor ("_Color", ColorManager.Instance.MainColor [(int)carColor]);
			GameController.Instance.WheelsTunning[a].renderer.material.SetColor ("_SpecColor", ColorManager.Instance.WheelSpecularColor);
			GameController.Instance.WheelsTunning[a].renderer.material.SetColor ("_ReflectColor", ColorManager.Instance.ReflectionColor [(int)carColor]);
		}
	}

	public ColorManager.CarColors getDefaultWheelColor(int carId){

		return (ColorManager.CarColors) PlayerData.Instance.getCarTireColorId (carId);
	}

	public void ChangeColor(){
		// Reads and then saves the color under the same car index, GameController.selectedCarIdx.
		int numberColor=(int)this.getDefaultWheelColor (GameController.selectedCarIdx);
		// Wraps after the last index; if MAX_BODY_COLORS is 8, color 7 goes to 0 and color 3 goes
		// to 4.
		if(numberColor+1>ColorManager.MAX_BODY_COLORS-1){
			numberColor=0;
		}else{
			numberColor+=1;
		}
		this.SetCarColor (GameController.selectedCarIdx, (ColorManager.CarColors)numberColor);

	}

}
