// Stand-in for Unity 4's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// null once destroyed, Instantiate that clones a whole hierarchy, components found by type, the
// Unity 4 shortcuts, and the lifecycle calls (Awake, Start) that Unity makes by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		static int nextId;
		int id = ++nextId;
		internal Object MemberwiseCloneComponent() { Object o = (Object)MemberwiseClone(); o.id = ++nextId; return o; }
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && IsNull(this)); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			if (IsNull(obj)) throw new NullReferenceException("DontDestroyOnLoad: the object is null");
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}
		/// <summary>
		/// Searches only components, so a GameObject type finds nothing here, unlike Unity, where
		/// FindObjectsOfType(typeof(GameObject)) returns the active game objects.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, prefab;
		readonly Transform t;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			t = new Transform();
			t.go = this;
			components.Add(t);
			Host.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return t; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (t.parent == null || t.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			List<GameObject> before = Host.Hierarchy(this).FindAll(g => g.activeInHierarchy);
			active = value;
			foreach (GameObject g in Host.Hierarchy(this))
			{
				bool now = g.activeInHierarchy;
				if (now && !before.Contains(g)) Host.Activated(g);
				if (!now && before.Contains(g)) Host.Deactivated(g);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (activeInHierarchy && !prefab) Host.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return components.FindAll(c => !c.destroyed && c is T).ConvertAll(c => (T)(object)c).ToArray(); }
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject g in Host.Hierarchy(this))
				if (g.activeInHierarchy)
				{
					T c = g.GetComponent<T>();
					if (c != null) return c;
				}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>()
		{
			List<T> all = new List<T>();
			foreach (GameObject g in Host.Hierarchy(this))
				if (g.activeInHierarchy) all.AddRange(g.GetComponents<T>());
			return all.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>Calls the named method on every script of this object, as Unity does.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Host.Call(c, methodName, value);
		}

		/// <summary>
		/// Matches the object's own name only, so a path such as "Parent/Child" finds nothing here,
		/// unlike Unity, which walks the path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.SceneObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>Called on a built-in component's copy, to copy what it holds inside.</summary>
		internal virtual void Cloned() { }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.audio; } }
		public GUIText guiText { get { return go.guiText; } }
		public Camera camera { get { return go.camera; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; EnabledChanged(); }
		}
		internal virtual void EnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		/// <summary>
		/// Both overloads do nothing in this stub; in Unity they cancel the Invoke calls pending on
		/// this script.
		/// </summary>
		public void CancelInvoke() { }
		public void CancelInvoke(string methodName) { }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal float resumeAt;
		internal int frame;
		internal Coroutine waitFor;
	}

	/// <summary>Instantiate: copies a hierarchy, pointing references inside it at the copy. A script's
	/// copy gets its public fields, as Unity copies what it serializes.</summary>
	static class Cloner
	{
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			// Anything that is neither a GameObject nor a Component fails this cast here, unlike
			// Unity, which also clones assets such as materials.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyObject(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (GameObject g in Host.Hierarchy(copy))
				if (g.activeInHierarchy) Host.Activated(g);
			return (Object)map[original];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.active = source.active;
			Transform st = source.transform, ct = copy.transform;
			if (parent != null) ct.SetParentRaw(parent);
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = c.GetType().Assembly == typeof(Object).Assembly ? (Component)c.MemberwiseCloneComponent() : (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children)
				CopyObject(child.gameObject, ct, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from.GetType().Assembly == typeof(Object).Assembly)
			{
				to.Cloned();
				return;
			}
			((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Only public fields are copied. Unlike Unity, private fields marked
					// SerializeField keep their initial values. Public fields that Unity does not
					// serialize, such as dictionaries or NonSerialized ones, are copied anyway.
					if (f.IsPublic && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null) return null;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			// Other values, including instances of Serializable classes, are shared between
			// original and copy, unlike Unity, which gives the copy its own copy of such a class.
			return value;
		}
	}
}
