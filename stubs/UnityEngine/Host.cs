// Stand-in for the Unity engine: the player loop and the host's part. The engine steps frames
// (Start, Update, coroutines, Invoke, LateUpdate, OnGUI, end of frame, deferred Destroy), sends
// messages by name, clones prefabs and loads scenes through the loader the host sets. The members
// marked "host" are not engine API: they are what the host program (example/) uses to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Host keeps the scene's roots, coroutines, timers and pending destroys as static state, which
	/// Frame walks through each frame. GameObject, Behaviour and Transform call its internal hooks
	/// as objects are added, enabled, activated or destroyed, and those hooks send Awake, OnEnable,
	/// OnDisable and OnDestroy. Message methods are found by reflection and cached by type and
	/// name.
	/// </summary>
	public static class Host
	{
		internal class Timer { public MonoBehaviour owner; public string method; public float due, rate; }

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Timer> timers = new List<Timer>();
		static List<Object> toDestroy = new List<Object>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static bool loading;
		static string levelToLoad;

		/// <summary>host: builds the scene of that name (Application.LoadLevel calls it).</summary>
		public static Action<string> SceneLoader;
		/// <summary>host: every line the game logged, in order.</summary>
		public static List<string> Log = new List<string>();
		/// <summary>host: what OnGUI and the gizmos drew in the last frame.</summary>
		public static List<string> Drawn = new List<string>();
		/// <summary>host: prefabs that Resources.Load and AssetBundle.Load find by path.</summary>
		public static Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();
		public static bool QuitRequested;
		/// <summary>host: the scene's top-level objects.</summary>
		public static GameObject[] Roots { get { return roots.ToArray(); } }
		/// <summary>host settings: the PlayerPrefs file, the folder that answers WWW requests, Application.dataPath.</summary>
		public static string PlayerPrefsPath = Setting("PLAYERPREFS_PATH", "PlayerPrefs.txt");
		public static string WebRoot = Setting("WWW_ROOT", "www");
		public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static List<KeyCode> pressed = new List<KeyCode>();
		internal static string guiClick;
		static string pendingGuiClick;

		static string Setting(string name, string fallback) { return Environment.GetEnvironmentVariable(name) ?? fallback; }

		/// <summary>host: registers a prefab under a Resources or asset bundle path; it stays out of the scene.</summary>
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			if (prefab.transform.parent == null) roots.Remove(prefab);
			prefab.inScene = false;
			Prefabs[path] = prefab;
		}

		/// <summary>host: the key goes down in the next frame and up in the one after.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		/// <summary>host: GUI.Button with this caption answers true in the next frame's OnGUI.</summary>
		public static void ClickGUI(string caption) { pendingGuiClick = caption; }

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		/// <summary>host: loads a scene now: destroys the scene's objects but DontDestroyOnLoad ones, builds the new one, wakes it.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in roots.ToList())
				if (!go.persistent) DestroyNow(go);
			Application.loadedLevelName = name;
			loading = true;
			try { SceneLoader(name); }
			finally { loading = false; }
			foreach (GameObject go in roots.ToList())
				if (go.activeInHierarchy) ActivationChanged(go, true);
		}

		internal static void RequestLevel(string name) { levelToLoad = name; }

		/// <summary>host: runs frames until that many seconds of real time have passed.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
		}

		/// <summary>host: one frame of the player loop.</summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			keysUp = keysDown;
			keysDown = new HashSet<KeyCode>(pressed);
			pressed.Clear();
			guiClick = pendingGuiClick;
			pendingGuiClick = null;

			List<MonoBehaviour> starting;
			for (int pass = 0; pass < 8 && (starting = Behaviours().Where(b => !b.started).ToList()).Count > 0; pass++)
				foreach (MonoBehaviour b in starting)
					if (!b.destroyed && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours().ToList()) if (IsLive(b)) Call(b, "Update");
			foreach (Timer t in timers.Where(t => t.due <= Time.time).ToList())
			{
				if (t.rate < 0) timers.Remove(t); else t.due += t.rate;
				Call(t.owner, t.method);
			}
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && c.frame < Time.frameCount && Ready(c)) Step(c);
			foreach (MonoBehaviour b in Behaviours().ToList()) if (IsLive(b)) Call(b, "LateUpdate");
			Drawn.Clear();
			bool clicked = guiClick != null;
			// OnGUI runs once per frame here, and again after a click, while Unity calls it at
			// least for a layout pass and a repaint pass. OnDrawGizmos runs here every frame for
			// each live behaviour, whereas Unity calls it only in the Editor.
			foreach (MonoBehaviour b in Behaviours().ToList()) if (IsLive(b)) { Call(b, "OnGUI"); Call(b, "OnDrawGizmos"); }
			if (clicked)
			{
				// the click was an input event; the repaint after it draws what the click changed
				guiClick = null;
				Drawn.Clear();
				foreach (MonoBehaviour b in Behaviours().ToList()) if (IsLive(b)) Call(b, "OnGUI");
			}
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && c.waitFor is WaitForEndOfFrame) Step(c);
			foreach (Object o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			if (levelToLoad != null) { string level = levelToLoad; levelToLoad = null; LoadLevel(level); }
		}

		static bool IsLive(MonoBehaviour b) { return !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy; }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return SceneObjects(false).SelectMany(g => g.components.OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed).ToList());
		}

		/// <summary>The scene's objects, depth first; only active ones unless asked.</summary>
		internal static IEnumerable<GameObject> SceneObjects(bool includeInactive)
		{
			return roots.ToList().SelectMany(r => Subtree(r, includeInactive));
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go, bool includeInactive)
		{
			if (!includeInactive && !go.activeSelf) yield break;
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Subtree(child.gameObject, includeInactive)) yield return g;
		}

		/// <summary>Calls a message by name on one behaviour, private and base-class methods included.</summary>
		internal static bool Call(MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo method = Methods(target.GetType(), name).FirstOrDefault(m => m.GetParameters().Length == args.Length)
				?? Methods(target.GetType(), name).FirstOrDefault(m => m.GetParameters().Length == 0);
			if (method == null) return false;
			ParameterInfo[] ps = method.GetParameters();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				values[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], ps[i].ParameterType);
			try
			{
				object result = method.Invoke(target, values);
				if (result is IEnumerator routine && method.ReturnType == typeof(IEnumerator)) StartCoroutine(target, routine);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name && !m.IsGenericMethodDefinition));
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !loading && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy) { b.onEnableCalled = true; Call(b, "OnEnable"); }
		}

		static void Sleep(MonoBehaviour b)
		{
			if (b.onEnableCalled) { b.onEnableCalled = false; Call(b, "OnDisable"); }
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b == null || loading || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Wake(b); else Sleep(b);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (loading && active) return;
			// The object itself (inactive now when it is being deactivated), then its active children.
			foreach (GameObject g in go.transform.children.SelectMany(c => Subtree(c.gameObject, false)).Prepend(go).ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (active) Wake(b);
					else { Sleep(b); coroutines.RemoveAll(c => c.owner == b); }
				}
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (obj == null) return;
			if (now || loading) DestroyNow(obj); else if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				if (c != null) Remove(c);
				obj.destroyed = true;
				return;
			}
			List<GameObject> all = Subtree(go, true).ToList();
			foreach (GameObject g in all)
				foreach (Component c in g.components.ToList()) Remove(c);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
			foreach (GameObject g in all) g.destroyed = true;
		}

		static void Remove(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				Sleep(b);
				if (b.awoken) Call(b, "OnDestroy");
				coroutines.RemoveAll(r => r.owner == b);
				timers.RemoveAll(t => t.owner == b);
			}
			if (!(c is Transform)) c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.waitFor;
			if (w is WaitForEndOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= ((WaitForSeconds)w).until;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		/// <summary>Runs a coroutine to its next yield; a yielded IEnumerator runs nested.</summary>
		static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e); more = false; c.stack.Clear(); }
				if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
				if (top.Current is IEnumerator) { c.stack.Push((IEnumerator)top.Current); continue; }
				c.waitFor = top.Current;
				c.frame = Time.frameCount;
				if (c.waitFor is WaitForSeconds) ((WaitForSeconds)c.waitFor).until = Time.time + ((WaitForSeconds)c.waitFor).seconds;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
				CopyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.inScene = true;
			roots.Add(copy);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!loading && copy.activeInHierarchy) ActivationChanged(copy, true);
			return original is GameObject ? (Object)copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent = go.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			return go;
		}

		/// <summary>Copies a component's fields; references inside the cloned tree point at the copies.</summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			// Every instance field is copied, private and non-serialized ones included. Unity
			// copies only serialized fields and leaves the rest at the clone's own initial values.
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(to, Remap(f.GetValue(from), map));
			if (to is Renderer && ((Renderer)to).material != null) ((Renderer)to).material = ((Renderer)to).material.Clone();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value is Delegate || value.GetType().IsValueType) return value;
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (value is IList && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(Remap(item, map));
				return copy;
			}
			// Types under System namespaces that are not lists, such as Dictionary, fall through
			// and are returned as they are. The clone therefore shares that same instance with the
			// original, whereas in Unity such a field keeps the clone's own initial value.
			if (type.IsSerializable && !(type.Namespace ?? "").StartsWith("System"))
			{
				object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			return value;
		}
	}
}
