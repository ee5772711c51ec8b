// Stand-in for the Unity engine (not the engine): scene objects, components and assets. They hold
// what is assigned to them; nothing is rendered and no sound is made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		// A copy of a prefab: placeholder art has no state worth copying, so a fresh object of its kind.
		public static Object Instantiate(Object original)
		{
			if (original is GameObject g) return new GameObject(g.name);
			return original;
		}
	}

	public class GameObject : Object
	{
		readonly Dictionary<Type, Component> components = new Dictionary<Type, Component>();
		public GameObject() : this("") { }
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
		public Transform transform { get; }
		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components[type] = c;
			return c;
		}
		// The scene's objects and placeholder art hold every component that is asked of them.
		public Component GetComponent(Type type)
		{
			foreach (var c in components.Values) if (type.IsInstanceOfType(c)) return c;
			return AddComponent(type);
		}
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		public Transform parent;
		// The angles that face the target: yaw about y from +z, pitch about x (down positive).
		public void LookAt(Vector3 target)
		{
			var d = target - position;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			localEulerAngles = new Vector3((pitch + 360) % 360, (yaw + 360) % 360, 0);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize = 5f;
		// The ray of an orthographic camera that looks along +z: it starts under the screen point.
		public Ray ScreenPointToRay(Vector3 p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			var o = transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0);
			return new Ray(o, new Vector3(0, 0, 1));
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		public readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string property, Vector2 offset) { textureOffsets[property] = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		public Material sharedMaterial { get => shared; set => shared = value; }
		public Material material { get => shared ??= new Material(); set => shared = value; }
	}

	public class AnimationState { public float time; }

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public bool Play(string clip) { playing = clip; return true; }
		public AnimationState this[string clip] => states.TryGetValue(clip, out var s) ? s : states[clip] = new AnimationState();
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// The host prints each one-shot sound; set by the player.
		public static Action<AudioClip> oneShot;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShot?.Invoke(clip); }
	}

	public class Font : Object { }

	public class TextMesh : Component
	{
		// The host prints the text whenever it changes; set by the player.
		public static Action<TextMesh> changed;
		string t = "";
		public string text { get => t; set { if (t != value) { t = value; changed?.Invoke(this); } } }
	}

	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
	}

	public class Texture2D : Object
	{
		public int width, height;
		public byte[] rgba;
		// Pixel (x, y) counted from the bottom row, as in Unity.
		public Color GetPixel(int x, int y)
		{
			if (x < 0) x = 0; if (x >= width) x = width - 1;
			if (y < 0) y = 0; if (y >= height) y = height - 1;
			int i = ((height - 1 - y) * width + x) * 4;
			return new Color(rgba[i] / 255f, rgba[i + 1] / 255f, rgba[i + 2] / 255f, rgba[i + 3] / 255f);
		}
	}
}
