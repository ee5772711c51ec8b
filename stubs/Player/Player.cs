// Stand-in for the Unity player (not the player): it does the host's part and no more. It loads
// a scene by name, wires the scene's inspector fields, runs Awake, Start, then Update and OnGUI
// once a frame, feeds scripted input, switches scene at the end of a frame on LoadLevel and stops
// on Application.Quit. It prints scene changes, Debug.Log lines, one-shot sounds and shown text.
// The store, ads and game center that the game reaches through PlayerPrefs flags get a plain
// stand-in here: each request is printed and cleared; the store always answers unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public class Player
{
	// Scene name -> the class that the scene holds (classifica is served by campionato).
	public static readonly Dictionary<string, Type> scenes = new Dictionary<string, Type>
	{
		{ "intro", typeof(intro) }, { "menu", typeof(menu_001) }, { "simple_racing", typeof(simple_racing_3d) },
		{ "sblocco", typeof(sblocco) }, { "campionato", typeof(campionato) }, { "classifica", typeof(campionato) },
		{ "uscita", typeof(uscita) },
	};
	const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	public readonly TextWriter output;
	public MonoBehaviour scene;
	public string sceneName;
	public int frame;
	public bool quit;
	bool started;

	public Player(TextWriter output)
	{
		this.output = output;
		UnityEngine.Debug.output = line => output.WriteLine("log: " + line);
		AudioSource.oneShot = clip => output.WriteLine("sound: " + clip?.name);
		TextMesh.changed = mesh => output.WriteLine("text: " + mesh.text.Replace("\n", " | "));
		GUI.shown = text => output.WriteLine("gui " + text);
		Application.levelToLoad = null;
		Application.quitting = false;
		Time.time = 0;
		Time.deltaTime = 1f / 30;
	}

	public void Load(string name)
	{
		output.WriteLine("scene: " + name);
		sceneName = name;
		// The old scene's objects are gone: only the new scene's are held from here on.
		var cameraObject = new GameObject("Main Camera");
		Camera.main = cameraObject.AddComponent<Camera>();
		Camera.main.orthographicSize = 38.4f * 0.1505f;
		cameraObject.transform.position = new Vector3(0, 0, -10);
		var holder = new GameObject(name);
		scene = (MonoBehaviour)holder.AddComponent(scenes[name]);
		foreach (var field in scenes[name].GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType.IsArray && IsSceneObject(field.FieldType.GetElementType()))
			{
				var array = (Array)field.GetValue(scene) ?? Array.CreateInstance(field.FieldType.GetElementType(), 0);
				for (int i = 0; i < array.Length; i++) if (array.GetValue(i) == null) array.SetValue(Blank(field.FieldType.GetElementType(), field.Name + i), i);
				field.SetValue(scene, array);
			}
			else if (IsSceneObject(field.FieldType) && field.GetValue(scene) == null)
				field.SetValue(scene, Blank(field.FieldType, field.Name));
		}
		started = false;
		Call("Awake");
	}

	static bool IsSceneObject(Type t) => t == typeof(GameObject) || t == typeof(AudioSource) || t == typeof(Camera) || t == typeof(Font);

	// A blank scene object; a GameObject's mesh holds a pool of vertices, as the scene's meshes do.
	static UnityEngine.Object Blank(Type type, string name)
	{
		if (type == typeof(Font)) return new Font { name = name };
		var g = new GameObject(name);
		if (type == typeof(GameObject))
		{
			g.GetComponent<MeshFilter>().mesh.vertices = new Vector3[4096];
			return g;
		}
		return g.GetComponent(type);
	}

	void Call(string method) => scenes[sceneName].GetMethod(method, all, null, Type.EmptyTypes, null)?.Invoke(scene, null);

	// One frame: Start before the first Update, then Update and OnGUI; scene switch at the end.
	public void Frame()
	{
		if (!started) { started = true; Call("Start"); }
		Call("Update");
		Call("OnGUI");
		Services();
		PlayerPrefs.Save();
		frame++;
		Time.time += Time.deltaTime;
		Input.buttonsDown.Clear();
		Input.keysDown.Clear();
		Input.mouseDown = false;
		if (Application.quitting) { quit = true; output.WriteLine("quit"); return; }
		if (Application.levelToLoad != null)
		{
			string next = Application.levelToLoad;
			Application.levelToLoad = null;
			Load(next);
		}
	}

	// The platform services behind the PlayerPrefs flags: print the request and clear it.
	void Services()
	{
		foreach (var flag in new[] { "premuto_full", "premuto_restore", "premuto_adv", "premi_ads" })
			if (PlayerPrefs.GetInt(flag) != 0)
			{
				output.WriteLine("service: " + flag + " (store answers unpaid)");
				PlayerPrefs.SetInt(flag, 0);
			}
		if (PlayerPrefs.GetInt("premuto_game_center") != 0)
		{
			string s = "";
			for (int i = 1; i <= 9; i++) s += " " + PlayerPrefs.GetInt("percentuale_" + i);
			output.WriteLine("service: premuto_game_center" + s);
			PlayerPrefs.SetInt("premuto_game_center", 0);
		}
	}

	public void Frames(int count) { for (int i = 0; i < count && !quit; i++) Frame(); }

	void Touch(float x, float y, bool begins)
	{
		Input.touches.Clear();
		Input.touches.Add(new Touch { position = new Vector2(x, y) });
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseDown = begins;
	}

	// Moves a touch from (x1, y1) to (x2, y2) over the given frames, then lifts it.
	public void Swipe(float x1, float y1, float x2, float y2, int frames)
	{
		for (int i = 0; i < frames && !quit; i++)
		{
			float k = frames > 1 ? i / (float)(frames - 1) : 1;
			Touch(x1 + (x2 - x1) * k, y1 + (y2 - y1) * k, i == 0);
			Frame();
		}
		Input.touches.Clear();
	}

	// One script command; coordinates are screen pixels from the bottom left.
	public void Command(string line)
	{
		var p = line.Trim().Split(' ', 2);
		if (p[0] == "" || p[0].StartsWith("#")) return;
		string rest = p.Length > 1 ? p[1] : "";
		float[] v = Array.ConvertAll(p[0] == "type" || p[0] == "press" || p[0] == "key" ? new string[0] : rest.Split(' ', StringSplitOptions.RemoveEmptyEntries), s => float.Parse(s, CultureInfo.InvariantCulture));
		switch (p[0])
		{
			case "wait": Frames((int)v[0]); break;
			case "tap": Swipe(v[0], v[1], v[0], v[1], 3); Frames(12); break;
			case "hold": Swipe(v[0], v[1], v[0], v[1], (int)v[2]); break;
			case "swipe": Swipe(v[0], v[1], v[2], v[3], (int)v[4]); Frames(12); break;
			case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(rest)); Frame(); break;
			case "press":
				var b = rest.Split(' ');
				Input.buttons.Add(b[0]);
				Input.buttonsDown.Add(b[0]);
				Frames(b.Length > 1 ? int.Parse(b[1]) : 1);
				Input.buttons.Remove(b[0]);
				break;
			case "tilt": Input.acceleration = new Vector3(v[0], 0, 0); break;
			case "type":
				if (TouchScreenKeyboard.open != null) { TouchScreenKeyboard.open.text = rest; TouchScreenKeyboard.open.done = true; }
				break;
			default: output.WriteLine("unknown command: " + line); break;
		}
	}

	// player [scene] [--script FILE] [--width W] [--height H] [--language L] [--prefs FILE]
	//        [--seed N] [--resources DIR]; without --script the commands come from standard input.
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string first = "intro", script = null;
		Resources.root = Path.Combine(AppContext.BaseDirectory, "Resources");
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--script": script = args[++i]; break;
				case "--width": Screen.width = int.Parse(args[++i]); break;
				case "--height": Screen.height = int.Parse(args[++i]); break;
				case "--language": Application.systemLanguage = Enum.Parse<SystemLanguage>(args[++i]); break;
				case "--prefs": PlayerPrefs.path = args[++i]; break;
				case "--seed": UnityEngine.Random.InitState(int.Parse(args[++i])); break;
				case "--resources": Resources.root = args[++i]; break;
				default: first = args[i]; break;
			}
		}
		var player = new Player(Console.Out);
		player.Load(first);
		var input = script != null ? new StreamReader(script) : Console.In;
		string line;
		while (!player.quit && (line = input.ReadLine()) != null) player.Command(line);
		return 0;
	}
}
