// Stand-in for the Unity engine: Time, Screen, Application, PlayerPrefs (kept in a file whose path
// is a host setting), Debug, Input, the yield instructions and the editor attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static bool showCursor = true;
	}

	public static class Application
	{
		/// <summary>
		/// Always reports Android here, whereas the engine reports the platform the game is running
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; }
		public static int targetFrameRate = -1;
		public static string dataPath { get { return Host.DataPath; } }

		/// <summary>The level loads at the end of the frame, as in the engine.</summary>
		public static void LoadLevel(string name) { Host.RequestLevel(name); }

		/// <summary>
		/// Only logs the address; the engine opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message); }
		/// <summary>
		/// Warnings and errors become plain lines with a text prefix here; the engine logs them as
		/// their own message types without changing the text.
		/// </summary>
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }

		static void Write(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null || loadedFrom != Host.PlayerPrefsPath)
				{
					loadedFrom = Host.PlayerPrefsPath;
					values = new Dictionary<string, object>();
					if (File.Exists(loadedFrom))
						foreach (string[] f in File.ReadAllLines(loadedFrom).Select(l => l.Split('\t')).Where(f => f.Length == 3))
						{
							string v = Uri.UnescapeDataString(f[2]);
							values[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? int.Parse(v) : f[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
						}
				}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			// Every Set rewrites the whole file, whereas the engine writes prefs to disk on
			// PlayerPrefs.Save or at quit.
			File.WriteAllLines(loadedFrom, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
				+ Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(loadedFrom);
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
		public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class Caching
	{
		public static bool ready { get { return true; } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.UI
{
	/// <summary>Only so that `using UnityEngine.UI;` compiles; the scripts use no type of it.</summary>
	public abstract class Graphic : Behaviour { }
}
