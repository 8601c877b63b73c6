// Stand-in for Unity's player loop: scenes, the messages Unity sends (Awake, OnEnable, Start, Update, OnGUI,
// OnDisable, OnDestroy, OnApplicationPause, OnMouseDown/Up, OnBecameVisible/Invisible), SendMessage, Invoke,
// coroutines, animation events and deferred Destroy. Not a Unity type: the example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public Action action;
			public double due;
			public float repeat = -1;
		}

		/// <summary>
		/// Each Step moves time on by exactly this many seconds, unlike Unity, where the time
		/// between frames varies.
		/// </summary>
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		static bool building;
		static GameObject mouseTarget;
		static ScrollRect scrollTarget;
		internal static double time;
		internal static string sceneName = "";

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// The game's state at the start, for a new run in the same process.
		public static void Reset()
		{
			foreach (GameObject root in new List<GameObject>(roots))
				DestroyNow(root);
			roots.Clear();
			toDestroy.Clear();
			timers.Clear();
			pendingScene = null;
			mouseTarget = null;
			scrollTarget = null;
			time = 0;
			sceneName = "";
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Random.generator = new System.Random(0);
		}

		// A prefab: an object that lives outside the scene, copied with Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			RemoveRoot(go);
			go.asset = true;
			return go;
		}

		internal static void AddRoot(GameObject go)
		{
			if (!roots.Contains(go) && !go.asset)
				roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		internal static List<GameObject> ActiveObjects()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject root in new List<GameObject>(roots))
				Collect(root.transform, found);
			return found;
		}

		static void Collect(Transform t, List<GameObject> found)
		{
			if (!t.gameObject.activeSelf || t.gameObject.destroyed)
				return;
			found.Add(t.gameObject);
			foreach (Transform child in t.children)
				Collect(child, found);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour b && b.awoken && b.enabled)
						found.Add(b);
			return found;
		}

		public static IEnumerable<GameObject> Roots { get { return new List<GameObject>(roots); } }

		// ---- scenes ----

		internal static void RequestScene(string name) { pendingScene = name; }

		static void LoadSceneNow(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject root in new List<GameObject>(roots))
				if (!root.keptOnLoad)
					DestroyNow(root);
			ProcessDestroys();
			sceneName = name;
			List<GameObject> before = new List<GameObject>(roots);
			building = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject root in new List<GameObject>(roots))
				if (!before.Contains(root))
					Activate(root);
			SceneManagement.SceneManager.SceneLoaded(name);
		}

		// Deferred work of the frame or command: destroyed objects go, a requested scene loads.
		public static void Flush()
		{
			ProcessDestroys();
			while (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadSceneNow(name);
				ProcessDestroys();
			}
		}

		// ---- activation and messages ----

		internal static void ActivityChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (!was && now)
				Activate(go);
			else if (was && !now)
				Deactivate(go);
		}

		internal static void Activate(GameObject go)
		{
			if (building || !go.activeInHierarchy)
				return;
			foreach (Component c in new List<Component>(go.components))
			{
				if (!(c is Behaviour b) || c.destroyed)
					continue;
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				if (b.enabled && go.activeInHierarchy)
					Call(b, "OnEnable");
			}
			foreach (Transform child in new List<Transform>(go.transform.children))
				Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in new List<Component>(go.components))
				if (c is MonoBehaviour b && b.awoken && b.enabled)
				{
					StopCoroutines(b);
					Call(b, "OnDisable");
				}
			foreach (Transform child in new List<Transform>(go.transform.children))
				if (child.gameObject.activeSelf)
					Deactivate(child.gameObject);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is Behaviour b && !building && c.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.enabled && c.gameObject.activeInHierarchy)
					Call(b, "OnEnable");
			}
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
			methods[(type, name)] = found;
			return found;
		}

		public static Type ParameterType(GameObject go, string name)
		{
			foreach (Component c in go.components)
			{
				MethodInfo m = c is MonoBehaviour ? FindMethod(c.GetType(), name) : null;
				if (m != null)
					return m.GetParameters().Length == 1 ? m.GetParameters()[0].ParameterType : null;
			}
			return null;
		}

		// Calls the script's method if it has one; an exception is logged and the frame goes on, as in Unity.
		internal static bool Call(Behaviour b, string name, object value = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null || b.destroyed)
				return m != null;
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator routine)
					StartCoroutine((MonoBehaviour)b, routine);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				LogException(e);
			}
			return true;
		}

		internal static void LogException(Exception e)
		{
			StackFrame frame = new StackTrace(e).GetFrame(0);
			MethodBase at = frame == null ? null : frame.GetMethod();
			// Only the exception type, message and throwing method are printed here, unlike Unity,
			// which logs the exception with its stack trace.
			Console.WriteLine(e.GetType().Name + ": " + e.Message + (at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")"));
		}

		internal static void SendMessage(GameObject go, string name, object value, bool requireReceiver = true)
		{
			if (!go.activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in new List<Component>(go.components))
				if (c is MonoBehaviour b)
					received |= Call(b, name, value);
			if (!received && requireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		public static void Broadcast(string name, object value = null)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.gameObject.activeInHierarchy)
					Call(b, name, value);
		}

		// ---- destroy ----

		internal static void Destroy(Object obj)
		{
			if (obj != null && !toDestroy.Contains(obj))
				toDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (toDestroy.Count > 0)
			{
				Object obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (obj.destroyed)
					continue;
				if (obj is GameObject go)
					DestroyNow(go);
				else if (obj is Component c && !(c is Transform))
				{
					if (c is MonoBehaviour b && b.awoken)
					{
						if (b.isActiveAndEnabled)
							Call(b, "OnDisable");
						Call(b, "OnDestroy");
					}
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.activeInHierarchy)
				Deactivate(go);
			SendDestroy(go);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
		}

		static void SendDestroy(GameObject go)
		{
			foreach (Component c in new List<Component>(go.components))
			{
				if (c is MonoBehaviour b && b.awoken)
					Call(b, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			foreach (Transform child in new List<Transform>(go.transform.children))
				SendDestroy(child.gameObject);
		}

		// ---- time: Invoke, coroutines, animation events ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			timers.Add(new Timer { owner = owner, method = method, due = time + delay, repeat = repeat });
		}

		internal static void AddTimer(MonoBehaviour owner, float delay, Action action)
		{
			timers.Add(new Timer { owner = owner, action = action, due = time + delay });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			timers.RemoveAll(t => t.owner == owner && t.method != null && (method == null || t.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return timers.Exists(t => t.owner == owner && t.method == method);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Timer t = new Timer { owner = owner, routine = routine };
			Resume(t);
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			timers.RemoveAll(t => t.owner == owner && t.routine != null);
		}

		static void Resume(Timer t)
		{
			bool more;
			try
			{
				more = t.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
				return;
			// Any yield but WaitForSeconds comes due at once, so RunTimers can resume the routine
			// again in the same frame, unlike Unity, where yield return null resumes on the next
			// frame.
			t.due = time + (t.routine.Current is WaitForSeconds wait ? wait.seconds : 1e-6);
			timers.Add(t);
		}

		static void RunTimers()
		{
			while (true)
			{
				Timer next = null;
				foreach (Timer t in timers)
					if (t.due <= time + 1e-6 && (next == null || t.due < next.due))
						next = t;
				if (next == null)
					return;
				if (next.owner != null && next.owner.destroyed)
				{
					timers.Remove(next);
					continue;
				}
				if (next.repeat >= 0)
					next.due += Math.Max(next.repeat, FrameTime);
				else
					timers.Remove(next);
				if (next.routine != null)
					Resume(next);
				else if (next.action != null)
					next.action();
				else
					Call(next.owner, next.method);
			}
		}

		// ---- frames ----

		public static void Step()
		{
			time += FrameTime;
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.isActiveAndEnabled && !b.destroyed)
					Call(b, "Update");
			RunTimers();
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.isActiveAndEnabled && !b.destroyed)
					Call(b, "LateUpdate");
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.isActiveAndEnabled && !b.destroyed)
					Call(b, "OnGUI");
			UpdateVisibility();
			Input.EndFrame();
			Flush();
		}

		public static void Run(float seconds)
		{
			double end = time + seconds - 1e-6;
			do
				Step();
			while (time < end);
		}

		static void UpdateVisibility()
		{
			Camera camera = Camera.main;
			foreach (GameObject go in ActiveObjects())
			{
				SpriteRenderer r = go.GetComponent<SpriteRenderer>();
				if (r == null || !go.activeInHierarchy)
					continue;
				// Visibility here depends only on the object's position and the main camera,
				// unlike Unity, which tests the renderer's bounds against every camera.
				bool visible = r.enabled && camera != null && camera.Sees(go.transform.position);
				if (visible == r.isVisible)
					continue;
				r.isVisible = visible;
				SendMessage(go, visible ? "OnBecameVisible" : "OnBecameInvisible", null, false);
			}
		}

		// ---- the pointer ----

		public static void Mouse(string action, float x, float y)
		{
			Vector3 last = Input.mousePosition;
			Input.mousePosition = new Vector3(x, y, 0);
			if (action == "down")
			{
				Input.Press(true);
				Camera camera = Camera.main;
				RaycastHit hit;
				float z = camera == null ? -1000 : camera.transform.position.z;
				// The screen coordinates are used directly as world x and y, and the ray runs
				// along the z axis from the camera's depth, unlike Unity, which casts OnMouseDown
				// rays through the camera's projection.
				mouseTarget = Physics.Raycast(new Ray(new Vector3(x, y, z), Vector3.forward), out hit) ? hit.collider.gameObject : null;
				scrollTarget = mouseTarget == null ? ScrollRect.At(Input.mousePosition) : null;
				if (mouseTarget != null)
					SendMessage(mouseTarget, "OnMouseDown", null, false);
			}
			else if (action == "move" && scrollTarget != null && Input.GetMouseButton(0))
				scrollTarget.Drag(y - last.y);
			else if (action == "up")
			{
				Input.Press(false);
				if (mouseTarget != null && !mouseTarget.destroyed)
					SendMessage(mouseTarget, "OnMouseUp", null, false);
				mouseTarget = null;
				scrollTarget = null;
			}
			Step();
		}
	}
}
