/*
 * A crystal that freezes the first loose, unheld, not-yet-frozen animal to touch it, then
 * disappears; if unused, it expires after Duration seconds. Freezing stops the animal, blocks
 * picking and attaches the animal's own ice prefab as a child so the ice follows it.
 */
using UnityEngine;

public class Cristaux : MonoBehaviour {
	
	public float		Duration		= 10f;

	public GameObject	PrefabFumeeApparition;

	AudioSource			Bruitage;
	float				TimerFix;

	SpriteRenderer		SRCristaux;

	bool				bIsCielLevel;

	ControlAnimal		ControlAnimalScript;
	
	void Awake()
	{
		Bruitage		= GetComponent<AudioSource>();
	}
	void Start()
	{
		SRCristaux			= gameObject.GetComponent<SpriteRenderer>();
		TimerFix			= Time.fixedTime;
		
		Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
	}

	void OnTriggerStay(Collider other)
	{
		// A length of 12 or more makes sure both the 11- and 12-character prefixes can be taken.
		if (other.gameObject.name.Length > 11)
		{
			if(other.gameObject.name.Substring(0, 11) == "AnimalDroit" || other.gameObject.name.Substring(0, 12) == "AnimalGauche")
			{
				// Skipping frozen animals keeps a second crystal from stacking another ice block
				// on the same animal.
				if(!(other.gameObject.GetComponent<ControlAnimal>().Picked) &&  !(other.gameObject.GetComponent<ControlAnimal>().isGeler))
				{
					gameObject.GetComponent<SphereCollider>().enabled	= false;
					SRCristaux.enabled									= false;

					if(PlayerPrefs.GetInt("BoutonSons") != 0)
						Bruitage.Play();
					Geler(other.gameObject);
				}
			}
		}
	}

	void Geler(GameObject _Animal)
	{
		ControlAnimalScript								= _Animal.GetComponent<ControlAnimal>();

		// Without a PrefabGlacon the animal is left untouched, but the crystal is still used up
		// below.
		if(ControlAnimalScript.PrefabGlacon)
		{
			_Animal.GetComponent<Animator>().SetTrigger("Idle");
			ControlAnimalScript.IsMoving					= false;
			ControlAnimalScript.CanPick						= false;
			ControlAnimalScript.isGeler						= true;

			GameObject Glacon = Instantiate(ControlAnimalScript.PrefabGlacon, _Animal.transform.position, Quaternion.identity) as GameObject;
			Glacon.transform.parent = _Animal.transform;
		}

		SRCristaux.enabled	= false;
		Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
		Destroy(gameObject, 0.5f);
	}


	void Update()
	{
		// --- Fin de vie du cristal au bout de 10 secondes ---
		if (Time.fixedTime > TimerFix + Duration)
		{
			SRCristaux.enabled	= false;
			gameObject.GetComponent<SphereCollider>().enabled	= false;
			Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
			Destroy(gameObject, 0.5f);
			
			TimerFix	= Time.fixedTime;
		}
	}
}
