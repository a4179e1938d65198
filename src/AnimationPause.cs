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
		if (paused)
		{
			paused = false;
			Time.timeScale = 1;
		}
		else
		{
			paused = true;
			Time.timeScale = 0;
		}
	}

	void OnClick()
	{
		if (paused)
		{
			paused = false;
			Time.timeScale = 1;
		}
		else
		{
			paused = true;
			Time.timeScale = 0;
		}
	}
}
