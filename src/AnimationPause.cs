/*
 * The pause button (BoutonPause). A press sets paused and a time scale of 0, so clocks, coroutines
 * and picking stop; the next press clears paused and sets the time scale back to 1. MouseDrag
 * reads paused and picks nothing while it is set.
 */
using UnityEngine;

public class AnimationPause : MonoBehaviour {

	public bool paused;

	void OnMouseUpAsButton()
	{
		paused = !paused;
		Time.timeScale = paused ? 0 : 1;
	}

	void OnClick()
	{
		paused = !paused;
		Time.timeScale = paused ? 0 : 1;
	}
}
