// The start's scenes. Scenes and prefabs are engine assets, not files: each builder makes the
// objects the scripts expect, with the names, "/"-paths and tags they look up, their fields wired
// as the editor would, and each button wired to the handler the scripts name for it. The engine
// wakes the objects (Awake, OnEnable) once the builder is done, as it does when a scene loads.
using System;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		public static void Build(string name)
		{
			switch (name)
			{
				case "MainMenu": MainMenu(); break;
				case "EscenaPuntuaciones": Results(); break;
				case "TestMediation":
				case "TestMediationBack": Mediation(); break;
				case "AdsDemo": AdsDemo(); break;
				case "InterstitialAdDemo": InterstitialAdDemo(); break;
				case "CarCapture": CarCapture(); break;
				default:
					if (!name.StartsWith("LEVEL_")) throw new ArgumentException("No scene named " + name);
					RaceLevel();
					break;
			}
		}

		/// <summary>An object at the root or under a parent, with an optional tag; active unless asked.</summary>
		static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
				go.layer = parent.layer;
			}
			if (tag != null) go.tag = tag;
			go.SetActive(active);
			return go;
		}

		static T Add<T>(GameObject parent, string name, string tag = null) where T : Component
		{
			return Obj(name, parent, tag).AddComponent<T>();
		}

		static UILabel Label(GameObject parent, string name, string text = "")
		{
			UILabel label = Add<UILabel>(parent, name);
			label.text = text;
			return label;
		}

		/// <summary>A button whose tap (the OnClick message) runs target.method through its onClick list.</summary>
		static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method)
		{
			UIButton button = Add<UIButton>(parent, name);
			button.gameObject.AddComponent<BoxCollider>();
			if (target != null) button.onClick.Add(new EventDelegate(target, method));
			return button;
		}

		/// <summary>A button whose tap runs a call the scene wires (a handler that takes an argument).</summary>
		static UIButton Button(GameObject parent, string name, EventDelegate.Callback call)
		{
			UIButton button = Button(parent, name, null, null);
			button.onClick.Add(new EventDelegate(call));
			return button;
		}

		/// <summary>A popup's controller and its first child, the popup itself, that the controller hides.</summary>
		static T Popup<T>(GameObject parent, string name, out GameObject popup) where T : Component
		{
			T controller = Add<T>(parent, name);
			popup = Obj("Popup", controller.gameObject);
			return controller;
		}

		/// <summary>The mission info popup: the mission's text, Close, and Start (the race's countdown).</summary>
		static MissionInfoPopupController MissionInfo(GameObject ui)
		{
			GameObject popup;
			MissionInfoPopupController missionInfo = Popup<MissionInfoPopupController>(ui, "Mission Info", out popup);
			missionInfo.InfoMissiontext = Label(popup, "Info");
			missionInfo.InfoMissiontext.gameObject.AddComponent<UILocalize>();
			Button(popup, "Close", missionInfo, "onCloseClick");
			Button(popup, "Start", missionInfo, "onStartClick");
			return missionInfo;
		}

		/// <summary>A camera; "MainCamera" as its tag makes it Camera.main.</summary>
		static Camera Cam(GameObject parent, string name, string tag = null)
		{
			Camera camera = Add<Camera>(parent, name, tag);
			camera.gameObject.AddComponent<AudioListener>();
			return camera;
		}

		/// <summary>The NGUI root: a top-level "UI Root" on the UI layer with its event camera.</summary>
		static GameObject UIRoot(string name = "UI Root")
		{
			GameObject root = Obj(name);
			root.layer = 5;
			Add<UICamera>(root, "Camera").gameObject.AddComponent<Camera>();
			return root;
		}

		/// <summary>Keeps an object out of the scene as a prefab that Resources or a bundle finds by path.</summary>
		static GameObject Prefab(string path, GameObject go)
		{
			Host.RegisterPrefab(path, go);
			return go;
		}
	}
}
