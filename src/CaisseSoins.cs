/*
 * A care crate that reacts only to a loose, unheld animal whose animator Seek flag is set. It
 * clears that flag, drops the animal at a random point near its pen's center, strips the Seek
 * component and removes itself 0.2 seconds later. A coroutine started in Start also removes the
 * crate once no loose animal carries Seek, and Update removes it after Duration seconds. Unlike
 * the gifts, it has no sky-level branch and leaves the animal's scale, collider and parent as they
 * are.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CaisseSoins : MonoBehaviour {

	public float		Duration		= 3f;
	
	public GameObject	PrefabFumeeApparition;
	AudioSource			Bruitage;
	float				TimerFix;
	
	static Bounds 	EnclosDroit;
	static Bounds 	EnclosGauche;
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
		TimerFix			= Time.fixedTime;

		Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);

		StartCoroutine(Disparoit());
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.name.Length > 6)
		{
			if(other.gameObject.name.Substring(0, 6) == "Animal")
			{ 
				// Both tests are needed: a held animal is ignored, and a healthy one passes over
				// the crate without using it.
				if(!(other.gameObject.GetComponent<ControlAnimal>().Picked) && other.gameObject.GetComponent<Animator>().GetBool("Seek"))
				{	
					other.gameObject.GetComponent<Animator>().SetBool("Seek", false);

					RangerDansEnclos(other.gameObject);
					// RangerDansEnclos does not touch Seek, so the component is removed here after
					// the move.
					Destroy(other.gameObject.GetComponent<Seek>());
					Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
					Destroy(gameObject, 0.2f);

					if(PlayerPrefs.GetInt("BoutonSons") != 0)
					Bruitage.Play();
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
				EnclosDroit	= GoEnclosDroit.collider.bounds;

				// Example: a pen centered at (-4, 0, 0) gives x between -5.5 and -2.5 and y
				// between -1.5 and 1.5.
				Animal.transform.position	= EnclosDroit.center + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), 0);
				Instantiate(PrefabFumeeApparition, Animal.transform.position, Quaternion.identity);
				ControlAnimalScript				= Animal.GetComponent<ControlAnimal>();
				ControlAnimalScript.CanPick		= false;
				
				Animal.GetComponent<Animator>().SetBool("Enclos", true);

				Animal.layer				= 9;
				Animal.renderer.sortingLayerName	= "Enclos";
				Animal.renderer.sortingOrder		= -1;

				Animal.GetComponent<MouseDrag>().TestAnimalDroitDansBonEnclos();
			}

			if(Animal.name.Substring(0, 12) == "AnimalGauche")
			{
				EnclosGauche	= GoEnclosGauche.collider.bounds;

				Animal.transform.position	= EnclosGauche.center + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), 0);
				Instantiate(PrefabFumeeApparition, Animal.transform.position, Quaternion.identity);
				ControlAnimalScript				= Animal.GetComponent<ControlAnimal>();
				ControlAnimalScript.CanPick		= false;
				
				Animal.GetComponent<Animator>().SetBool("Enclos", true);

				Animal.layer					= 9;
				Animal.renderer.sortingLayerName	= "Enclos";
				Animal.renderer.sortingOrder		= -1;
				
				Animal.GetComponent<MouseDrag>().TestAnimalGaucheDansBonEnclos();
			}
		}
	}
	
	void Update()
	{
		// --- Fin de vie de la caisse au bout de 3 secondes ---
		if (Time.fixedTime > TimerFix + Duration)
		{
			Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
			Destroy(gameObject, 0.2f);

			TimerFix			= Time.fixedTime;
		}
	}


	IEnumerator Disparoit()
	{
		yield return new WaitForSeconds(1f);

		bool bMalade = true;
		// Checks once a second. Example: with four loose animals and none carrying Seek, the first
		// pass clears bMalade and the loop ends after that pass's one-second wait; with no loose
		// animal, the loop never runs.
		while(GameObject.FindGameObjectsWithTag("HorsEnclos").Length > 0 && bMalade)
		{
			GameObject[] goTab = GameObject.FindGameObjectsWithTag("HorsEnclos");
			bMalade = false;
			foreach(GameObject go in goTab)
			{
				if(go.GetComponent<Seek>())
					bMalade = true;
			}

			yield return new WaitForSeconds(1f);
		}

		Instantiate(PrefabFumeeApparition, transform.position, Quaternion.identity);
		Destroy(gameObject, 0.2f);
	}
}
