/*
 * Applies and cycles a saved three-state sound setting stored under the "BoutonSons" preference: 0
 * mutes everything, 1 plays only objects tagged "Ambiance", and 2 plays only objects tagged
 * "Musique". Awake picks which sprite renderer to use. Start reads the saved value, switches the
 * tagged audio sources and the global listener volume to match, and shows the matching sprite.
 * Each press steps the value down, saves it and reapplies it. Presses also write flags on the
 * shared Music instance, so that object must already exist when a button is pressed.
 */
using UnityEngine;

public class BoutonSon : MonoBehaviour {

	/// <summary>
	/// For the object named "BoutonSon" the renderer sits on a child; for any other object it is on
	/// the object itself.
	/// </summary>
	private SpriteRenderer SpriteActu;
	public Sprite sprite0;
	public Sprite sprite1;
	public Sprite sprite2;
	/// <summary>
	/// Holds 0 to 2 after any press that wraps; a saved value outside that range changes no audio
	/// at start and shows sprite0.
	/// </summary>
	private int ValueBoutonSon;

	// Use this for initialization
	void Awake () 
	{
		if (gameObject.name == "BoutonSon")
		{
			SpriteActu = gameObject.GetComponentInChildren<SpriteRenderer>();
		}
		else
		{
			SpriteActu = gameObject.GetComponent<SpriteRenderer>();
		}
	}

	void Start () {
		SpriteActu.enabled = true;
		// PlayerPrefs.GetInt returns 0 when the key was never saved; Music.Awake seeds 2 on first
		// run.
		ValueBoutonSon = PlayerPrefs.GetInt("BoutonSons");
		
		switch (ValueBoutonSon)
		{
		case 0:
			foreach (GameObject musique in GameObject.FindGameObjectsWithTag("Musique"))
			{
				musique.GetComponent<AudioSource>().enabled = false;
			}
			
			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = false;
			}
			AudioListener.volume = 0;
			break;
		case 1:
			foreach (GameObject musique in GameObject.FindGameObjectsWithTag("Musique"))
			{
				musique.GetComponent<AudioSource>().enabled = false;
			}
			
			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = true;
			}			
			AudioListener.volume = 1;
			break;
		case 2:
			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = false;
			}
			foreach (GameObject musique in GameObject.FindGameObjectsWithTag("Musique"))
			{
					musique.GetComponent<AudioSource>().enabled = true;
			}	
			AudioListener.volume = 1;
			break;
		}
		
		// Only these three named buttons show the current state at start; other objects with this
		// script change audio but keep their sprite until pressed.
		if (gameObject.name == "BoutonSon" || gameObject.name == "BoutonSonAccueil" || gameObject.name == "BoutonsPause_2")
		{
			switch (ValueBoutonSon)
			{
			case 0:
				SpriteActu.sprite = sprite0;
				break;
			case 1:
				SpriteActu.sprite = sprite1;
				break;
			case 2:
				SpriteActu.sprite = sprite2;
				break;
			default:
				SpriteActu.sprite = sprite0;
				break;
			}
		}
	}
	
	/// <summary>
	/// OnClick and OnMouseUpAsButton have the same body, so a change to one must be copied to the
	/// other.
	/// </summary>
	void OnClick()
	{
		if (PlayerPrefs.GetString("Mode") == "Warrior")
		{
			Music.instance.isInWarrior = true;
		}

		// Stepping down cycles 2 → 1 → 0 → 2. Wrapping from 0 back to 2 sets reboot, so Music
		// restarts track 1 on its next Update.
		ValueBoutonSon--;

		if (ValueBoutonSon < 0)
		{
			ValueBoutonSon = 2;

			Music.instance.reboot = true;
		}

		PlayerPrefs.SetInt("BoutonSons", ValueBoutonSon);

		// Case 0 only disables ambiance. Music sources stay as state 1 left them, and the listener
		// volume of 0 silences anything still enabled.
		switch (ValueBoutonSon)
		{
		case 0:
			SpriteActu.sprite = sprite0;

			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = false;
			}

			AudioListener.volume = 0;
			break;
		case 1:
			SpriteActu.sprite = sprite1;
			foreach (GameObject musique in GameObject.FindGameObjectsWithTag("Musique"))
			{
				musique.GetComponent<AudioSource>().enabled = false;
			}

			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = true;
			}

			AudioListener.volume = 1;
			break;
		case 2:
			SpriteActu.sprite = sprite2;
			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = false;
			}

			foreach (GameObject musique in GameObject.FindGameObjectsWithTag("Musique"))
			{
				musique.GetComponent<AudioSource>().enabled = true;
			}
	
			// Clears any pause so Music.Update resumes the menu or game track in this state.
			Music.instance.pause = false;

			AudioListener.volume = 1;
			break;
		// Reached only when the value read at start was above 3; it sets sprite2 and changes no
		// audio.
		default: 
			SpriteActu.sprite = sprite2;
			break;
		}
	}
	
	/// <summary>
	/// Same steps as OnClick, run when a mouse or touch is released over this object's collider.
	/// </summary>
	void OnMouseUpAsButton()
	{
		if (PlayerPrefs.GetString("Mode") == "Warrior")
		{
			Music.instance.isInWarrior = true;
		}

		ValueBoutonSon--;
		
		if (ValueBoutonSon < 0)
		{
			ValueBoutonSon = 2;
			
			Music.instance.reboot = true;
		}

		PlayerPrefs.SetInt("BoutonSons", ValueBoutonSon);
		
		switch (ValueBoutonSon)
		{
		case 0:
			SpriteActu.sprite = sprite0;

			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = false;
			}

			AudioListener.volume = 0;
			break;
		case 1:
			SpriteActu.sprite = sprite1;
			foreach (GameObject musique in GameObject.FindGameObjectsWithTag("Musique"))
			{
				musique.GetComponent<AudioSource>().enabled = false;
			}
			
			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = true;
			}
			
			AudioListener.volume = 1;
			break;
		case 2:
			SpriteActu.sprite = sprite2;
			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = false;
			}
			
			foreach (GameObject musique in GameObject.FindGameObjectsWithTag("Musique"))
			{
				musique.GetComponent<AudioSource>().enabled = true;
			}

			Music.instance.pause = false;

			AudioListener.volume = 1;
			break;
		default: 
			SpriteActu.sprite = sprite2;
			break;
		}
	}

}
