/*
 * Fades a GUIText in from transparent after 2 seconds. It keeps the text's own colour and raises
 * only alpha until it reaches 1.
 */
using UnityEngine;
using System.Collections;

public class FonduText : MonoBehaviour {

public float duree = 1f;

private float timer;
public bool isGrise;

// Use this for initialization
	void Start () 
	{
		// Only alpha is zeroed, so the colour set in the editor survives the fade.
		guiText.color = new Color(guiText.color.r, guiText.color.g, guiText.color.b, 0);
		StartCoroutine(FctFondu());
	}
	
	IEnumerator FctFondu()
	{
		yield return new WaitForSeconds(2); //temps d'attente avant que le fondu démarre (en secondes)
		timer = 0;
		
		while (guiText.color.a < 1)
		{
			timer += Time.deltaTime;
			guiText.color = new Color(guiText.color.r, guiText.color.g, guiText.color.b, timer);
			yield return new WaitForSeconds(duree / 50);
		}
	}
}
