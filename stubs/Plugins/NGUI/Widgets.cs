// Stand-in for the NGUI widget kit: the widgets, panel, font, slider, scroll view and grid as plain
// state. Nothing is drawn; the host reads a widget's fields to show it.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class UIFont : MonoBehaviour { }

/// <summary>A new value is sent as functionName(value) to the eventReceiver object.</summary>
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float _value;

	public float value
	{
		get { return _value; }
		set
		{
			_value = value;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, value);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Nothing scrolls here: the view is always at its start.</summary>
	public void ResetPosition() { }
}

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();
	public OnReposition onReposition;

	/// <summary>The children of the grid's transform, in order.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
		return list;
	}

	/// <summary>Nothing is laid out; the callback still runs, as after a real layout pass.</summary>
	public void Reposition()
	{
		if (onReposition != null) onReposition();
	}
}
