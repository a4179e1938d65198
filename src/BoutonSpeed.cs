/*
 * A component whose empty Start gives the object no behaviour.
 */
using UnityEngine;

public class BoutonSpeed : MonoBehaviour {
	
	void Start () {
		

	}
	
}
