// Stand-in for the Unity engine: the built-in components (physics, audio, lights, animation,
// renderers and cameras) as plain state. Nothing is simulated or drawn: Camera.Render only fills
// the screen buffer with the background colour, and GUI/Gizmos calls are recorded for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Most of these types only hold state. Camera.main, Render, ScreenToWorldPoint and the GUI and
	/// Gizmos calls read or fill the host's tag search, screen buffer, pending click and drawn
	/// list.
	/// </summary>
	public class Rigidbody : Component
	{
		public bool isKinematic, freezeRotation;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing actually plays, so isPlaying stays true until Stop. In Unity it turns false by
		/// itself when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour { public static float volume = 1; }

	public class Flare : Object { }

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Flare flare;
	}

	public class LensFlare : Behaviour
	{
		public Flare flare;
		public float brightness = 1;
	}

	public class Animation : Behaviour
	{
		public string playing { get; private set; }
		public bool isPlaying { get { return playing != null; } }
		/// <summary>
		/// The animation name is only recorded, so isPlaying never turns false. In Unity it does
		/// once the clip finishes.
		/// </summary>
		public void Play() { playing = "default"; }
		public void Play(string animation) { playing = animation; }
	}

	public class TextMesh : Component { public string text = ""; }
	public class GUIText : Behaviour { public string text = ""; }

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.clear; }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		internal Material Clone()
		{
			return new Material { name = name, colors = new Dictionary<string, Color>(colors), textures = new Dictionary<string, Texture>(textures) };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		/// <summary>
		/// On first read, this getter creates a blank Material and keeps it. Unity's getter instead
		/// gives a per-renderer copy of the shared material.
		/// </summary>
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float orthographicSize = 1;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>Nothing is drawn: the screen buffer takes the background colour.</summary>
		public void Render()
		{
			Texture2D.screen = new Color[Screen.width * Screen.height];
			for (int i = 0; i < Texture2D.screen.Length; i++) Texture2D.screen[i] = backgroundColor;
		}

		/// <summary>An orthographic camera: the screen's height spans twice orthographicSize.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// The camera's rotation is ignored here. Unity's conversion depends on the camera's
			// orientation and projection.
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
		}
	}

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;

		public static void Label(Rect position, string text) { Host.Drawn.Add("label: " + text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

		/// <summary>Drawn as a button; true when the host clicked this caption for this frame.</summary>
		public static bool Button(Rect position, string text)
		{
			Host.Drawn.Add("button: " + text);
			if (Host.guiClick != text) return false;
			Host.guiClick = null;
			return true;
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { Host.Drawn.Add("gizmo sphere " + center + " radius " + radius + " " + color); }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { Host.Drawn.Add("gizmo icon " + name + " " + center); }
	}
}
