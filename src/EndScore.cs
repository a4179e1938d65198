/*
 * A button that disables its own collider and then calls MenuScore to end the game; End() only
 * disables the collider.
 */
using UnityEngine;

public class EndScore : MonoBehaviour {
    public static EndScore instance;

	void Awake () {
        // The last instance to run Awake is the one kept.
        instance = this;
	}

    public void End()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }

	private void OnMouseUpAsButton()
	{
        gameObject.GetComponent<BoxCollider>().enabled = false;
		MenuScore.instance.ActiveFinPartie();
	}
    void OnClick()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
		MenuScore.instance.ActiveFinPartie();
    }

}
