/*
 * Start publishes this component as the static instance; StartEnd and MoveEnd only raise their
 * flags, and nothing here clears them.
 */
using UnityEngine;

public class AnimeStartFin : MonoBehaviour {

	public bool AnimStartFini;
	public bool AnimMoveFini;
	public static AnimeStartFin instance;
	// Use this for initialization
	public void Start () {
		instance = this;
	}
	
	public void StartEnd () {
		AnimStartFini = true;
	}
	
	public void MoveEnd () {
		AnimMoveFini = true;
	}
}
