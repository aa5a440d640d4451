using UnityEngine;

/// <summary>
/// A merge of the MonoSingleton and the Singleton
/// </summary>
public abstract class CL_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// Most recent instance we have received
	/// </summary>
	private static T _instance;

	/// <summary>
	/// Override me and make the constructor of the singleton class private, preventing more than one of these from being created.
	/// </summary>
	protected CL_Singleton() {}

	/// <summary>
	/// Used to avoid the getter from recreating a new instance of the singleton once it has been destroyed when exiting play mode.
	/// </summary>
	private static bool applicationIsQuitting = false;

	/// <summary>
    /// Gets the instance singleton. If the instance does not exits, the getter creates a new instance.
    /// </summary>
    /// <value>The instance.</value>
	public static T Instance
	{
		get 
		{
			// Once the application quits, this returns null from then on and never recreates the
			// object.
			if (applicationIsQuitting)
				return null;

			if (_instance == null)
			{
				// An existing scene object is reused as it is; only an object created below is
				// marked DontDestroyOnLoad.
				_instance = FindObjectOfType(typeof(T)) as T;

				if (_instance == null)
				{
					// Create a GameObject and attach our script to it
					_instance = new GameObject().AddComponent<T>();
					// The created GameObject takes the component type's name, so a class Foo gives
					// a GameObject named Foo.
					_instance.gameObject.name = _instance.GetType().Name;

					// Ensure this singleton persists between world change
					DontDestroyOnLoad(_instance.gameObject);
				}
			}

			return _instance;
		}
	}

	/// <summary>
	/// Used to check if the singleton exist or has been created.
	/// </summary>
	public static bool HasInstance
	{
		get
		{
			return !IsDestroyed;
		}
	}


	/// <summary>
	/// Used to check if the instance has been destoyed due to the OnDestroy event being called.
	/// </summary>
	public static bool IsDestroyed
	{
		get
		{
			if (_instance == null)
			{
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Unity's "destructor".
	/// </summary>
	protected void OnDestroy()
	{
		_instance = null;
	}

	/// <summary>
	/// Called when the application is closed.
	/// </summary>
	protected virtual void OnApplicationQuit ()
	{
		_instance = null;
		applicationIsQuitting = true;
	}
}
