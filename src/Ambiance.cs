/*
 * Plays one ambience per scene. Like Music, the first one survives scene loads and later copies
 * destroy themselves. Its AudioSource is on its own object, tagged Ambiance, so the sound button
 * and Music turn it on and off. ChangeScene takes from ListClip the clip named after the key
 * (the scene about to load) and plays it when the sound setting is 1 (ambience only); with no
 * such clip the current one is kept.
 */
using UnityEngine;

public class Ambiance : MonoBehaviour {

	public static Ambiance instance;
	public AudioClip[] ListClip;

	/// <summary>
	/// Static, so it survives scene loads and tells every later Awake that the ambience already
	/// exists.
	/// </summary>
	private static bool dejaCharger = false;

	void Awake()
	{
		if (!dejaCharger)
		{
			instance = this;
			dejaCharger = true;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	public void ChangeScene(string _name)
	{
		foreach (AudioClip item in ListClip)
		{
			if (item && item.name == _name)
			{
				audio.clip = item;
				if (PlayerPrefs.GetInt("BoutonSons") == 1)
				{
					audio.Play();
				}
			}
		}
	}
}
