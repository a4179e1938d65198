/*
 * A gift that appears with a smoke puff and disappears after Duration seconds. When an unpicked
 * animal whose name starts with AnimalDroit or AnimalGauche stays in its trigger, the gift hides
 * itself, plays its sound if sounds are on, and moves every HorsEnclos-tagged animal of that side
 * into the matching pen. Animals are centered on normal levels, or scattered, shrunk and parented
 * to the pen on World8Ciel. Each moved animal loses Seek, becomes unpickable, switches to layer 9
 * and the Enclos sorting layer, and then MouseDrag checks it.
 */
using UnityEngine;

public class CadeauxArgent : MonoBehaviour {
	public float Duration = 2;
	/// <summary>
	/// Static, so every gift shares the same pen bounds; they are read again before each move.
	/// </summary>
	private static Bounds	EnclosDroit;
	private static Bounds	EnclosGauche;
	/// <summary>
	/// Fixed time at spawn; Update compares it with Duration.
	/// </summary>
	private float TimerFix;
	public GameObject PrefabFumeeApparition;
	private AudioSource Bruitage;
	private SpriteRenderer SRCadeau;
	private bool	bIsCielLevel;
	private ControlAnimal	ControlAnimalScript;
	private GameObject GoEnclosDroit;
	private GameObject GoEnclosGauche;

	void Awake() {
		Bruitage = GetComponent<AudioSource>();
		GoEnclosDroit = GameObject.Find ("DropEnclosDroit");
		GoEnclosGauche = GameObject.Find ("DropEnclosGauche");
		EnclosDroit = GoEnclosDroit.collider.bounds;
		EnclosGauche = GoEnclosGauche.collider.bounds;
		}
	
	void Start () {
		SRCadeau = gameObject.GetComponent<SpriteRenderer>();
		TimerFix = Time.fixedTime;	
		Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
		if(Application.loadedLevelName == "World8Ciel")
		{
			bIsCielLevel = true;
		}
		else
		{
			bIsCielLevel = false;
		}
	}
	
	void OnTriggerStay (Collider other)
	{
		// A length above 11 keeps Substring(0,11) in range; for example "AnimalDroit0" has 12
		// characters, which also allows the 12-character check for the left side.
		if(other.gameObject.name.Length > 11 )
		{
			if(other.gameObject.name.Substring(0,11) == "AnimalDroit" && !other.gameObject.GetComponent<ControlAnimal>().Picked)
			{
				// Turning off the collider stops later trigger calls, so one gift moves animals
				// once.
				gameObject.GetComponent<SphereCollider>().enabled = false;
				SRCadeau.enabled = false;
				if(PlayerPrefs.GetInt("BoutonSons") != 0)
				{
					Bruitage.Play();
				}
				RangerDansEnclosDroit ();	
			}
			else if(other.gameObject.name.Substring(0,12) == "AnimalGauche" && !other.gameObject.GetComponent<ControlAnimal>().Picked)
			{
				gameObject.GetComponent<SphereCollider>().enabled = false;
				SRCadeau.enabled = false;
				if(PlayerPrefs.GetInt("BoutonSons") != 0)
				{
					Bruitage.Play();
				}
				RangerDansEnclosGauche ();	
			}
		}
	}
	
	void RangerDansEnclosDroit(){
		// Collects every animal still outside a pen.
		GameObject[] toutLeJeu = GameObject.FindGameObjectsWithTag ("HorsEnclos");
		bool FaireApparitionFumee = false;
	
		foreach (GameObject go in toutLeJeu)
		{
			if (go != null)
			{
			// Only right-side animals are moved; the others are left where they are.
			if (go.name.Substring(0,11) == "AnimalDroit" )
				{
					// Reads the bounds from the pen's collider now rather than using the values
					// cached in Awake.
					EnclosDroit = GoEnclosDroit.collider.bounds;
					if (go.GetComponent<SphereCollider>() != null)
					{
						// Smoke at the animal's old position before it moves.
						Instantiate(PrefabFumeeApparition, go.transform.position, Quaternion.identity);
					}
					if(!bIsCielLevel)
					{
					go.transform.position = EnclosDroit.center;
					}
					else
					{
					// The offset scatters animals in a 3 by 3 square; a center of (2,0,0) gives a
					// spot between (0.5,-1.5) and (3.5,1.5).
					go.transform.position = EnclosDroit.center + new Vector3(Random.Range(-1.5f,1.5f),Random.Range(-1.5f,1.5f),0);
					go.GetComponent<MouseDrag>().bPrisCadeau = true;
					}
					// One extra puff at the pen, only for the first animal moved.
					if(FaireApparitionFumee == false)
					{
						Instantiate(PrefabFumeeApparition, go.transform.position, Quaternion.identity);
						FaireApparitionFumee = true;
					}

					ControlAnimalScript = go.GetComponent<ControlAnimal>();
					ControlAnimalScript.CanPick = false;
					go.GetComponent<Animator>().SetBool ("Enclos", true);
					if(bIsCielLevel)
					{
						// On World8Ciel the animal shrinks to two thirds, loses its collider,
						// stops moving and follows the pen.
						go.transform.localScale /= 1.5f;
						go.GetComponent<SphereCollider>().enabled = false;
						ControlAnimalScript.IsMoving = false;
						go.transform.parent = GoEnclosDroit.transform;
					}
					
					if(go.GetComponent<Seek>() != null)
					{ 					
						go.GetComponent<Animator>().SetBool ("Seek", false);
						Destroy(go.GetComponent<Seek>());
					}		
		
					
					// Sorting order -1 draws it behind other sprites in the Enclos layer.
					go.layer = 9;
					go.renderer.sortingLayerName = "Enclos";
					go.renderer.sortingOrder = -1;
					// Runs after all the state above is set, so the check sees the animal as
					// penned.
					go.GetComponent<MouseDrag>().TestAnimalDroitDansBonEnclos();
				}
			}
		}
		Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);	
		SRCadeau.enabled = false;	
		// The sprite is already hidden, so the half-second delay only postpones removal.
		Destroy(gameObject, 0.5f);
	}
	/// <summary>
	/// Mirrors RangerDansEnclosDroit for left-side animals with a 12-character prefix.
	/// </summary>
	void RangerDansEnclosGauche(){
		GameObject[] toutLeJeu = GameObject.FindGameObjectsWithTag ("HorsEnclos");
		bool FaireApparitionFumee = false;
	
		foreach (GameObject go in toutLeJeu)
		{
			if (go != null)
			{
			if (go.name.Substring(0,12) == "AnimalGauche" )
				{
					EnclosGauche = GoEnclosGauche.collider.bounds;
					if (go.GetComponent<SphereCollider>() != null)
					{
						Instantiate(PrefabFumeeApparition, go.transform.position, Quaternion.identity);
					}
					if(!bIsCielLevel)
					{
					go.transform.position = EnclosGauche.center;
					}
					else
					{
					go.transform.position = EnclosGauche.center + new Vector3(Random.Range(-1.5f,1.5f),Random.Range(-1.5f,1.5f),0);
					go.GetComponent<MouseDrag>().bPrisCadeau = true;
					}
					if(FaireApparitionFumee == false)
						{
						Instantiate(PrefabFumeeApparition, go.transform.position, Quaternion.identity);
						FaireApparitionFumee = true;
					}

					ControlAnimalScript = go.GetComponent<ControlAnimal>();
					ControlAnimalScript.CanPick = false;
					go.GetComponent<Animator>().SetBool ("Enclos", true);
					if(bIsCielLevel)
					{
						go.transform.localScale /= 1.5f;
						go.GetComponent<SphereCollider>().enabled = false;
						ControlAnimalScript.IsMoving = false;
						go.transform.parent = GoEnclosGauche.transform;
					}
					if(go.GetComponent<Seek>() != null)
					{ 					
						go.GetComponent<Animator>().SetBool ("Seek", false);
						Destroy(go.GetComponent<Seek>());
					}		
					go.layer = 9;
					go.renderer.sortingLayerName = "Enclos";
					go.renderer.sortingOrder = -1;
					go.GetComponent<MouseDrag>().TestAnimalGaucheDansBonEnclos();
				}
			}
		}		
			SRCadeau.enabled = false;
			Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
			Destroy(gameObject, 0.5f);
	}
	
	void Update () {
		// For example, a gift spawned at fixed time 10 with Duration 2 expires once fixed time
		// passes 12; resetting TimerFix stops this block from repeating during the 0.5 s before
		// destruction.
		if (Time.fixedTime > TimerFix+Duration)
		{
			SRCadeau.enabled = false;
			gameObject.GetComponent<SphereCollider>().enabled = false;
			Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);	
			Destroy(gameObject, 0.5f);
			TimerFix = Time.fixedTime;
		}
	}
}
