/*
 * A zone that sets the Speed of each unpicked animal entering it to VitesseModifier and restores
 * the old value after TempAvecVitesseModifier seconds. Two Duree waits close it: after the first,
 * the collider turns off and MultiAnim plays its end stage, and after the second the object is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeedModifier : MonoBehaviour {

	public float VitesseModifier = 4;
	public float TempAvecVitesseModifier = 4f;
	public float Duree = 2f;
	private int NbrToucher = 0;
	private AudioSource Bruitage;

	/// <summary>
	/// Parallel lists: entry i holds the i-th animal touched and its speed before the change, and
	/// NbrToucher always equals their length.
	/// </summary>
	private List<ControlAnimal> CA = new List<ControlAnimal>();
	private List<float> VitesseTemp = new List<float>();

	void Start()
	{
		Bruitage = this.gameObject.GetComponent<AudioSource>();
		StartCoroutine(AnimeEnd());
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name.Length > 6 && other.gameObject.name.Substring(0,6) == "Animal" && other.gameObject.GetComponent<ControlAnimal>().Picked == false)
		{
			StartCoroutine(ModifSpeed(other.gameObject));
			if(PlayerPrefs.GetInt("BoutonSons") != 0)
			{
				Bruitage.Play();
			}
		}

	}

	IEnumerator ModifSpeed(GameObject go)
	{
		NbrToucher += 1;
		CA.Add(go.GetComponent<ControlAnimal>());
		VitesseTemp.Add(CA[NbrToucher-1].Speed);
		CA[NbrToucher-1].Speed = VitesseModifier;

		// The restore runs on the animal's component, so it continues after this zone is destroyed
		// and stops if the animal is destroyed.
		CA[NbrToucher-1].StartCoroutine(Wait(NbrToucher-1));

		yield break;
	}

	IEnumerator AnimeEnd()
	{
		yield return new WaitForSeconds(Duree);
		this.gameObject.GetComponent<SphereCollider>().enabled = false;
		this.gameObject.GetComponent<MultiAnim>().AnimalToucher = true;
		yield return new WaitForSeconds(Duree);
		Destroy(this.gameObject);

		yield return null;
	}


	IEnumerator Wait(int _nbr)
	{
		yield return new WaitForSeconds(TempAvecVitesseModifier);
		CA[_nbr].Speed = VitesseTemp[_nbr];
	}

}
