using UnityEngine;

/// <summary>
/// Example script showing how you can load a new level after it's clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class LoadLevelOnClickNGUISample : MonoBehaviour
{
	public string levelName;

	/// <summary>
	/// NGUI sends this message when this object's collider is clicked.
	/// </summary>
	void OnClick ()
	{
		if (!string.IsNullOrEmpty(levelName)) Application.LoadLevel(levelName);
	}
}
