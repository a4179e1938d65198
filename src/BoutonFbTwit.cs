/*
 * Clicking and releasing the mouse over the object opens one of two social page links; IsFaceBook
 * is checked first, so it wins when both flags are set.
 */
using UnityEngine;

public class BoutonFbTwit : MonoBehaviour {

	public bool IsFaceBook = false;
	public bool IsTwitter = false;
	
	void OnMouseUpAsButton()
	{
		if(IsFaceBook)
		{
			Application.OpenURL("https://www.facebook.com/examplefarmgame");
		}
		else if(IsTwitter)
		{
			Application.OpenURL("https://twitter.com/ExampleStudio");
		}
	}
}
