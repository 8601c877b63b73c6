// Stand-in for Unity (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and
// RectTransform, with the behaviour the game's scripts rely on. The player loop that sends the messages is Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null and is false.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		/// <summary>
		/// Unity accepts only a root object here and warns for a child, while this stub marks the
		/// child's whole root as kept across loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.Root.gameObject.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed)
						return c;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (Component c in go.components)
					if (c is T t && !c.destroyed)
						found.Add(t);
			return found.ToArray();
		}

		/// <summary>
		/// The rotation argument is ignored in this stub, whereas Unity applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
			go.transform.position = position;
			return copy;
		}

		// A deep copy of the hierarchy: component fields that point inside the original point into the copy.
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			Engine.AddRoot(copy);
			Engine.Activate(copy);
			return map[original];
		}

		/// <summary>
		/// Only name, tag, active flag, local position, scale and size are carried over, with no
		/// rotation, whereas Unity's copy also keeps each Transform's rotation.
		/// </summary>
		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, source.transform is RectTransform, false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			if (source.transform is RectTransform rect)
				((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map).transform.SetParentRaw(copy.transform);
			return copy;
		}

		/// <summary>
		/// Every instance field, private ones too, is copied by reflection, whereas Unity's
		/// Instantiate copies only serialized fields and leaves the rest as a new instance has
		/// them.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour behaviour)
				((Behaviour)to).enabledSelf = behaviour.enabledSelf;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
		}

		/// <summary>
		/// An array is not a generic type, so an array of objects keeps pointing into the original
		/// here, whereas Unity remaps references held in arrays too.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped))
				return mapped;
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool asset;
		bool active = true;

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0, true)
		{
			foreach (Type t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform))
					AddComponent(t);
		}

		internal GameObject(string name, bool rect, bool inScene)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (inScene)
				Engine.AddRoot(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } internal set { active = value; } }

		public bool activeInHierarchy
		{
			get { return active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActivityChanged(this, was);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed)
					found.Add(t);
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			// A required RectTransform is skipped here, whereas Unity swaps the object's Transform
			// for a RectTransform.
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(required.type) == null && required.type != typeof(RectTransform))
					AddComponent(required.type);
			Engine.ComponentAdded(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value); }

		// By name or by path ("Canvas/PopUps"); active objects only.
		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.ActiveObjects())
			{
				if (go.name != path[0])
					continue;
				Transform t = go.transform;
				for (int i = 1; i < path.Length && t != null; i++)
					t = t.Find(path[i]);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// A tag that no object carries, or that is not defined, gives null in this stub, whereas
		/// Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.ActiveObjects())
				if (go.tag == tag)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true;
		internal bool awoken;
		internal bool started;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf == value)
					return;
				enabledSelf = value;
				if (this is MonoBehaviour && awoken && gameObject.activeInHierarchy)
					Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return enabledSelf && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Engine.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		internal Transform Root { get { return parentTransform == null ? this : parentTransform.Root; } }

		// Positions go through the parents' scale; there is no rotation.
		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Vector3.Unscale(value - parentTransform.position, parentTransform.lossyScale); }
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			Vector3 scale = lossyScale;
			bool was = gameObject.activeInHierarchy;
			SetParentRaw(newParent);
			if (newParent == null)
				Engine.AddRoot(gameObject);
			if (worldPositionStays)
			{
				position = world;
				localScale = newParent == null ? scale : Vector3.Unscale(scale, newParent.lossyScale);
			}
			Engine.ActivityChanged(gameObject, was);
		}

		public void DetachChildren()
		{
			foreach (Transform child in this)
				child.SetParent(null);
		}

		internal void SetParentRaw(Transform newParent)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				Engine.RemoveRoot(gameObject);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		// A child by name or by path, inactive ones too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t.children)
					if (child.name == part)
					{
						found = child;
						break;
					}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}
	}

	// Pivot and anchors in the middle: the anchored position is the local position, the rect is centred on it.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

		Vector2 offsetMin
		{
			get { return anchoredPosition - sizeDelta / 2; }
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + sizeDelta / 2; }
			set
			{
				Vector2 min = offsetMin;
				sizeDelta = value - min;
				anchoredPosition = (value + min) / 2;
			}
		}

		// Bottom-left, top-left, top-right, bottom-right; a negative scale mirrors them.
		public void GetWorldCorners(Vector3[] corners)
		{
			Vector3 s = lossyScale;
			Vector3 p = position;
			float w = sizeDelta.x / 2 * s.x, h = sizeDelta.y / 2 * s.y;
			corners[0] = new Vector3(p.x - w, p.y - h, p.z);
			corners[1] = new Vector3(p.x - w, p.y + h, p.z);
			corners[2] = new Vector3(p.x + w, p.y + h, p.z);
			corners[3] = new Vector3(p.x + w, p.y - h, p.z);
		}

		internal bool Contains(Vector3 world)
		{
			Vector3[] c = new Vector3[4];
			GetWorldCorners(c);
			return world.x >= Math.Min(c[0].x, c[3].x) && world.x <= Math.Max(c[0].x, c[3].x)
				&& world.y >= Math.Min(c[0].y, c[1].y) && world.y <= Math.Max(c[0].y, c[1].y);
		}
	}
}
