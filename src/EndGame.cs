/*
 * Returns to the "Accueil" scene and saves a FinWarrior flag of 1. If the ambiance manager exists,
 * it is told about the scene change.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {

	GameObject MusiqueGlobal;

	// Use this for initialization
	void Start () 
	{	
	}
	void OnMouseUpAsButton()
	{
		PlayerPrefs.SetInt("FinWarrior", 1);
		Application.LoadLevel("Accueil");
		if (Ambiance.instance)
		{
			Ambiance.instance.ChangeScene("Accueil");
		}

		MusiqueGlobal = GameObject.Find("MusicGlobal");
		// Only when the setting is 2 and music is paused does this unpause and reboot the manager,
		// so menu music starts again from track 1.
		if (PlayerPrefs.GetInt("BoutonSons") == 2 && MusiqueGlobal && MusiqueGlobal.GetComponent<Music>().pause)
		{
			MusiqueGlobal.GetComponent<Music>().pause = false;
			MusiqueGlobal.GetComponent<Music>().reboot = true;
		}
	}

	void OnClick()
	{
		PlayerPrefs.SetInt("FinWarrior", 1);
		Application.LoadLevel("Accueil");
		if (Ambiance.instance)
		{
			Ambiance.instance.ChangeScene("Accueil");
		}

		MusiqueGlobal = GameObject.Find("MusicGlobal");
		if (PlayerPrefs.GetInt("BoutonSons") == 2 && MusiqueGlobal && MusiqueGlobal.GetComponent<Music>().pause)
		{
			MusiqueGlobal.GetComponent<Music>().pause = false;
			MusiqueGlobal.GetComponent<Music>().reboot = true;
		}
	}
}
