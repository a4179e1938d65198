/*
 * Handles a shark strike. For 0.3 seconds after it appears, its SphereCollider catches any
 * unpicked animal that enters. It moves the animal to an offset from the shark, destroys it after
 * 0.2 seconds and spawns the minus-points prefab. The sound plays only when BoutonSons is 2.
 */
using UnityEngine;
using System.Collections;

public class Requin : MonoBehaviour {

	private AudioSource  Bruitage;

	// Use this for initialization
	void Start () 
	{
		Bruitage = gameObject.GetComponent<AudioSource> ();
		StartCoroutine (DeleteCol());
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name.Length > 6 &&  other.gameObject.name.Substring (0, 6) == "Animal" && other.gameObject.GetComponent<ControlAnimal> ().Picked == false ) 
		{
			other.gameObject.transform.position = gameObject.transform.position + new Vector3(-0.15f,3.3f,0);
			Drop (other.gameObject);

			if (PlayerPrefs.GetInt ("BoutonSons") == 2) 
			{
				Bruitage.Play();
			}
		}
	}

	
	void Drop (GameObject go)
	{
		ControlAnimal animalScript = go.GetComponent<ControlAnimal> ();
		if (animalScript) 
		{
			animalScript.IsMoving = false;
			animalScript.CanPick = false;
			animalScript.flagAdetruire=true;
			Destroy (go,0.2f);
			Instantiate (go.GetComponent<ControlAnimal> ().PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
		}
	}
	IEnumerator DeleteCol()
	{
		yield return new WaitForSeconds (0.3f);
		gameObject.GetComponent<SphereCollider> ().enabled = false;
	}

}
