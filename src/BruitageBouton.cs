/*
 * Plays a click sound on each press unless the saved sound setting is 0. The AudioSource is added
 * at start with playOnAwake off, so it sounds only on a press.
 */
using UnityEngine;

public class BruitageBouton : MonoBehaviour {
	
	private AudioSource Bruitage;
	public AudioClip AudioClip;
	
	// Use this for initialization
	void Start () {
		
		Bruitage = gameObject.AddComponent<AudioSource>();
		Bruitage.clip = AudioClip;
		Bruitage.playOnAwake = false;
	}

	void OnClick()
	{
		if (PlayerPrefs.GetInt("BoutonSons") != 0)
		{
			Bruitage.Play();
		}
	}
	
	void OnMouseUpAsButton()
	{
		if (PlayerPrefs.GetInt("BoutonSons") != 0)
		{
			Bruitage.Play();
		}
	}
}
