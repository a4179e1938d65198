// Stand-in for Unity 4's built-in components that the game's scripts use: renderers and sprites,
// the orthographic camera, texts, particles, the animator and audio. Nothing is drawn or heard:
// each keeps the state that the scripts set and read, and the host can look at it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public int sortingLayerID;
		/// <summary>The object's scale around its position.</summary>
		public Bounds bounds { get { return new Bounds(transform.position, Collider.Abs(transform.lossyScale)); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>Keeps its parameters; plays no clips. The current state is the last trigger set.</summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		public float speed = 1f;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; state = name; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
		internal override void Cloned() { parameters = new Dictionary<string, object>(parameters); }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
		public AudioClip() { }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays nothing: isPlaying is true from Play until Stop, until disabled, or, unless
	/// looping, until the clip's length of real time has passed.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float pitch = 1f;
		public float volume = 1f;
		bool playing;
		float startedAt;
		public bool isPlaying
		{
			get
			{
				return playing && enabled && gameObject.activeInHierarchy
					&& (loop || clip == null || Time.realtimeSinceStartup - startedAt < clip.length);
			}
		}
		public void Play()
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}
		public void Stop() { playing = false; }
		internal override void EnabledChanged()
		{
			if (!enabled) Stop();
			else if (playOnAwake && gameObject.activeInHierarchy) Play();
		}
		internal override void Cloned() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public float depth;
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
		public int pixelHeight { get { return (int)(rect.height * Screen.height); } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.camera && go.camera.enabled) return go.camera;
				return null;
			}
		}
		internal static List<Camera> All()
		{
			List<Camera> all = new List<Camera>();
			foreach (Object o in FindObjectsOfType(typeof(Camera))) if (((Camera)o).enabled) all.Add((Camera)o);
			all.Sort((a, b) => b.depth.CompareTo(a.depth));
			return all;
		}

		/// <summary>Screen pixels to world units; z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			float unit = 2f * orthographicSize / r.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - r.x - r.width / 2f) * unit, c.y + (p.y - r.y - r.height / 2f) * unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Rect r = pixelRect;
			float unit = 2f * orthographicSize / r.height;
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / unit + r.x + r.width / 2f, (w.y - c.y) / unit + r.y + r.height / 2f, w.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward); }
	}
}
