/*
 * Pulls unpicked animals toward the world origin on each contact and makes them children. An
 * animal already captured that comes within one unit of center costs points and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class Tourbillon : MonoBehaviour {
	
	Vector3 center = new Vector3 (0, 0, 0);
	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.name.Length > 6 &&  other.gameObject.name.Substring (0, 6) == "Animal" && other.gameObject.GetComponent<ControlAnimal> ().Picked == false) 
		{
			StartCoroutine (Aspirer(other.gameObject));
		}
	}
	IEnumerator Aspirer(GameObject go)
	{
		// Each call moves the animal a Time.deltaTime fraction of the remaining distance. For
		// example, at 0.02 the animal ends up 2% closer.
		go.transform.position = Vector3.Lerp (go.transform.position, Vector3.zero, Time.deltaTime);
		// The first contact only captures and stops the animal. Destruction is checked on later
		// contacts.
		if (go.transform.parent != transform) {
			go.transform.parent = transform;
			go.GetComponent<ControlAnimal> ().IsMoving = false;
		}
		else if (Vector3.Distance (center, go.transform.position) < 1 && go.GetComponent<ControlAnimal> ().Picked == false && go && go.transform.parent == transform) 
		{
			Instantiate (go.GetComponent<ControlAnimal> ().PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
			Destroy (go);
		}

		yield return null;
	}
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name.Length > 6 && other.gameObject.name.Substring (0, 6) == "Animal") 
		{
			// Leaving animals are detached to the scene root.
			other.gameObject.transform.parent = null;
		}
	}
}
