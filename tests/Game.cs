using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game in the player stand-in, with its own PlayerPrefs file.</summary>
public abstract class Game : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	protected Player player;
	readonly string prefs = Path.GetTempFileName();

	protected Game()
	{
		// GetTempFileName creates the file, so deleting it here lets each test start with no saved
		// values.
		File.Delete(prefs);
		PlayerPrefs.path = prefs;
		Resources.root = Path.Combine(AppContext.BaseDirectory, "Resources");
		Screen.width = 1024;
		Screen.height = 768;
		Application.systemLanguage = SystemLanguage.English;
		Input.touches.Clear();
		Input.buttons.Clear();
		Input.acceleration = default;
		TouchScreenKeyboard.open = null;
		UnityEngine.Random.InitState(7);
	}

	protected void Start(string scene)
	{
		player = new Player(log);
		player.Load(scene);
	}

	protected void Do(params string[] commands)
	{
		foreach (var c in commands) player.Command(c);
	}

	protected T Get<T>(string field) => (T)Field(field).GetValue(player.scene);
	protected void Set(string field, object value) => Field(field).SetValue(player.scene, value);
	FieldInfo Field(string name) => player.scene.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

	protected int Count(string line)
	{
		int n = 0;
		foreach (var l in log.ToString().Split('\n')) if (l.Trim() == line) n++;
		return n;
	}

	public void Dispose() => File.Delete(prefs);
}
