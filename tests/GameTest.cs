using System;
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

	protected GameTest() { Restart(); }

	/// <summary>What a second run of the game starts with: fresh statics, the same PlayerPrefs file.</summary>
	protected void Restart()
	{
		foreach (Assembly assembly in new[] { typeof(Host).Assembly, typeof(UILabel).Assembly, typeof(PlayerData).Assembly, typeof(Runner).Assembly })
			foreach (Type type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
			{
				ResetStatics(type);
				for (Type b = type.BaseType; b != null; b = b.BaseType)
					if (b.IsConstructedGenericType) ResetStatics(b);
			}
		Host.PlayerPrefsPath = Path.Combine(folder, "PlayerPrefs.txt");
		Host.WebRoot = Path.Combine(AppContext.BaseDirectory, "www");
		Host.DataPath = Path.Combine(folder, "Assets");
		Directory.SetCurrentDirectory(folder);
	}

	static void ResetStatics(Type type)
	{
		RuntimeHelpers.RunClassConstructor(type.TypeHandle);
		foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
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
