/*
 * Spins the object about its z axis by VitesseRotation degrees every frame, so the speed depends
 * on frame rate.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {

	public float VitesseRotation;

	private Vector3 vRotation;

// Use this for initialization
	void Start () {
		vRotation = new Vector3 (0, 0, VitesseRotation);
	}
	
// Update is called once per frame
	void Update () {
		gameObject.transform.Rotate (vRotation);
	}
}
