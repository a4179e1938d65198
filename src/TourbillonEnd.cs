/*
 * On start, moves every HorsEnclos animal back under the camera's parent. It also re-enables each
 * one's control, movement, dragging, audio, animator, collider and sound-effect components, so the
 * animals move and can be dragged again.
 */
using UnityEngine;

public class TourbillonEnd : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GameObject[] Animaux = GameObject.FindGameObjectsWithTag ("HorsEnclos");

		foreach (GameObject go in Animaux) 
		{
			go.transform.parent = Camera.main.transform.parent;
			go.GetComponent<ControlAnimal>().enabled = true;
			go.GetComponent<ControlAnimal>().IsMoving = true;
			go.GetComponent<MouseDrag>().enabled = true;
			go.GetComponent<AudioSource>().enabled = true;
			go.GetComponent<Animator>().enabled = true;
			go.GetComponent<SphereCollider>().enabled = true;
			go.GetComponent<BruitageAnimal>().enabled = true;
		}
	}
}
