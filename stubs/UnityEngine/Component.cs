// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (coroutines, Invoke) and
// Transform (hierarchy, local and world pose, Find by path).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Components pass their lookups, tags and messages to the owning GameObject. Behaviour's
	/// enabled switch, and MonoBehaviour's coroutines and Invoke timers, go to Host, which runs
	/// them during frames. Transform stores its pose relative to its parent and works out the world
	/// pose by walking up the parent chain.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		/// <summary>
		/// This search includes inactive objects. Unity's GetComponentsInChildren(Type) leaves them
		/// out unless it is asked to include them.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			return Host.Subtree(gameObject, true).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Light light { get { return gameObject.light; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Host.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnableCalled, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public void Invoke(string methodName, float time) { Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time, rate = -1 }); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() { Host.timers.RemoveAll(t => t.owner == this); }

		public void CancelInvoke(string methodName) { Host.timers.RemoveAll(t => t.owner == this && t.method == methodName); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int frame;
		internal bool done;
	}

	public sealed class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this); else Host.roots.Remove(gameObject);
				_parent = value;
				if (value != null) value.children.Add(this); else if (gameObject.inScene) Host.roots.Add(gameObject);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// The world position here is worked out from parent rotations and offsets only, because
		/// this Transform has no scale. In Unity, a parent's scale also moves its children.
		/// </summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Matrix4x4 worldToLocalMatrix { get { return Matrix4x4.Inverse(rotation, position); } }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }

		/// <summary>Finds a child by name or by an "a/b" path, inactive children included; a leading "/" starts at the scene's roots.</summary>
		public Transform Find(string name)
		{
			IEnumerable<Transform> level = children;
			if (name.StartsWith("/"))
			{
				level = Host.roots.Select(g => g.transform).ToList();
				name = name.Substring(1);
			}
			Transform found = null;
			foreach (string part in name.Split('/'))
			{
				found = level.FirstOrDefault(c => c.name == part);
				if (found == null) return null;
				level = found.children;
			}
			return found;
		}

		public Transform FindChild(string name) { return Find(name); }
	}
}
