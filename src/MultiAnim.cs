/*
 * Plays a three-stage effect on the object. The start prefab appears at once, the move prefab
 * appears when AnimeStartFin reports that its start animation has finished, and the end prefab
 * appears when another script sets AnimalToucher. Water puddle clones get a running number
 * appended to their name, so the move and end stages can find the matching objects by name. A
 * whirlpool clone plays its sound unless sound is off and stops it at the end stage.
 */
using UnityEngine;

public class MultiAnim : MonoBehaviour {

	public GameObject PrefabAnimStart;
	public GameObject PrefabAnimMove;
	public GameObject PrefabAnimEnd;

	private GameObject AnimStart;
	private GameObject AnimMove;
	private GameObject AnimEnd;

	public bool AnimalToucher = false;
	public bool isRequin = false;
	public bool AnimFini = false;
	/// <summary>
	/// Shared by all instances; it counts the puddles spawned and is never reset here.
	/// </summary>
	private static int NbrAnim = 0;
	private int NumeroFlaque;
	private AudioSource Bruitage;

	void Start()
	{		
		if (this.gameObject.name == "Tourbillon(Clone)") 
		{
			Bruitage = this.GetComponent<AudioSource>();
			if(PlayerPrefs.GetInt("BoutonSons") != 0)
			{
				Bruitage.Play();
			}
		}
		AnimStart = Instantiate(PrefabAnimStart) as GameObject;
		AnimStart.transform.position = this.gameObject.transform.position;
		AnimStart.transform.parent = this.transform;

		if(this.gameObject.name == "FlaqueEau(Clone)")
		{
			NbrAnim +=1;
			NumeroFlaque = NbrAnim;
			// The third puddle, for example, becomes FlaqueEau(Clone)3; its start effect is
			// removed after one second.
			this.gameObject.name += NbrAnim;
			Destroy(AnimStart,1);

		}
	}

	void Update()
	{

		if (this.gameObject.name.Substring(0,6) == "Flaque") 
		{
			if(AnimeStartFin.instance && AnimeStartFin.instance.AnimStartFini)
			{
				// Clearing the shared flag means only the first instance to see it responds.
				AnimeStartFin.instance.AnimStartFini = false;
				AnimMove = Instantiate(PrefabAnimMove) as GameObject;
				AnimMove.name += NbrAnim;
				AnimMove.transform.position = GameObject.Find("FlaqueEau(Clone)" + NbrAnim).transform.position;
				AnimMove.transform.parent = GameObject.Find("FlaqueEau(Clone)" + NbrAnim).transform;
				if (AnimStart) {
					Destroy (AnimStart);
				}
				AnimStart = null;
			}
			if(AnimalToucher)
			{
				AnimalToucher = false;
				AnimEnd = Instantiate(PrefabAnimEnd) as GameObject;
				AnimEnd.transform.position = this.gameObject.transform.position;
				AnimEnd.transform.parent = this.transform;
				// Finds this puddle's move effect by the numbered name it was given when created.
				Destroy(GameObject.Find("FlaqueMove(Clone)" + NumeroFlaque));
				AnimMove = null;
			}
		}
		else
		{
			if(AnimeStartFin.instance && AnimeStartFin.instance.AnimStartFini)
			{
				AnimeStartFin.instance.AnimStartFini = false;
				AnimMove = Instantiate(PrefabAnimMove) as GameObject;
				AnimMove.transform.position = this.gameObject.transform.position;
				AnimMove.transform.parent = this.transform;
				Destroy(AnimStart);
				AnimStart = null;
			}
			if(AnimalToucher)
			{
				AnimalToucher = false;
				AnimEnd = Instantiate(PrefabAnimEnd) as GameObject;
				AnimEnd.transform.position = this.gameObject.transform.position;
				AnimEnd.transform.parent = this.transform;
				Destroy(AnimMove);
				AnimMove = null;
				if (Bruitage) {
					Bruitage.Stop ();
				}
			}

		}

	}
}
