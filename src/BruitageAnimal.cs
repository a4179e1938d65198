/*
 * Gives the object a new AudioSource loaded with one clip picked at random from ListAudio; nothing
 * here plays it.
 */
using UnityEngine;

public class BruitageAnimal : MonoBehaviour {

	public AudioClip[] ListAudio;

	private AudioSource AudioActu;

	// Use this for initialization
	void Start () {

		AudioActu = gameObject.AddComponent<AudioSource>();

		int iBruitage; 
		// The integer Random.Range excludes its upper bound, so every index is valid; an empty
		// ListAudio makes the lookup throw.
		iBruitage = Random.Range(0, ListAudio.Length);
		AudioActu.clip = ListAudio[iBruitage];
	}
}
