using UnityEngine;

namespace DorteVik {
	/// <summary>
	/// Debug mode skips the bundle download: the race then loads its cars from Resources. It is on
	/// while no bundle server holds the level bundle.
	/// </summary>
	public class CL_DebugModeSettings {
		public static bool debugMode = true;

		public static bool getDebugMode() {
			return debugMode;
		}
	}
}
