/*
 * Each frame sets the BoxCollider's enabled state to match Activate, so changing the flag from
 * elsewhere turns clicking on or off from the next frame.
 */
using UnityEngine;

public class ActiveButton : MonoBehaviour {

	public bool Activate; //si il faut activer le boutton

	private BoxCollider box;

	// Use this for initialization
	void Start () {
		box = gameObject.GetComponent<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update () {

		if(Activate)
		{
			box.enabled = true;
		}
		else{
			box.enabled = false;
		}
	}
}
