/*
 * Turns a string share outcome into an AN_PlusShareResult and hands it to the callback attached
 * last.
 */
using UnityEngine;

public class AN_PlusShareListener : MonoBehaviour {

	public delegate void PlusShareCallback(AN_PlusShareResult result);
	private static PlusShareCallback tl;

	/// <summary>
	/// An empty delegate by default, so a result arriving before any attach is dropped.
	/// </summary>
	private PlusShareCallback builderCallback 	= delegate {};
	
	public void AttachBuilderCallback(PlusShareCallback callback) {
		builderCallback = callback;
	}

	void OnPlusShareCallback(string res) {
		// bool.Parse throws unless res reads true or false, ignoring case.
		AN_PlusShareResult result = new AN_PlusShareResult (bool.Parse(res));
		builderCallback(result);
	}
}
