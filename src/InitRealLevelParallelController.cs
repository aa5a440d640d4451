using UnityEngine;

/// <summary>
/// Starts the drag race level once the level's bundle is loaded (at once in debug mode, when no
/// bundle is loaded).
/// </summary>
public class InitRealLevelParallelController : CL_MonoSingleton<InitRealLevelParallelController> {
	public bool DevelopmentMode;
	[HideInInspector]
	public AssetBundle bundle;

	public delegate void StartRealLevel();
	public static event StartRealLevel OnStartRealLevel;

	/// <summary>
	/// Subscribed here, before LoadBundleController's Start raises the event.
	/// </summary>
	void OnEnable() {
		LoadBundleController.OnBundleLoaded += HandleOnBundleLoaded;
	}

	void OnDisable() {
		LoadBundleController.OnBundleLoaded -= HandleOnBundleLoaded;
	}

	void HandleOnBundleLoaded() {
		bundle = LoadBundleController.Instance.bundle;
		if(OnStartRealLevel != null) {
			OnStartRealLevel();
		}
	}
}
