/*
 * Pulls unpicked animals that touch it into its hierarchy and stops them. An animal still parented
 * to it 2.5 seconds later costs points and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Tornade : MonoBehaviour {

	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.name.Length > 6 &&  other.gameObject.name.Substring (0, 6) == "Animal" && other.gameObject.GetComponent<ControlAnimal> ().Picked == false) 
		{
			StartCoroutine(Aspirer(other.gameObject));
		}
	}
	IEnumerator Aspirer(GameObject go)
	{
		// The parent check makes repeated OnTriggerStay calls start the wait only once per
		// capture.
		if (go.transform.parent != transform) {
			go.transform.parent = transform;
			go.GetComponent<ControlAnimal> ().IsMoving = false;
			yield return new WaitForSeconds(2.5f);
			if (go && go.transform.parent == transform) {
				Instantiate (go.GetComponent<ControlAnimal> ().PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
				Destroy (go);
			}
		}
	}
	void OnTriggerExit (Collider other)
	{
		// Any leaving object, animal or not, moves to this object's grandparent. That fails the
		// parent check, so the pending destruction is skipped.
		other.gameObject.transform.parent = transform.parent.parent;
	}
}
