/*
 * AnimRequin.Update polls these flags through the static instance and resets each one after acting
 * on it.
 */
using UnityEngine;

public class AnimeStartFinRequin : MonoBehaviour {

	public bool AnimStartFini;
	public bool AnimMoveFini;
	public static AnimeStartFinRequin instance;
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
