/*
 * Keeps one persistent music manager and three music objects alive across scene loads, and chooses
 * each frame which of them plays. The first Awake renames the scene's "Tidy up" objects with a "
 * Global" suffix and marks them to survive loads. Later scenes destroy their own copies, so only
 * the first set remains. Update reads the pause, reboot, isInGame and isInWarrior flags that
 * buttons set on the static instance. It enables track 1 or 2 in menus and track 3 in game.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	
	private GameObject music_1;
	private GameObject music_2;
	private GameObject music_3;
	public bool pause;
	public bool reboot;
	public bool isInGame;

	/// <summary>
	/// Static, so it survives scene loads and tells every later Awake that the global set already
	/// exists.
	/// </summary>
	private static bool dejaCharger = false;
	public static Music instance;
	private AudioSource Zik1;
	private AudioSource Zik2;
	private AudioSource Zik3;

	public bool isInWarrior;
	
	void Awake()
	{
		// On first run this seeds the setting to 2 (music on) and marks it saved, so later runs
		// keep the player's choice.
		if (PlayerPrefs.GetInt("Save") != 1)
		{
			PlayerPrefs.SetInt("BoutonSons", 2);
			PlayerPrefs.SetInt("Save", 1);
		}

		if (music_2)
		{
			music_2.GetComponent<AudioSource>().playOnAwake = false;
		}

		// Set by the first Music only, the one kept across loads; later copies are destroyed.
		if (!dejaCharger) instance = this;

		if (!dejaCharger)
		{
			music_1 = GameObject.Find("Tidy up 1");
			music_2 = GameObject.Find("Tidy up 2");
			music_3 = GameObject.Find("Tidy up 3");
			
			music_1.name = "Tidy up 1 Global";
			music_2.name = "Tidy up 2 Global";
			music_3.name = "Tidy up 3 Global";
			gameObject.name = "MusicGlobal";
			DontDestroyOnLoad(music_1);
			DontDestroyOnLoad(music_2);
			DontDestroyOnLoad(music_3);
			dejaCharger = true;
		}
		else
		{
			// The global objects were renamed, so these plain names match only the fresh
			// duplicates that came with the newly loaded scene.
			if(GameObject.Find("Musics").activeInHierarchy)
			{
				Destroy(GameObject.Find("Musics"));
			}

			if(GameObject.Find("Tidy up 1").activeInHierarchy)
			{
				Destroy(GameObject.Find("Tidy up 1"));
			}
			if(GameObject.Find("Tidy up 2").activeInHierarchy){
				Destroy(GameObject.Find("Tidy up 2"));
			}
			if(GameObject.Find("Tidy up 3").activeInHierarchy){
				Destroy(GameObject.Find("Tidy up 3"));
			}
		}

		DontDestroyOnLoad(this.gameObject);

		// Uses the same mapping as the sound button, except that state 1 also starts ambiance
		// playing explicitly.
		switch (PlayerPrefs.GetInt("BoutonSons"))
		{
		case 0:
			foreach (GameObject ambiance in GameObject.FindGameObjectsWithTag("Ambiance"))
			{
				ambiance.GetComponent<AudioSource>().enabled = false;
			}
			
			foreach (GameObject musique in GameObject.FindGameObjectsWithTag("Musique"))
			{
				musique.GetComponent<AudioSource>().enabled = false;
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
				ambiance.GetComponent<AudioSource>().Play();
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
				if(!musique.GetComponent<AudioSource>().enabled)
				{
					musique.GetComponent<AudioSource>().enabled = true;
				}
				// Track 3 is the in-game track, so it is kept off here and left to Update.
				if(music_3)
				{
					music_3.GetComponent<AudioSource>().enabled = false;
				}
			}
			AudioListener.volume = 1;
			break;
		default:
			break;
		}
	}

	// Use this for initialization
	void Start () {

		Zik1 = music_1.GetComponent<AudioSource>();
		Zik2 = music_2.GetComponent<AudioSource>();
		Zik3 = music_3.GetComponent<AudioSource>();

		isInGame = false;
		isInWarrior = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// In menus, track 1 plays after a reboot. Once it has stopped and the setting is 2, track
		// 2 is enabled and loops.
		if (!isInGame)
		{
			Zik3.enabled = false;

			if (!pause)
			{
				if (reboot)
				{
					Zik1.enabled = true;
					Zik2.enabled = false;
					Zik3.enabled = false;
					reboot = false;
				}

				Zik2.loop = true;

				// For example, after a reboot Zik1 is playing, so Zik2 stays off. When Zik1 ends,
				// isPlaying turns false and the next frame enables Zik2.
				if (PlayerPrefs.GetInt("BoutonSons") == 2 && !Zik1.isPlaying)
				{
					Zik2.playOnAwake = true;
					Zik2.enabled = true;
				}
				else
				{
					Zik2.enabled = false;
					Zik2.playOnAwake = false;
					Zik3.enabled = false;
				}
			}
			else
			{
				// While paused in a menu, all three tracks are turned off every frame.
				Zik1.enabled = false;
				Zik2.enabled = false;
				Zik3.enabled = false;


			}
		}
		else
		{
			// In game, the menu tracks are turned off. Track 3 runs only with setting 2, at pitch
			// 1.2 in Warrior mode and 1 otherwise.
			if (!pause)
			{
				Zik1.enabled = false;
				Zik2.enabled = false;
				if (PlayerPrefs.GetInt("BoutonSons") == 2)
				{
					if (isInWarrior)
					{
						Zik3.pitch = 1.2f;
					}
					else
					{
						Zik3.pitch = 1;
					}
					Zik3.enabled = true;
				}
			}
			else
			{
				Zik1.enabled = false;
				Zik2.enabled = false;
				Zik3.enabled = false;
			}
		}
	}
}
