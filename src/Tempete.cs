/*
 * Runs a storm. On start it hides the current-score text, cancels the SpawnManager's Spawn invokes
 * and disables it. After 1.5 seconds for leaves, or 2 seconds otherwise, every HorsEnclos animal
 * that is outside both boxes, not already covered and not held is stopped and gets a child ice,
 * leaf or sand prefab. The spawner is then re-enabled and its clock restarted, the pens keeping
 * what they hold, and the storm is destroyed three seconds later. The score text returns at 2.9
 * or 3.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class Tempete : MonoBehaviour {

	public bool isGlacon = true;
	public bool isFeuille;
	public bool isSable;
	SpawnManager SPawnM;


	// Use this for initialization
	void Start ()
	{
		SPawnM = GameObject.Find ("SpawnManager").GetComponent<SpawnManager> ();
		GameObject.Find ("ScoreCurrent").guiText.enabled = false;
		StartCoroutine (StartWithDelay ());
		StartCoroutine (EnableGUI ());

		SPawnM.CancelInvoke ("Spawn");
		SPawnM.enabled = false;
	}

	IEnumerator StartWithDelay ()
	{
		// Sand storms skip the particle emission and the Fondu fade-in.
		if(!isSable)
		{
			gameObject.GetComponent<ParticleSystem> ().enableEmission = true;
			gameObject.GetComponent<Fondu> ().enabled = true;
		}

		if (isFeuille) 
		{
			yield return new WaitForSeconds (1.5f);
		} 
		else 
		{
			yield return new WaitForSeconds (2f);
		}
		GameObject[] Animaux = GameObject.FindGameObjectsWithTag ("HorsEnclos");
		
		foreach (GameObject go in Animaux) {
			if (go) {
				ControlAnimal ControlAnimalScript = go.GetComponent<ControlAnimal>();
				// isGeler keeps an animal from being covered twice, and animals the player is
				// holding are spared.
				if(!ControlAnimalScript.DansBoxBas && !ControlAnimalScript.DansBoxHaut && !ControlAnimalScript.isGeler && !ControlAnimalScript.Picked)
				{
					// The branches are tried in order: ice, leaves, sand. With several flags set,
					// the first one whose prefab the animal has wins. isGlacon defaults to true,
					// so it takes priority unless cleared. An animal with no matching prefab stays
					// free.
					if(isGlacon && ControlAnimalScript.PrefabGlacon)
					{
						go.GetComponent<Animator>().SetTrigger ("Idle");
						ControlAnimalScript.IsMoving = false;
						ControlAnimalScript.CanPick = false;
						ControlAnimalScript.isGeler = true;
						GameObject Glacon = Instantiate (ControlAnimalScript.PrefabGlacon, go.transform.position, Quaternion.identity) as GameObject;
						// As a child, the covering follows the animal and is destroyed along with
						// it.
						Glacon.transform.parent = go.transform;
					}
					else if(isFeuille && ControlAnimalScript.PrefabFeuille)
					{
						go.GetComponent<Animator>().SetTrigger ("Idle");
						ControlAnimalScript.IsMoving = false;
						ControlAnimalScript.CanPick = false;
						ControlAnimalScript.isGeler = true;
						GameObject Feuille = Instantiate (ControlAnimalScript.PrefabFeuille, go.transform.position, Quaternion.identity) as GameObject;
						Feuille.transform.parent = go.transform;
					}
					else if(isSable && ControlAnimalScript.PrefabSable)
					{
						go.GetComponent<Animator>().SetTrigger ("Idle");
						ControlAnimalScript.IsMoving = false;
						ControlAnimalScript.CanPick = false;
						ControlAnimalScript.isGeler = true;
						GameObject Sable = Instantiate (ControlAnimalScript.PrefabSable, go.transform.position, Quaternion.identity) as GameObject;
						Sable.transform.parent = go.transform;
					}
				}
			}
		}
		Destroy (gameObject,3);
		SPawnM.enabled = true;
		SPawnM.RebootTimer ();
	}

	IEnumerator EnableGUI ()
	{
		if (isFeuille) 
		{
			yield return new WaitForSeconds (2.9f);
		} else 
		{
			yield return new WaitForSeconds (3.5f);
		}		
		GameObject.Find ("ScoreCurrent").guiText.enabled = true;
		
	}
}
