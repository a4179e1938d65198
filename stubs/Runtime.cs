// Stand-in for Unity 4's static services: Time, Input (set by the host), Application (scene loads,
// Quit and OpenURL that the host can see), Screen, PlayerPrefs kept in memory, QualitySettings,
// SystemInfo, LayerMask, Debug and Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		/// <summary>
		/// Returns the frame time, unlike Unity, where fixedTime advances in fixed timestep steps.
		/// </summary>
		public static float fixedTime { get { return time; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
		public static int frameCount { get; private set; }
		static float levelStart;

		internal static void Reset() { timeScale = 1f; deltaTime = time = realtimeSinceStartup = levelStart = 0f; frameCount = 0; }
		internal static void LevelLoaded() { levelStart = time; }
		internal static void Advance(float seconds)
		{
			frameCount++;
			deltaTime = seconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += seconds;
		}
	}

	public enum KeyCode { Escape = 27, Home = 278 }

	/// <summary>The host moves the mouse, presses and releases button 0, holds keys and sets touchCount.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get; set; }
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static GameObject pressedOn;

		public static void SetMouseButton(bool down) { held = down; }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }

		internal static void Reset() { mousePosition = Vector3.zero; touchCount = 0; held = wasHeld = false; keys.Clear(); keysBefore.Clear(); keysDown.Clear(); pressedOn = null; }

		static bool down, up;
		internal static void BeginFrame()
		{
			down = held && !wasHeld;
			up = !held && wasHeld;
			wasHeld = held;
			keysDown.Clear();
			foreach (KeyCode key in keys) if (!keysBefore.Contains(key)) keysDown.Add(key);
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
		}

		/// <summary>
		/// Buttons other than 0 always read as not held or pressed here, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		/// <summary>Unity's mouse messages to the scripts on the collider under the pointer.</summary>
		internal static void SendMouseMessages()
		{
			GameObject over = null;
			foreach (Camera cam in Camera.All())
			{
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(mousePosition), out hit, float.PositiveInfinity, cam.cullingMask))
				{
					over = hit.collider.gameObject;
					break;
				}
			}
			// Only OnMouseOver and OnMouseUpAsButton are sent here; Unity also sends OnMouseEnter,
			// OnMouseExit, OnMouseDown, OnMouseUp and OnMouseDrag.
			if (over != null) over.SendMessage("OnMouseOver");
			if (down) pressedOn = over;
			if (up)
			{
				if (pressedOn != null && pressedOn == over) over.SendMessage("OnMouseUpAsButton");
				pressedOn = null;
			}
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public sealed class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>What the game asked of the player, for the host to see.</summary>
		public static bool quitRequested { get; private set; }
		public static readonly List<string> openedURLs = new List<string>();

		internal static void Reset() { loadedLevelName = ""; platform = RuntimePlatform.LinuxPlayer; quitRequested = false; openedURLs.Clear(); }
		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static bool CanStreamedLevelBeLoaded(string levelName) { return Host.HasScene(levelName); }
		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { openedURLs.Add(url); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, settable values here; in Unity they are read-only and report the real
		/// screen or window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 614;
	}

	/// <summary>Kept in memory; a missing key reads as 0, 0f or "".</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class SystemInfo
	{
		/// <summary>This machine's memory, in megabytes.</summary>
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}

	public struct LayerMask
	{
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		/// <summary>
		/// Layer names that a project defines give -1 here, since only the built-in names are
		/// known.
		/// </summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(builtIn, layerName); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Resources
	{
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
