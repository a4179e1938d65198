/*
 * Destroys its own GameObject immediately whenever DestroyAnime is called.
 */
using UnityEngine;

public class DestroyFinAnime : MonoBehaviour {
	
	public void DestroyAnime () {
		Destroy(gameObject);
	}
}
