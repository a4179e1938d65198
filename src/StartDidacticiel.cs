/*
 * Removes its button when the "Tuto" setting is 1; a click on it loads the "Didacticiel" scene.
 */
using UnityEngine;

public class StartDidacticiel : MonoBehaviour {

	void Start () 
	{
		if(PlayerPrefs.GetInt("Tuto") == 1)
		{
			Destroy(gameObject);
		}
	}

	void OnMouseUpAsButton()
    {
		Application.LoadLevel("Didacticiel");
	}
}
