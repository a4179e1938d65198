/*
 * Moves the tutorial on one step when the player clicks and releases on this object.
 */
using UnityEngine;

public class BoutonSuivant : MonoBehaviour {

	void OnMouseUpAsButton ()
	{
		Didacticiel.instance.Next();
	}
}
