// Stand-in for the Android plug-in's scene singletons and its analytics service, which only prints
// the events it is sent.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	/// <summary>The one in the scene, or a new object carrying T; kept across scene loads.</summary>
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (T)Object.FindObjectOfType(typeof(T));
				if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
	public static AndroidGoogleAnalytics instance { get { return Instance; } }

	public void SendEvent(string category, string action, string label)
	{
		Debug.Log("AndroidGoogleAnalytics.SendEvent " + category + " / " + action + " / " + label);
	}
}
