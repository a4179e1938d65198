/*
 * Hides its own object when it is pressed or clicked.
 */
using UnityEngine;

public class BoxRemoveAds : MonoBehaviour {
	

	void OnClick()
	{

		gameObject.SetActive( false);
	}

	void OnMouseUpAsButton()
	{

		gameObject.SetActive( false);
	}

}
