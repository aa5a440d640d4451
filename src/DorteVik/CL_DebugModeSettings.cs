using UnityEngine;

namespace DorteVik {
	/// <summary>
	/// Debug mode skips the bundle download: the race then loads its cars from Resources.
	/// </summary>
	public class CL_DebugModeSettings {
		public static bool debugMode = false;

		public static bool getDebugMode() {
			return debugMode;
		}
	}
}
