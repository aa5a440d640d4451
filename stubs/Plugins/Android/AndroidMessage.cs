// Stand-in for the Android plug-in's native dialog: it prints the dialog and is closed with OK one
// frame later.
using System;
using UnityEngine;

public class AndroidMessage : MonoBehaviour
{
	public string title, message, ok;
	public event Action OnComplete;

	public static AndroidMessage Create(string title, string message, string ok)
	{
		Debug.Log("AndroidMessage: " + title + " / " + message + " [" + ok + "]");
		AndroidMessage dialog = new GameObject("AndroidMessage").AddComponent<AndroidMessage>();
		dialog.title = title;
		dialog.message = message;
		dialog.ok = ok;
		return dialog;
	}

	void Start()
	{
		if (OnComplete != null) OnComplete();
		Destroy(gameObject);
	}
}
