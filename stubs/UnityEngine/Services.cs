// Stand-in for Unity (UnityEngine): time, input, logging, prefs, resources, camera, physics, animation,
// particles and sound. The renderer and the sound device are not rebuilt: state is recorded and printed.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.sceneName; } }

		// Loads at the end of the frame, as Unity does.
		public static void LoadLevel(string name) { Engine.RequestScene(name); }

		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	// In memory: a run starts with none.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Input
	{
		static bool held, up;

		public static Vector3 mousePosition;
		public static bool multiTouchEnabled;

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		internal static void Press(bool pressed)
		{
			held = pressed;
			up = !pressed;
		}

		internal static void EndFrame() { up = false; }

		internal static void Reset() { held = up = false; mousePosition = Vector3.zero; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	// Rows from the bottom up, as Unity counts texture pixels.
	public class Texture2D : Object
	{
		public int width, height;
		internal byte[] rgba;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			rgba = new byte[width * height * 4];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	// Reads src/Assets/Resources, copied beside the build: a .png is one Texture2D or Sprite, a folder all its
	// sprites in name order, a .txt a TextAsset.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load<Object>(path); }

		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(root, path);
			if (File.Exists(file + ".txt"))
				return Cached(file + ".txt", () => new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") }) as T;
			if (!File.Exists(file + ".png"))
				return null;
			Texture2D texture = (Texture2D)Cached(file + ".png", () => Decode(file + ".png"));
			if (typeof(T) == typeof(Sprite))
				return Cached(file + ".sprite", () => new Sprite { name = texture.name, texture = texture }) as T;
			return texture as T;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = Path.Combine(root, path);
			List<T> all = new List<T>();
			if (File.Exists(folder + ".png"))
				all.Add(Load<T>(path));
			else if (Directory.Exists(folder))
			{
				string[] files = Directory.GetFiles(folder, "*.png");
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files)
					all.Add(Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f)));
			}
			return all.ToArray();
		}

		static Object Cached(string key, Func<Object> load)
		{
			if (!loaded.TryGetValue(key, out Object o))
				loaded[key] = o = load();
			return o;
		}

		static Texture2D Decode(string file)
		{
			ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
			Texture2D texture = new Texture2D(image.Width, image.Height) { name = Path.GetFileNameWithoutExtension(file) };
			int row = image.Width * 4;
			for (int y = 0; y < image.Height; y++)
				Array.Copy(image.Data, (image.Height - 1 - y) * row, texture.rgba, y * row, row);
			return texture;
		}
	}

	// Screen = world: the stand-in camera looks straight down z at a phone-sized view.
	public class Camera : Behaviour
	{
		public float orthographicSize = 6.4f;
		public float aspect = 0.5625f;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

		internal bool Sees(Vector3 p)
		{
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) <= orthographicSize * aspect && Math.Abs(p.y - c.y) <= orthographicSize;
		}
	}

	public class Collider : Behaviour { }

	// An unset size takes the RectTransform's size, as the editor fits a collider added to a UI object.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size;

		internal bool Holds(float x, float y)
		{
			Vector3 s = size == Vector3.zero && transform is RectTransform rect ? (Vector3)rect.sizeDelta : size;
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(scale, center);
			return Math.Abs(x - c.x) <= Math.Abs(s.x * scale.x) / 2 && Math.Abs(y - c.y) <= Math.Abs(s.y * scale.y) / 2;
		}
	}

	public static class Physics
	{
		// The nearest box collider in front of the ray's origin whose box holds the ray's x, y.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (GameObject go in Engine.ActiveObjects())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				float z = go.transform.position.z;
				if (box != null && box.enabled && z > ray.origin.z && box.Holds(ray.origin.x, ray.origin.y)
					&& (hit.collider == null || z <= hit.point.z))
				{
					hit.collider = box;
					hit.point = new Vector3(ray.origin.x, ray.origin.y, z);
				}
			}
			return hit.collider != null;
		}
	}

	// Records the state played; a state can carry events that call a method on the object after a time.
	public class Animator : Behaviour
	{
		readonly List<(string state, float time, string method)> events = new List<(string, float, string)>();
		int plays;

		public string playing { get; private set; }

		public void AddEvent(string state, float time, string method) { events.Add((state, time, method)); }

		public void Play(string stateName)
		{
			playing = stateName;
			int play = ++plays;
			foreach ((string state, float time, string method) e in events)
				if (e.state == stateName)
					Engine.AddTimer(null, e.time, () =>
					{
						if (play == plays && !destroyed)
							gameObject.SendMessage(e.method);
					});
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class CanvasRenderer : Component { }

	public class SpriteRenderer : Behaviour
	{
		public bool isVisible { get; internal set; }
	}

	// The sound device stand-in prints what plays.
	public class AudioSource : Behaviour
	{
		public void Play() { Console.WriteLine("Sound: " + name); }

		public void Stop() { Console.WriteLine("Sound stopped: " + name); }
	}
}
