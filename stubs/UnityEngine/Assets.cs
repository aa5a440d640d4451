// Stand-in for the Unity engine: textures (pixels in memory, PNG encoding through
// StbImageWriteSharp), Resources (files under the output's Resources/ folder and the prefabs the
// host registered), asset bundles, WWW (http answered from the host's web folder, never the
// network), the Social sign-in stand-in and AndroidJavaClass (calls a C# stand-in of the Java class).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		internal static Color[] screen;
		Color[] pixels;
		TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			pixels = new Color[width * height];
		}

		/// <summary>A blank placeholder of the image's size (read from a PNG header; 8x8 otherwise).</summary>
		internal static Texture2D Placeholder(byte[] image, string name)
		{
			bool png = image != null && image.Length > 24 && image[1] == 'P' && image[2] == 'N' && image[3] == 'G';
			Func<int, int> read = i => (image[i] << 24) | (image[i + 1] << 16) | (image[i + 2] << 8) | image[i + 3];
			return new Texture2D(png ? read(16) : 8, png ? read(20) : 8) { name = name };
		}

		/// <summary>
		/// Out-of-range coordinates are always clamped here, where Unity clamps or repeats them by
		/// the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		/// <summary>
		/// Does nothing here, as the pixels stay in memory; Unity uploads them to the GPU.
		/// </summary>
		public void Apply() { }

		/// <summary>Copies from the screen buffer that the last Camera.Render filled.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					bool inside = screen != null && sx < Screen.width && sy < Screen.height && screen.Length == Screen.width * Screen.height;
					SetPixel(destX + x, destY + y, inside ? screen[sy * Screen.width + sx] : Color.clear);
				}
		}

		public byte[] EncodeToPNG()
		{
			int components = format == TextureFormat.RGB24 ? 3 : 4;
			byte[] data = new byte[width * height * components];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[(height - 1 - y) * width + x];
					float[] channels = { c.r, c.g, c.b, c.a };
					for (int k = 0; k < components; k++)
						data[(y * width + x) * components + k] = (byte)Math.Round(255 * (float.IsNaN(channels[k]) ? 0 : Mathf.Clamp01(channels[k])));
				}
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WritePng(data, width, height, components == 3 ? ColorComponents.RedGreenBlue : ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}
	}

	public class Sprite : Object { public Texture2D texture { get; internal set; } }

	public class TextAsset : Object { public string text { get; internal set; } }

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			Object prefab;
			if (Host.Prefabs.TryGetValue(path, out prefab)) return type.IsInstanceOfType(prefab) ? prefab : null;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			Object asset = file == null ? null : FromFile(file, type);
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>Every asset of that type in the file at that path, or in the folder at that path.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
			if (files.Length == 0 && Directory.Exists(Path.GetDirectoryName(folder)))
				files = Directory.GetFiles(Path.GetDirectoryName(folder), Path.GetFileName(folder) + ".*");
			return files.Select(f => FromFile(f, typeof(T)) as T).Where(a => a != null).ToArray();
		}

		/// <summary>
		/// Frees nothing here, where Unity unloads unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static Object FromFile(string file, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			if (!new[] { ".png", ".jpg" }.Contains(Path.GetExtension(file).ToLowerInvariant()))
				return new TextAsset { name = name, text = File.ReadAllText(file) };
			// An image loads as a blank texture of its size, without its pixels, unlike Unity,
			// which decodes them.
			Texture2D texture = Texture2D.Placeholder(File.ReadAllBytes(file), name);
			return type == typeof(Sprite) ? new Sprite { name = name, texture = texture } : (Object)texture;
		}
	}

	public class AssetBundle : Object
	{
		/// <summary>
		/// Looks among the host's registered prefabs whatever the bundle, where Unity looks only in
		/// this bundle.
		/// </summary>
		public Object Load(string name, Type type)
		{
			Object asset;
			return Host.Prefabs.TryGetValue(name, out asset) && type.IsInstanceOfType(asset) ? asset : null;
		}

		/// <summary>
		/// The argument is ignored; in Unity, true also destroys the objects loaded from the
		/// bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	/// <summary>Never the network: http://host/a/b?q reads the file host/a/b under the host's web folder.</summary>
	public class WWW : IDisposable
	{
		byte[] data;
		public string url { get; private set; }
		public string error { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			Debug.Log("WWW: " + url);
			Uri uri = new Uri(url);
			string file = Path.Combine(Host.WebRoot, uri.Host, uri.AbsolutePath.TrimStart('/'));
			if (File.Exists(file)) data = File.ReadAllBytes(file); else error = "404 Not Found";
		}

		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which keeps the bundle by
		/// version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public string text { get { return data == null ? "" : System.Text.Encoding.UTF8.GetString(data); } }
		/// <summary>
		/// A blank texture of the image's size, where Unity decodes the downloaded pixels.
		/// </summary>
		public Texture2D texture { get { return Texture2D.Placeholder(data, Path.GetFileNameWithoutExtension(url)); } }
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle { name = url } : null; } }
		public void Dispose() { }
	}

	public class LocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get { return "Player"; } }
		public string id { get { return "0"; } }
		public bool underage { get { return false; } }

		/// <summary>The sign-in stand-in always succeeds.</summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}

	/// <summary>The sign-in and leaderboard service's stand-in: scores are kept here, boards only print.</summary>
	public static class Social
	{
		static LocalUser user;
		public static System.Collections.Generic.Dictionary<string, long> reportedScores = new System.Collections.Generic.Dictionary<string, long>();
		public static LocalUser localUser { get { return user ?? (user = new LocalUser()); } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reportedScores[board] = score;
			Debug.Log("Social.ReportScore " + score + " on " + board);
			callback(true);
		}

		public static void ShowLeaderboardUI() { Debug.Log("Social.ShowLeaderboardUI"); }
		public static void ShowAchievementsUI() { Debug.Log("Social.ShowAchievementsUI"); }
	}

	/// <summary>Calls the static methods of the C# stand-in of the named Java class, kept in the plug-ins assembly.</summary>
	public class AndroidJavaClass : IDisposable
	{
		Type type;

		public AndroidJavaClass(string className)
		{
			type = Type.GetType(className + ", Plugins");
			if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args) { CallStatic<object>(methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
		}

		public void Dispose() { }
	}
}
