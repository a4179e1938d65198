/*
 * A gift that, once a loose animal that is not being held overlaps it, hides itself, plays its
 * sound when sound is on and moves that one animal into the pen matching its name prefix. Both pen
 * drop zones are looked up in Awake, and their collider bounds are read again at each use. On the
 * World8Ciel level the animal is scattered near the pen center, shrunk, made untouchable and
 * parented to the pen. If nothing touches it, the gift expires after Duration seconds; either way
 * it puffs smoke and is destroyed half a second later.
 */
using UnityEngine;

public class CadeauxBronze : MonoBehaviour {

	public float		Duration		= 2f;

	public GameObject	PrefabFumeeApparition;

	AudioSource			Bruitage;
	float				TimerFix;
	
	/// <summary>
	/// Static, so every gift instance shares these bounds and each Awake overwrites them.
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
		// Names of six characters or fewer are skipped before the six-character prefix is taken.
		if (other.gameObject.name.Length > 6)
		{
			if(other.gameObject.name.Substring(0, 6) == "Animal")
			{
				if(!(other.gameObject.GetComponent<ControlAnimal>().Picked))
				{
					// OnTriggerStay fires every physics step while the objects overlap, so the
					// collider is turned off first to keep the gift from acting twice.
					gameObject.GetComponent<SphereCollider>().enabled	= false;
					SRCadeau.enabled									= false;
					
					if(PlayerPrefs.GetInt("BoutonSons") != 0)
					Bruitage.Play();

					RangerDansEnclos(other.gameObject);
				}
			}
		}
	}
	
	void RangerDansEnclos(GameObject Animal)
	{
		if (Animal != null)
		{
			if(Animal.name.Substring(0, 11) == "AnimalDroit")
			{
				// Read again so the center reflects the pen's current bounds, not the value
				// captured in Awake.
				EnclosDroit	= GoEnclosDroit.collider.bounds;
				
				if(!bIsCielLevel)
				{
					Animal.transform.position	= EnclosDroit.center;
				}
				else
				{
					// Example: a pen centered at (2, 3, 0) puts the animal anywhere from 0.5 to
					// 3.5 on x and from 1.5 to 4.5 on y.
					Animal.transform.position	= EnclosDroit.center + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), 0);
					Animal.GetComponent<MouseDrag>().bPrisCadeau = true;
				}
				
				Instantiate(PrefabFumeeApparition, Animal.transform.position, Quaternion.identity);
				
				ControlAnimalScript				= Animal.GetComponent<ControlAnimal>();
				ControlAnimalScript.CanPick		= false;

				Animal.GetComponent<Animator>().SetBool("Enclos", true);
				
				if(bIsCielLevel)
				{
					// Shrinks the animal to two thirds of its size and parents it to the pen so it
					// moves with that object.
					Animal.transform.localScale /= 1.5f;
					Animal.transform.gameObject.GetComponent<SphereCollider>().enabled	= false;
					ControlAnimalScript.IsMoving	= false;
					Animal.transform.parent = GoEnclosDroit.transform;
				}
				
				if(Animal.GetComponent<Animator>().GetBool("Seek"))
				{
					Animal.GetComponent<Animator>().SetBool("Seek", false);
					Destroy(Animal.GetComponent<Seek>());
				}
				
				// Layer 9 plus sorting order -1 in the Enclos sorting layer draws the animal
				// behind order-0 sprites of that layer.
				Animal.layer				= 9;
				Animal.renderer.sortingLayerName	= "Enclos";
				Animal.renderer.sortingOrder		= -1;
				
				Animal.GetComponent<MouseDrag>().TestAnimalDroitDansBonEnclos();
			}
			
			if(Animal.name.Substring(0, 12) == "AnimalGauche")
			{
				EnclosGauche	= GoEnclosGauche.collider.bounds;

				if(!bIsCielLevel)
				{
					Animal.transform.position	= EnclosGauche.center;
				}
				else
				{
					Animal.transform.position	= EnclosGauche.center + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), 0);
					Animal.GetComponent<MouseDrag>().bPrisCadeau = true;
				}
				
				Instantiate(PrefabFumeeApparition, Animal.transform.position, Quaternion.identity);
				
				ControlAnimalScript				= Animal.GetComponent<ControlAnimal>();
				ControlAnimalScript.CanPick		= false;

				
				Animal.GetComponent<Animator>().SetBool("Enclos", true);
				
				if(bIsCielLevel)
				{
					Animal.transform.localScale /= 1.5f;
					Animal.transform.gameObject.GetComponent<SphereCollider>().enabled	= false;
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
