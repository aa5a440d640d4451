// Stand-in for the Unity engine (UnityEngine.Object): names, Instantiate, Destroy, and a destroyed
// object that compares equal to null, as the engine's objects do.
using System;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static implicit operator bool(Object o) { return o != null; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Host.Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Instantiate(original, position, rotation); }

		public static void Destroy(Object obj) { Host.Destroy(obj, false); }

		public static void DestroyObject(Object obj) { Host.Destroy(obj, false); }

		public static void DestroyImmediate(Object obj) { Host.Destroy(obj, true); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.SceneObjects(false))
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
	}
}
