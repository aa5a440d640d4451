// The start: the host's part that the engine plays for the game. It builds the scene named on the
// command line, steps frames, and turns each typed line into the engine's input:
//   PATH|MESSAGE[|ARG]  send MESSAGE to the object at PATH (a tap is PATH|OnClick; NAME#N in a path
//                       is the N-th object of that name); ARG is
//                       an int, a float, true/false, a Vector2 "x,y", the collider of the object at
//                       that path, or text
//   key NAME            press a key (down in one frame, up in the next)
//   gui CAPTION         click the OnGUI button with that caption
//   wait SECONDS        run frames for that many seconds
//   show                list the active objects with their texts, and what OnGUI drew
//   load SCENE          load another scene
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Example
{
	public static class Runner
	{
		static void Main(string[] args)
		{
			Host.WebRoot = Environment.GetEnvironmentVariable("WWW_ROOT") ?? Path.Combine(AppContext.BaseDirectory, "www");
			Start(args.Length > 0 ? args[0] : "MainMenu");
			string line;
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				Execute(line);
			}
		}

		/// <summary>The frame at whose end the last scene was built.</summary>
		static int builtAt = -1;

		/// <summary>Loads the first scene through the same loader that Application.LoadLevel uses, and runs its first frame.</summary>
		public static void Start(string scene)
		{
			Host.SceneLoader = name => { Scenes.Build(name); builtAt = Time.frameCount; };
			Host.LoadLevel(scene);
			Host.Frame();
		}

		/// <summary>Runs a typed line; a scene that it loaded runs its first frame before the next line, as the engine's does.</summary>
		public static void Execute(string line)
		{
			Run(line);
			if (builtAt == Time.frameCount) Host.Frame();
		}

		static void Run(string line)
		{
			line = line.Trim();
			string word = line.Split(' ')[0], rest = line.Substring(word.Length).Trim();
			if (line == "" || line.StartsWith("#")) return;
			if (word == "key") { Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Host.Frame(); Host.Frame(); }
			else if (word == "gui") { Host.ClickGUI(rest); Host.Frame(); }
			else if (word == "wait") Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
			else if (word == "show") Show();
			else if (word == "load") { Host.LoadLevel(rest); Host.Frame(); }
			else
			{
				string[] parts = line.Split('|');
				GameObject target = At(parts[0]);
				if (parts.Length < 2 || target == null) { Console.WriteLine("No object at " + parts[0] + " (or no message)"); return; }
				target.SendMessage(parts[1], parts.Length > 2 ? Argument(parts[2]) : null);
				Host.Frame();
			}
		}

		static object Argument(string text)
		{
			int i;
			float f;
			bool b;
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
			if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
			if (bool.TryParse(text, out b)) return b;
			string[] xy = text.Split(',');
			if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				return new Vector2(f, float.Parse(xy[1], CultureInfo.InvariantCulture));
			GameObject other = At(text);
			if (other != null && other.GetComponent<Collider>() != null) return other.GetComponent<Collider>();
			return text;
		}

		/// <summary>
		/// The object at a "/"-path from the scene's top, hidden ones included; "NAME#N" is the N-th
		/// of the objects named NAME there (rows of a list share one name).
		/// </summary>
		static GameObject At(string path)
		{
			Transform found = Below(Host.Roots.Select(root => root.transform), path.Split('/'), 0);
			return found != null ? found.gameObject : null;
		}

		static Transform Below(IEnumerable<Transform> level, string[] names, int depth)
		{
			string[] name = names[depth].Split('#');
			IEnumerable<Transform> named = level.Where(t => t.name == name[0]);
			if (name.Length > 1) named = named.Skip(int.Parse(name[1]) - 1).Take(1);
			foreach (Transform t in named)
			{
				Transform found = depth + 1 == names.Length ? t : Below(Enumerable.Range(0, t.childCount).Select(t.GetChild), names, depth + 1);
				if (found != null) return found;
			}
			return null;
		}

		static void Show()
		{
			foreach (GameObject root in Host.Roots) Print(root.transform, 0);
			foreach (string drawn in Host.Drawn) Console.WriteLine("  [OnGUI] " + drawn);
		}

		static void Print(Transform t, int depth)
		{
			if (!t.gameObject.activeSelf) return;
			UILabel label = t.GetComponent<UILabel>();
			UIInput input = t.GetComponent<UIInput>();
			string text = label != null ? "  \"" + label.text + "\"" : input != null ? "  [" + input.value + "]" : "";
			Console.WriteLine(new string(' ', 2 * depth) + t.name + text);
			for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1);
		}
	}
}
