/*
 * Holds the colour tables that body recolouring reads: a CarColors value cast to int picks the
 * same row from MainColor and ReflectionColor.
 */
using UnityEngine;

/// <summary>
/// The car colours: MainColor and ReflectionColor are indexed by CarColors; the wheels share one
/// specular colour.
/// </summary>
public class ColorManager : CL_MonoSingleton<ColorManager> {
	public enum CarColors {
		White,
		Black,
		Red,
		Blue,
		Green,
		Yellow,
		Orange,
		Purple
	}

	/// <summary>
	/// Matches the count of CarColors and the length of both arrays; ChangeColor wraps with it, so
	/// adding a colour means changing all three.
	/// </summary>
	public const int MAX_BODY_COLORS = 8;

	public Color[] MainColor = {
		new Color(0.95f, 0.95f, 0.95f),
		new Color(0.08f, 0.08f, 0.08f),
		new Color(0.8f, 0.05f, 0.05f),
		new Color(0.05f, 0.2f, 0.8f),
		new Color(0.1f, 0.6f, 0.15f),
		new Color(0.95f, 0.85f, 0.1f),
		new Color(0.95f, 0.45f, 0.05f),
		new Color(0.45f, 0.1f, 0.6f)
	};

	public Color[] ReflectionColor = {
		new Color(1f, 1f, 1f, 0.5f),
		new Color(0.3f, 0.3f, 0.3f, 0.5f),
		new Color(1f, 0.4f, 0.4f, 0.5f),
		new Color(0.4f, 0.6f, 1f, 0.5f),
		new Color(0.5f, 1f, 0.5f, 0.5f),
		new Color(1f, 1f, 0.5f, 0.5f),
		new Color(1f, 0.7f, 0.4f, 0.5f),
		new Color(0.8f, 0.5f, 1f, 0.5f)
	};

	public Color WheelSpecularColor = new Color(0.5f, 0.5f, 0.5f);
}
