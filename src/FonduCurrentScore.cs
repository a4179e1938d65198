/*
 * Fades a GUIText in. Start makes it fully transparent; after 2 seconds the coroutine adds each
 * frame's delta time to alpha every duree/50 seconds until alpha reaches 1.
 */
using UnityEngine;
using System.Collections;

public class FonduCurrentScore : MonoBehaviour {
	
	public float duree = 1f;
	
	private float timer;
	private GUIText ScorreAdd;
	
	// Use this for initialization
	void Start () 
	{
		ScorreAdd = this.gameObject.GetComponent<GUIText>();
		ScorreAdd.enabled = true;
		// The text is forced to white here, whatever colour it was set to.
		ScorreAdd.color = new Color(1, 1, 1, 0);
		StartCoroutine(FctFondu());
	}
	
	IEnumerator FctFondu()
	{
		yield return new WaitForSeconds(2); //temps d'attente avant que le fondu démarre (en secondes)
		timer = 0;
		
		while (ScorreAdd.color.a < 1)
		{
			timer += Time.deltaTime;
			ScorreAdd.color = new Color(1, 1, 1, timer);
			yield return new WaitForSeconds(duree / 50);
		}
	}
}
