/*
 * Counts taps on this object and drives the parent's Animator: the first tap sets Fissure, the
 * second sets Casse, and later taps change nothing.
 */
using UnityEngine;

public class BouleCol : MonoBehaviour {
	
	int NbrToucher;
	Animator Anim;
	// Use this for initialization
	void Start () {
		NbrToucher = 0;
		Anim = transform.parent.gameObject.GetComponent<Animator> ();
	}
	void OnMouseUpAsButton()
	{
		NbrToucher++; 
		if (NbrToucher == 1) 
		{
			Anim.SetBool("Fissure",true);
		}
		if (NbrToucher == 2) 
		{
			Anim.SetBool("Casse",true);
		}
	}
	void OnClick()
	{
		NbrToucher++; 
		if (NbrToucher == 1) 
		{
			Anim.SetBool("Fissure",true);
		}
		if (NbrToucher == 2) 
		{
			Anim.SetBool("Casse",true);
		}
	}
}
