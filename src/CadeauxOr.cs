/*
 * A gift that, when a loose animal not being held overlaps it, sends every object tagged
 * HorsEnclos into the pen matching its name prefix, not just the one that touched it. Pen drop
 * zones are found in Awake, and their bounds are read again for each animal. On World8Ciel each
 * animal lands at a random point near the pen center, is shrunk, made untouchable and parented to
 * the pen. Smoke marks each old position, one arrival per pen and the gift itself, which then
 * vanishes; if unused, it expires after Duration seconds.
 */
using UnityEngine;

public class CadeauxOr : MonoBehaviour {

	public float		Duration		= 2f;
	
	public GameObject	PrefabFumeeApparition;
	
	AudioSource			Bruitage;
	float				TimerFix;
	
	/// <summary>
	/// Static, so all gift instances share these bounds; each Awake overwrites them.
	/// </summary>
	static Bounds		EnclosDroit;
	static Bounds		EnclosGauche;
	SpriteRenderer		SRCadeau;

	bool				bIsCielLevel;
	
	ControlAnimal		ControlAnimalScript;

	GameObject			GoEnclosDroit;
	GameObject			GoEnclosGauche;

	void Awake()
	{
		Bruitage		= GetComponent<AudioSource>();
		
		GoEnclosDroit	= GameObject.Find("DropEnclosDroit");
		GoEnclosGauche	= GameObject.Find("DropEnclosGauche");
		
		EnclosDroit		= GoEnclosDroit.collider.bounds;
		EnclosGauche	= GoEnclosGauche.collider.bounds;
	}
	void Start()
	{
		SRCadeau			= gameObject.GetComponent<SpriteRenderer>();
		TimerFix			= Time.fixedTime;
		
		Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);

		if(Application.loadedLevelName == "World8Ciel")
			bIsCielLevel = true;
		else
			bIsCielLevel = false;
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.Length > 6)
		{
			if(other.gameObject.name.Substring(0, 6) == "Animal")
			{
				if(!(other.gameObject.GetComponent<ControlAnimal>().Picked))
				{
					// Disabled first because OnTriggerStay repeats every physics step while the
					// objects overlap; without this the gift would sweep the animals again.
					gameObject.GetComponent<SphereCollider>().enabled	= false;
					SRCadeau.enabled									= false;
					
					if(PlayerPrefs.GetInt("BoutonSons") != 0)
						Bruitage.Play();

					// The triggering animal only starts the sweep; it is moved like any other
					// loose one.
					RangerDansEnclos();
				}
			}
		}
	}

	void RangerDansEnclos()
	{
		// Only active objects carrying the HorsEnclos tag are returned; an empty array skips the
		// loop, but the gift still vanishes below.
		GameObject[] goTab		= GameObject.FindGameObjectsWithTag("HorsEnclos");
		bool bDroitExist		= false;
		bool bGaucheExist		= false;
		
		foreach(GameObject Animal in goTab)
		{
			if (Animal != null)
			{
				if(Animal.name.Substring(0, 11) == "AnimalDroit" )
				{
					EnclosDroit	= GoEnclosDroit.collider.bounds;
					
					// Puffs at the animal's old spot only when it has a SphereCollider.
					if(Animal.GetComponent<SphereCollider>())
					{
						Instantiate(PrefabFumeeApparition, Animal.transform.position, Quaternion.identity);
					}
					if(!bIsCielLevel)
					{
						Animal.transform.position	= EnclosDroit.center;
					}
					else
					{
						Animal.transform.position	= EnclosDroit.center + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), 0);
						Animal.GetComponent<MouseDrag>().bPrisCadeau = true;
					}
					
					// The flag limits the arrival puff to one per pen. Example: three right-pen
					// and two left-pen animals give one puff in each pen, not five.
					if(!bDroitExist)
					{
						Instantiate(PrefabFumeeApparition, Animal.transform.position, Quaternion.identity);
						bDroitExist = true;
					}
					
					ControlAnimalScript				= Animal.GetComponent<ControlAnimal>();
					ControlAnimalScript.CanPick		= false;
					
					Animal.GetComponent<Animator>().SetBool("Enclos", true);
					
					if(bIsCielLevel)
					{
						Animal.transform.localScale /= 1.5f;
						Animal.GetComponent<SphereCollider>().enabled	= false;
						ControlAnimalScript.IsMoving	= false;
						Animal.transform.parent = GoEnclosDroit.transform;
					}
					
					if(Animal.GetComponent<Seek>())
					{
						Animal.GetComponent<Animator>().SetBool("Seek", false);
						Destroy(Animal.GetComponent<Seek>());
					}
					
					// Layer 9 and order -1 in the Enclos sorting layer draw the animal behind
					// order-0 sprites of that layer.
					Animal.layer				= 9;
					Animal.renderer.sortingLayerName	= "Enclos";
					Animal.renderer.sortingOrder		= -1;
					Animal.GetComponent<MouseDrag>().TestAnimalDroitDansBonEnclos();
				}
				
				// This is a separate test, not an else; a name cannot start with both prefixes, so
				// at most one branch runs per animal.
				if(Animal.name.Substring(0, 12) == "AnimalGauche" )
				{
					EnclosGauche	= GoEnclosGauche.collider.bounds;
					
					if(Animal.GetComponent<SphereCollider>())
					{
						Instantiate(PrefabFumeeApparition, Animal.transform.position, Quaternion.identity);
					}
					
					if(!bIsCielLevel)
					{
						Animal.transform.position	= EnclosGauche.center;
					}
					else
					{
						Animal.transform.position	= EnclosGauche.center + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), 0);
						Animal.GetComponent<MouseDrag>().bPrisCadeau = true;
					}
					
					if(!bGaucheExist)
					{
						Instantiate(PrefabFumeeApparition, Animal.transform.position, Quaternion.identity);
						bGaucheExist = true;
					}
					
					ControlAnimalScript				= Animal.GetComponent<ControlAnimal>();
					ControlAnimalScript.CanPick		= false;
					
					Animal.GetComponent<Animator>().SetBool("Enclos", true);
					
					if(bIsCielLevel)
					{
						Animal.transform.localScale /= 1.5f;
						Animal.GetComponent<SphereCollider>().enabled	= false;
						ControlAnimalScript.IsMoving	= false;
						Animal.transform.parent = GoEnclosGauche.transform;
					}
					
					if(Animal.GetComponent<Seek>())
					{
						Animal.GetComponent<Animator>().SetBool("Seek", false);
						Destroy(Animal.GetComponent<Seek>());
					}
					
					Animal.layer				= 9;
					Animal.renderer.sortingLayerName	= "Enclos";
					Animal.renderer.sortingOrder		= -1;
					Animal.GetComponent<MouseDrag>().TestAnimalGaucheDansBonEnclos();
				}
			}
		}
		
		// Closing puff at the gift itself; destruction is delayed half a second while the sprite
		// is already hidden.
		Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
		SRCadeau.enabled	= false;
		Destroy(gameObject, 0.5f);
	}
	
	void Update()
	{
		// --- Fin de vie du cadeau au bout de 2 secondes ---
		if (Time.fixedTime > TimerFix + Duration)
		{
			SRCadeau.enabled	= false;
			gameObject.GetComponent<SphereCollider>().enabled	= false;
			Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
			Destroy(gameObject, 0.5f);

			TimerFix	= Time.fixedTime;
		}
	}
}
