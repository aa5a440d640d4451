using UnityEngine;

public abstract class CL_MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T _instance;	
	
	protected CL_MonoSingleton() {}
	
	/// <summary>
	/// Called first Whenever a script that inherits this class is loaded in unity.
	/// </summary>
	private void Awake()
	{
		// Every Awake overwrites the field, so with several copies in the scene the last one to
		// wake wins.
		_instance = GetComponent<T>();
	}
	
	/// <summary>
    /// Gets the instance singleton.
    /// </summary>
	public static T Instance
	{
		get 
		{
			// Before that Awake this is null; the warning is logged but null is still returned.
			if (_instance == null)
			{
				Debug.LogWarning("ADVERTENCIA: No se puede llamar a la instancia de " + typeof(T).ToString() + " hasta que no se haya hecho el Awake del gameobject que contiene el script de " + typeof(T).ToString() + ". Una causa probable es que se esté llamando a " + typeof(T).ToString() +" desde un método Awake.");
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
			return _instance != null;
		}
	}
}
