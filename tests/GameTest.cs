using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the game as the start does, from a fresh engine: the statics of the engine, the
/// plug-ins, the game and the start are set back to their initial values (as a new process has
/// them), and PlayerPrefs, Application.dataPath and the working folder point at a new folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string folder = Directory.CreateTempSubdirectory("game-test").FullName;
	static List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();

	/// <summary>Records every static field's initial value once, before any test runs the game.</summary>
	static GameTest()
	{
		foreach (Assembly assembly in new[] { typeof(Host).Assembly, typeof(UILabel).Assembly, typeof(PlayerData).Assembly, typeof(Runner).Assembly })
			foreach (Type type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
				for (Type t = type; t != null && t.Assembly != typeof(object).Assembly; t = t.BaseType)
					if (t == type || t.IsConstructedGenericType)
					{
						RuntimeHelpers.RunClassConstructor(t.TypeHandle);
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
					}
	}

	protected GameTest() { Restart(); }

	/// <summary>
	/// What a second run of the game starts with: every static back to its initial value (a
	/// collection as a new empty one), the same PlayerPrefs file.
	/// </summary>
	protected void Restart()
	{
		foreach (KeyValuePair<FieldInfo, object> pair in initial)
		{
			bool collection = pair.Value is IEnumerable && !(pair.Value is Array) && !(pair.Value is string);
			pair.Key.SetValue(null, collection ? Activator.CreateInstance(pair.Value.GetType()) : pair.Value);
		}
		Host.PlayerPrefsPath = Path.Combine(folder, "PlayerPrefs.txt");
		Host.WebRoot = Path.Combine(AppContext.BaseDirectory, "www");
		Host.DataPath = Path.Combine(folder, "Assets");
		Directory.SetCurrentDirectory(folder);
	}

	protected static void Load(string scene) { Runner.Start(scene); }

	/// <summary>Typed lines, as the start reads them.</summary>
	protected static void Type(params string[] lines) { foreach (string line in lines) Runner.Execute(line); }

	protected static T Find<T>(string path) where T : Component { return GameObject.Find("/" + path).GetComponent<T>(); }

	protected static bool Logged(string text) { return Host.Log.Any(line => line.Contains(text)); }

	public void Dispose()
	{
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		Directory.Delete(folder, true);
	}
}
