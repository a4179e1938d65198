// Stand-in for the Unity engine's player loop. Unity itself can't run here, so the host (the
// example, the tests) drives it: it registers scene builders, loads scenes, makes prefabs, moves
// the mouse, presses keys and steps frames. Each frame runs, in Unity's order: Start for scripts
// not yet started, triggers, mouse messages, Start for what those made, Update, coroutines,
// destroys, then a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> deferred;
		internal static string pendingLevel;

		/// <summary>Exceptions thrown by scripts: Unity logs them and plays on, and so does the host.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Back to a fresh start: no objects, no preferences, time 0, no input.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) Remove(go);
			scene.Clear(); coroutines.Clear(); destroys.Clear(); builders.Clear(); errors.Clear();
			deferred = null; pendingLevel = null;
			PlayerPrefs.DeleteAll();
			Time.Reset(); Input.Reset(); Physics.Reset(); Application.Reset();
			Random.seed = 0;
			Screen.width = 1024; Screen.height = 614;
			AudioListener.volume = 1f;
			QualitySettings.SetQualityLevel(3);
			Advertisements.Advertisement.Reset();
		}

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }
		internal static bool HasScene(string name) { return builders.ContainsKey(name); }

		/// <summary>Loads a scene at once, as the player does at launch.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null && !go.keep) Remove(go);
			Application.loadedLevelName = name;
			Time.LevelLoaded();
			Action builder;
			if (builders.TryGetValue(name, out builder)) Build(builder);
			RunDestroys(); // what the scene's Awakes destroyed is gone before its first Start
		}

		/// <summary>Runs a builder as a scene load does: every object exists before any Awake.</summary>
		public static void Build(Action builder)
		{
			bool outer = deferred == null;
			if (outer) deferred = new List<Component>();
			try { builder(); }
			finally
			{
				if (outer)
				{
					List<Component> woken = deferred;
					deferred = null;
					foreach (Component c in woken)
						if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
				}
			}
		}

		/// <summary>Makes an object a prefab: an asset outside the scene.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			if (go.transform.parent != null) go.transform.SetParentRaw(null);
			MarkPrefab(go);
			return go;
		}
		internal static void MarkPrefab(GameObject go)
		{
			foreach (GameObject g in Hierarchy(go)) { g.prefab = true; scene.Remove(g); }
		}

		/// <summary>Steps one frame of the given length, in seconds of real time.</summary>
		public static void Step(float seconds = 1f / 60f)
		{
			Time.Advance(seconds);
			Input.BeginFrame();
			Starts();
			Physics.SendTriggers();
			Input.SendMouseMessages();
			Starts();
			foreach (MonoBehaviour mb in Live())
				if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update", null);
			RunCoroutines();
			RunDestroys();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		/// <summary>Start for each script that has not started, before its first trigger, mouse message or Update.</summary>
		static void Starts()
		{
			foreach (MonoBehaviour mb in Live())
				if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy) { mb.started = true; Call(mb, "Start", null); }
		}

		/// <summary>Steps frames until the given seconds of real time have passed.</summary>
		public static void Run(float seconds, float frame = 1f / 60f)
		{
			for (float t = 0; t < seconds - frame / 2f; t += frame) Step(frame);
		}

		/// <summary>The awoken scripts; Step checks each is still enabled and active when its turn comes.</summary>
		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && mb.awoken) live.Add(mb);
				}
			return live;
		}

		internal static IEnumerable<GameObject> SceneObjects() { return scene.ToArray(); }
		internal static void Register(GameObject go) { scene.Add(go); }

		/// <summary>An object and all below it, depth first.</summary>
		internal static List<GameObject> Hierarchy(GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform child in go.transform.children) all.AddRange(Hierarchy(child.gameObject));
			return all;
		}

		internal static void Wake(Component c)
		{
			if (c.gameObject.prefab) return;
			if (deferred != null) { deferred.Add(c); return; }
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			AudioSource source = c as AudioSource;
			if (source != null && source.enabled && source.playOnAwake && source.clip != null) source.Play();
		}

		internal static void Activated(GameObject go)
		{
			if (go.prefab) return;
			foreach (Component c in go.components.ToArray()) if (!c.destroyed) Wake(c);
		}

		internal static void Deactivated(GameObject go)
		{
			coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, go));
			foreach (AudioSource source in go.GetComponents<AudioSource>()) source.Stop();
		}

		/// <summary>Calls a script's own method by name, private ones included.</summary>
		internal static void Call(Component target, string name, object arg)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				errors.Add(e.InnerException);
				Debug.LogError(e.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.frame = Time.frameCount;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { errors.Add(e); Debug.LogError(e); more = false; }
			if (!more) { c.done = true; return; }
			object current = c.routine.Current;
			c.waitFor = current as Coroutine;
			c.resumeAt = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0f;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.frame == Time.frameCount || (c.waitFor != null && !c.waitFor.done) || Time.time < c.resumeAt) continue;
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, delay > 0 ? Time.time + delay : -1f));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroys.Remove(d);
				if (d.Key is GameObject) Remove((GameObject)d.Key);
				else if (d.Key is Component && !d.Key.destroyed)
				{
					Component c = (Component)d.Key;
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					coroutines.RemoveAll(co => co.owner == (object)c);
				}
			}
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed) return;
			if (go.transform.parent != null) go.transform.SetParentRaw(null);
			foreach (GameObject g in Hierarchy(go))
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				scene.Remove(g);
				coroutines.RemoveAll(co => ReferenceEquals(co.owner.gameObject, g));
			}
		}
	}
}
