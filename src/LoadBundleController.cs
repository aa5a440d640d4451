/*
 * Loads one asset bundle at startup, or skips the download in debug mode, and raises
 * OnBundleLoaded in both cases. The first instance to wake becomes the static instance. load waits
 * for the cache system, then fetches the bundle by URL and version through
 * LoadFromCacheOrDownload. It keeps both the request and the bundle so that OnDestroy can unload
 * the bundle along with its loaded objects and dispose the request.
 */
using UnityEngine;
using System.Collections;

public class LoadBundleController : MonoBehaviour
{
	#region Variables & References

	// Singleton
	private static LoadBundleController _instance = null;
	public delegate void BundleLoaded();
	/// <summary>
	/// Handlers must subscribe before this fires. It is raised once per load and is not replayed.
	/// </summary>
	public static event BundleLoaded OnBundleLoaded;

	private WWW www;
	[HideInInspector]
	public AssetBundle bundle;

	#endregion

	// Singleton
	private void Awake()
	{
		// Later instances do not replace the first.
		if (_instance == null)
		{
			_instance = this;
		}
	}

	// Singleton
	public static LoadBundleController Instance
	{
		get 
		{
			if (_instance == null)
			{
				Debug.LogWarning("ERROR: No se puede llamar a la instancia de LoadBundleController hasta que no se haya hecho el Awake del gameobject que contiene el script de LoadBundleController. Una causa probable es que se esté llamando a LoadBundleController desde un método Awake.");
			}
			return _instance;
		}
	}

	#region MonoBehaviour

	private void Start()
	{
		// Cargo el bundle
		// El debug es para no cargar el bundle
		if (!DorteVik.CL_DebugModeSettings.getDebugMode())
		{
			StartCoroutine(load(GeneralFunctions.GetAssetBundlePackageURL(), DorteVik.CL_GeneralGameSettings.getBundleVersion())); 
		}
		else // si se salta la carga del bundle , entonces debe llamar al evento de OnBundleLoaded
		{
			if (OnBundleLoaded != null)
			{
				OnBundleLoaded();
			}
		}
	}

	private void OnDestroy()
	{
		if (!DorteVik.CL_DebugModeSettings.getDebugMode())
		{
			if (bundle != null)
				bundle.Unload(true);
			if (www != null)
				www.Dispose();
		}
	}

	#endregion
	
	private IEnumerator load(string url, int version)
	{
		// LoadFromCacheOrDownload must not be called until Caching.ready is true.
		while (!Caching.ready)
			yield return null;
		
		Debug.Log("Loading Bundle: " + url + " Version: " + version);
		www = WWW.LoadFromCacheOrDownload(url, version);
		yield return www;

		Debug.Log ("Loaded ");
		bundle = www.assetBundle;

		if (bundle != null)
		{
			Debug.Log("El bundle no es nulo");
		}
		
		// Raised even when bundle is null, so listeners must check bundle themselves.
		if (OnBundleLoaded != null)
		{
			OnBundleLoaded();
		}
	}

}
