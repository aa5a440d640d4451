// Stand-in for the Unity engine (UnityEngine.GameObject): hierarchy, components, tags, activation,
// Find by name or path, and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// GameObject owns its component list, with its Transform always first. It reports activation
	/// changes and new components to Host, which then sends the Awake, OnEnable and OnDisable
	/// messages.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool inScene;
		internal bool persistent;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (addToScene) { inScene = true; Host.roots.Add(this); }
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was != activeInHierarchy) Host.ActivationChanged(this, !was);
		}

		public bool CompareTag(string value) { return tag == value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!activeInHierarchy) return null;
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
				if ((found = child.gameObject.GetComponentInChildren<T>()) != null) return found;
			return null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				received |= Host.Call(mb, methodName, value == null ? new object[0] : new[] { value });
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			IEnumerable<GameObject> starts = name.StartsWith("/") ? Host.roots.ToList() : Host.SceneObjects(false);
			foreach (GameObject start in starts)
			{
				if (start.name != path[0] || !start.activeInHierarchy) continue;
				Transform t = start.transform;
				for (int i = 1; i < path.Length && t != null; i++)
					t = t.children.FirstOrDefault(c => c.name == path[i] && c.gameObject.activeInHierarchy);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, and an empty array in the plural form,
			// unlike Unity, which throws an exception for an undefined tag.
			return Host.SceneObjects(false).FirstOrDefault(g => g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.SceneObjects(false).Where(g => g.tag == tag).ToArray();
		}
	}
}
