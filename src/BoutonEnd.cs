/*
 * Ends the tutorial when the player clicks and releases on this object.
 */
using UnityEngine;

public class BoutonEnd : MonoBehaviour {

	void OnMouseUpAsButton ()
	{
		Didacticiel.instance.EndTuto();
	}
}
