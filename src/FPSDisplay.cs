/*
 * Draws a smoothed frame time and frame rate in black text near the bottom-right of the screen.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;

	void Update()
	{
		// Exponential moving average that moves 10% toward each new frame's delta; an average of
		// 0.02 and a frame of 0.03 give 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect(w-200, h-100, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		// The font size scales with the screen at 4% of its height.
		style.fontSize = h * 4 / 100;
		style.normal.textColor = Color.black;
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
