/*
 * Shows this object's sprite, fades it from transparent towards opaque, then hides it; StartFondu
 * relies on Start having already cached the renderer.
 */
using UnityEngine;
using System.Collections;

public class ChangementSpeed : MonoBehaviour 
{
	private SpriteRenderer Fond;
	private Color opaque;
	void Start () 
	{
		Fond = this.GetComponent<SpriteRenderer>();
		opaque = new Color(1,1,1, 1);
	}
	
	public void StartFondu()
	{
		Fond.enabled = true;
		Fond.color = new Color(1,1,1, 0);
		StartCoroutine (Fondu());
	}
	
	IEnumerator Fondu()
	{
		while(Fond.color.a < 0.95f)
		{
			// Each step closes a deltaTime fraction of the remaining gap, so alpha only approaches
			// 1; the loop therefore stops at 0.95.
			Fond.color = Color.Lerp(Fond.color, opaque, Time.deltaTime);
			yield return new WaitForSeconds(0.02f);
		}
		
		Fond.enabled = false;
		yield break;
	}
}
