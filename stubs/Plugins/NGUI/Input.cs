// Stand-in for the NGUI widget kit: buttons, text input, the touch state of its camera and the
// delegates that widgets run. A tap reaches a button as the message OnClick sent to its object.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	Callback call;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public EventDelegate(Callback call) { this.call = call; }

	/// <summary>Runs the callback, or the target's method of that name (public or private, no arguments).</summary>
	public void Execute()
	{
		if (call != null) { call(); return; }
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo method = t.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method == null) continue;
			try { method.Invoke(target, null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return;
		}
		Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
			if (d != null) d.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite = "";
	public string hoverSprite = "";
	bool _isEnabled = true;

	public bool isEnabled { get { return _isEnabled; } set { _isEnabled = value; } }

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;
	public string value = "";
	public bool isSelected;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	/// <summary>Runs the submit list with this input as current, as pressing return does.</summary>
	public void Submit()
	{
		current = this;
		try { EventDelegate.Execute(onSubmit); }
		finally { current = null; }
	}
}

/// <summary>The touch state; the host sets it before it sends a press.</summary>
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static MouseOrTouch currentTouch;
	public static int currentTouchID = -1;
	public static Vector2 lastTouchPosition;
}
