/*
 * Plays a shark sequence in three stages: after an optional sound and a 6.5 second wait it spawns
 * the start prefab as a child, then Update swaps it for the move prefab and then the end prefab
 * when the shared AnimeStartFinRequin flags go up. Each flag is cleared as soon as it is handled,
 * so one raise builds one stage.
 */
using UnityEngine;
using System.Collections;

public class AnimRequin : MonoBehaviour {
	public GameObject PrefabAnimStart;
	public GameObject PrefabAnimMove;
	public GameObject PrefabAnimEnd;
	
	GameObject AnimStart;
	GameObject AnimMove;
	GameObject AnimEnd;
	
	public bool AnimalToucher;
	public bool AnimFini;
	
	static int NbrAnim;
	// Use this for initialization
	void Start () {
		// The sequence only starts when no object named Tourbillon exists in the scene.
		if(GameObject.Find("Tourbillon")== null)
		{
			StartCoroutine(StartAnimRequin());
		}
	}
	
	void Update()
	{
		if(AnimeStartFinRequin.instance != null && AnimeStartFinRequin.instance.AnimMoveFini == true)
		{
			AnimeStartFinRequin.instance.AnimMoveFini = false;
			AnimEnd = Instantiate(PrefabAnimEnd) as GameObject;
			AnimEnd.transform.position = gameObject.transform.position;
			AnimEnd.transform.parent = transform;
			Destroy(AnimMove);
			AnimMove = null;
			AnimFini = true;
			// The shark and every child prefab go away 6 seconds after the end stage starts.
			Destroy(gameObject, 6f);
		}
		if(AnimeStartFinRequin.instance != null && AnimeStartFinRequin.instance.AnimStartFini == true)
		{
			AnimeStartFinRequin.instance.AnimStartFini = false;
			AnimMove = Instantiate(PrefabAnimMove) as GameObject;
			AnimMove.transform.position = gameObject.transform.position;
			AnimMove.transform.parent = transform;
			Destroy(AnimStart);
			AnimStart = null;
		}
		// Unlike the move-end branch, this one jumps to the end prefab but neither marks AnimFini
		// nor schedules destruction.
		if(AnimalToucher == true)
		{
			AnimalToucher = false;
			AnimEnd = Instantiate(PrefabAnimEnd) as GameObject;
			AnimEnd.transform.position = gameObject.transform.position;
			AnimEnd.transform.parent = transform;
			Destroy(AnimMove);
			AnimMove = null;			
		}
	}
	
	IEnumerator StartAnimRequin()
	{
		if(PlayerPrefs.GetInt("BoutonSons") == 1)
		{
			GameObject.Find ("Requin_a").GetComponent<AudioSource>().Play();
		}
		
		yield return new WaitForSeconds(6.5f);
		AnimStart = Instantiate(PrefabAnimStart) as GameObject;
		AnimStart.transform.position = gameObject.transform.position;
		AnimStart.transform.parent = transform;
	}
}
