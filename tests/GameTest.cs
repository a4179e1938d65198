// The base of every test: a fresh game start (empty scene, empty PlayerPrefs, time 0, the scripts'
// statics as at launch), and the host's hands: clicks, taps and frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	static Dictionary<FieldInfo, object> launch;

	protected GameTest()
	{
		if (launch == null)
		{
			launch = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(MouseDrag).Assembly.GetTypes())
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsLiteral) launch[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> pair in launch) pair.Key.SetValue(null, pair.Value);
		Host.Reset();
	}

	/// <summary>Builds a level scene under a world's name and runs its first frame.</summary>
	protected static void LoadLevel(string world = "World1Vache")
	{
		Level.Register(world);
		Host.LoadScene(world);
		Host.Step();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>A camera for scenes that are not a level, tagged MainCamera.</summary>
	protected static Camera MakeCamera()
	{
		GameObject cam = Level.Make("Main Camera", new Vector3(0, 0, -10), typeof(Camera));
		cam.tag = "MainCamera";
		return cam.camera;
	}

	/// <summary>A press and release over a point, as a tap or a click: OnMouseUpAsButton.</summary>
	protected static void Tap(Vector3 world)
	{
		Input.mousePosition = Level.Screen(world);
		Input.SetMouseButton(true);
		Host.Step();
		Input.SetMouseButton(false);
		Host.Step();
	}

	protected static void Tap(GameObject go) { Tap(go.transform.position); }

	/// <summary>NGUI's click, which the host sends itself.</summary>
	protected static void Click(GameObject go) { go.SendMessage("OnClick"); }

	protected static void AssertNoScriptError()
	{
		Assert.True(Host.errors.Count == 0, string.Join("\n", Host.errors));
	}
}
