// Stand-in for the Unity engine (not the engine): the services that src/ calls. Input, Screen, Time
// and the scene switch are driven by the host (stubs/Player); PlayerPrefs and Resources do real work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }
	public enum SystemLanguage { English, Italian, French, German, Spanish, Unknown }
	public enum TouchScreenKeyboardType { Default }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		// Set by the host each frame.
		public static List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static Vector3 acceleration;
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly HashSet<string> buttonsDown = new HashSet<string>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetButton(string name) => buttons.Contains(name);
		public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		// No mouse wheel on a phone.
		public static float GetAxis(string name) => 0f;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static int sleepTimeout;
	}

	public static class Time
	{
		// Advanced by the host by a fixed step each frame.
		public static float time, deltaTime = 1f / 30, timeScale = 1f;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		// Read by the host at the end of the frame.
		public static string levelToLoad;
		public static bool quitting;
		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void Quit() { quitting = true; }
	}

	public static class Debug
	{
		public static Action<string> output = Console.WriteLine;
		public static void Log(object message) { output("" + message); }
	}

	public static class PlayerPrefs
	{
		// The file that keeps the values between scenes and runs; a setting of the host.
		public static string path = "playerprefs.txt";
		static Dictionary<string, object> values;
		static string loadedFrom;
		static bool changed;

		static Dictionary<string, object> Values()
		{
			if (values != null && loadedFrom == path) return values;
			values = new Dictionary<string, object>();
			loadedFrom = path;
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path))
				{
					var p = line.Split('\t', 3);
					if (p.Length < 3) continue;
					values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
						: p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
				}
			return values;
		}

		static T Get<T>(string key, T fallback) => Values().TryGetValue(key, out var v) && v is T t ? t : fallback;
		static void Set(string key, object value) { Values()[key] = value; changed = true; }
		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key) => Get(key, 0f);
		public static string GetString(string key) => Get(key, "");
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		// Writes the file; the host calls it at the end of each frame in which a value changed.
		public static void Save()
		{
			if (!changed) return;
			changed = false;
			var lines = new List<string>();
			foreach (var kv in Values())
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				lines.Add(kv.Key + "\t" + type + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(path, lines);
		}
	}

	public static class Resources
	{
		// The folder that holds the data files; a setting of the host.
		public static string root = "Resources";

		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Texture2D))
			{
				string file = Find(path);
				if (file == null) return null;
				byte[] bytes = File.ReadAllBytes(file);
				if (type == typeof(TextAsset)) return new TextAsset { name = path, bytes = bytes };
				var image = StbImageSharp.ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				return new Texture2D { name = path, width = image.Width, height = image.Height, rgba = image.Data };
			}
			// Art: a blank placeholder of the kind asked for.
			var art = (Object)Activator.CreateInstance(type);
			art.name = path;
			return art;
		}

		// The file whose name without its extension is the path.
		static string Find(string path)
		{
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (var f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) return f;
			return null;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class Physics
	{
		// The scene's one collider is the plane z = 0 that the 2D layouts lie on.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			if (ray.direction.z == 0) return false;
			float t = -ray.origin.z / ray.direction.z;
			if (t < 0 || t > maxDistance) return false;
			hit.point = ray.origin + ray.direction * t;
			return true;
		}
	}

	public class GUISkin { public Font font; }

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		// The host prints what a control shows whenever it changes.
		public static Action<string> shown;
		static readonly Dictionary<string, string> lastShown = new Dictionary<string, string>();

		static void Show(Rect r, string kind, string text)
		{
			string key = kind + r.x + "," + r.y;
			if (lastShown.TryGetValue(key, out var old) && old == text) return;
			lastShown[key] = text;
			shown?.Invoke(kind + ": " + text);
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			if (text != null && text.Length > maxLength) text = text.Substring(0, maxLength);
			Show(position, "TextField", text);
			return text;
		}

		// Pressed when a click begins inside it this frame (GUI rectangles count y from the top).
		public static bool Button(Rect position, string text)
		{
			Show(position, "Button", text);
			return Input.mouseDown && position.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
		}
	}

	public class TouchScreenKeyboard
	{
		// The keyboard on screen; the host types into it.
		public static TouchScreenKeyboard open;
		public string text;
		public bool done;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
			=> open = new TouchScreenKeyboard { text = text };
	}
}
