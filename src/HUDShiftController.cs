using UnityEngine;

/// <summary>
/// Sits on the race HUD's root object.
/// </summary>
public class HUDShiftController : CL_MonoSingleton<HUDShiftController> {
	public void disableHUD() {
		gameObject.SetActive(false);
	}
}
