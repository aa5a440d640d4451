using UnityEngine;

namespace DorteVik {
	/// <summary>
	/// The game's general settings.
	/// </summary>
	public class CL_GeneralGameSettings {
		/// <summary>
		/// Changing it downloads the level bundle again instead of using the cached copy.
		/// </summary>
		public static int bundleVersion = 1;

		public static Texture2D getSplashImage() {
			return Resources.Load<Texture2D>("Images/2D/Splash");
		}

		public static int getBundleVersion() {
			return bundleVersion;
		}
	}
}
