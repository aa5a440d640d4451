using UnityEngine;

/// <summary>
/// Recolours the body renderer held by ParallelRaceController and stores the chosen body colour
/// per car in PlayerData.
/// </summary>
public class BodyCarColorControllerInParallel : MonoBehaviour {

	private static BodyCarColorControllerInParallel _instance = null;

	public static BodyCarColorControllerInParallel Instance {
		get {
			if(!_instance)
				Debug.LogError("ERROR: No se puede llamar a la instancia de " +
			               "BodyCarColorControllerInParallel hasta que no se haya hecho el Awake del gameobject que contiene el script de BodyCarColorControllerInParallel. " +
			               "Una causa probable es que se esté llamando a BodyCarColorControllerInParallel desde un método Awake.");

			return _instance;
		}
	}

	void Awake() {
		_instance = this;
	}

	public void SetCarColor(int carId, ColorManager.CarColors carColor) {
		applyColor(carColor);
		PlayerData.Instance.setCarBodyColorId(carId, (int)carColor);
	}

	/// <summary>
	/// Applies the stored colour without writing it back.
	/// </summary>
	public void GetCarColorStored(int carId) {
		applyColor(getDefaultBodyColor(carId));
	}

	public ColorManager.CarColors getDefaultBodyColor(int carId) {
		return (ColorManager.CarColors) PlayerData.Instance.getCarBodyColorId(carId);
	}

	/// <summary>
	/// Steps the selected car to the next colour, wrapping to 0 after MAX_BODY_COLORS - 1.
	/// </summary>
	public void ChangeColor() {
		int carId = PlayerData.Instance.carSelected;
		int numberColor = ((int)getDefaultBodyColor(carId) + 1) % ColorManager.MAX_BODY_COLORS;
		SetCarColor(carId, (ColorManager.CarColors)numberColor);
	}

	private void applyColor(ColorManager.CarColors carColor) {
		Material material = ParallelRaceController.Instance.BodyCarTunning.renderer.material;
		material.SetColor("_Color", ColorManager.Instance.MainColor[(int)carColor]);
		material.SetColor("_ReflectColor", ColorManager.Instance.ReflectionColor[(int)carColor]);
	}
}
