/*
 * Toggles pause on the persistent music manager, found by its "MusicGlobal" name. Unpausing also
 * sets reboot, so menu music restarts from track 1.
 */
using UnityEngine;

public class PauseMusic : MonoBehaviour {
	
	private GameObject goPauseMusic;

	// Use this for initialization
	void Awake () 
	{
		// Looked up in Awake, so the manager must already exist when this object loads.
		goPauseMusic = GameObject.Find("MusicGlobal");
	}

	void OnMouseUpAsButton()
	{
		if (goPauseMusic.GetComponent<Music>().pause)
		{
			goPauseMusic.GetComponent<Music>().reboot = true;
			goPauseMusic.GetComponent<Music>().pause = false;
		}
		else
		{
			goPauseMusic.GetComponent<Music>().pause = true;
		}
	}

	void OnClick()
	{
		if (goPauseMusic.GetComponent<Music>().pause)
		{
			goPauseMusic.GetComponent<Music>().reboot = true;
			goPauseMusic.GetComponent<Music>().pause = false;
		}
		else
		{
			goPauseMusic.GetComponent<Music>().pause = true;
		}
	}
}
