/*
 * Sets the animal's Seek flag on start. If the flag is still set five seconds later and the animal
 * is not already marked for destruction, the animal is destroyed and leaves minus-points and
 * sick-disappearance prefabs behind.
 */
using UnityEngine;
using System.Collections;

public class Seek : MonoBehaviour {
	
	ControlAnimal 		Animal;
	Animator 			Anim;
	
	// Use this for initialization
	void Start () 
	{
		Animal = gameObject.GetComponent<ControlAnimal> ();
		Anim = gameObject.GetComponent<Animator> ();
		
		StartCoroutine (Dead ());
	}
	
	IEnumerator Dead ()
	{
		Anim.SetBool ("Seek", true);
		yield return new WaitForSeconds (5f);
		if (Anim.GetBool ("Seek") && !Animal.flagAdetruire) {
			Instantiate (Animal.PrefabScoreAnimalMoinDix, Animal.transform.position, Quaternion.identity);
			Instantiate (Animal.PrefabDisparitionMalade, Animal.transform.position, Quaternion.identity);
			Destroy (Animal.gameObject);
		}
	}
}
