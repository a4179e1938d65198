/*
 * A hole that makes each unpicked animal that is not already falling drop when it stays in the
 * trigger. The animal is frozen, its minus-score prefab is spawned, and it shrinks in steps until
 * it is destroyed. The hole closes by setting the Fin animator bool and disabling its collider
 * after Duration seconds or once three animals have fallen.
 */
using UnityEngine;
using System.Collections;

public class Trou : MonoBehaviour {

	private Vector3 ScaleTombe;
	public float ScaleFinal = 0.3f;
	public float Duration = 4f;
	private float TimeFix;
	private Animator Anim;
	private AudioSource Bruitage;

	private int NbrTombe;

	void Start()
	{
		NbrTombe = 0;
		Bruitage = this.gameObject.GetComponent<AudioSource>();
		ScaleTombe = new Vector3(0.03f,0.03f,0.03f);
		TimeFix = Time.fixedTime;
		Anim = this.GetComponent<Animator>();
	}

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name.Length > 6 && other.gameObject.name.Substring(0,6) == "Animal")
		{
			// Tombe sets isFalling before its first yield, so later OnTriggerStay calls skip this
			// animal.
			if(other.gameObject.GetComponent<ControlAnimal>().Picked == false && other.gameObject.GetComponent<ControlAnimal>().isFalling == false)
			{
				StartCoroutine(Tombe(other.gameObject));
				if(PlayerPrefs.GetInt("BoutonSons") != 0)
				{
					Bruitage.Play();
				}
			}
		}
	}
	IEnumerator Tombe(GameObject go)
	{
		ControlAnimal CA = go.GetComponent<ControlAnimal>();
		CA.IsMoving = false;
		CA.isFalling = true;
		CA.CanPick = false;
		Instantiate(CA.PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
		// It shrinks by 0.03 every 0.05 s, so a scale of 1 falls below 0.3 after 24 steps, about
		// 1.2 s; the go check ends the loop if the animal is destroyed elsewhere.
		while(go && go.transform.localScale.x > ScaleFinal)
		{
			go.transform.localScale -= ScaleTombe;
			yield return new WaitForSeconds(0.05f);
		}
		Destroy(go);
		NbrTombe+=1;
	}
	void Update()
	{
		if(Time.fixedTime > TimeFix + Duration)
		{
			Anim.SetBool("Fin",true);
			this.GetComponent<SphereCollider>().enabled = false;
			TimeFix = Time.fixedTime;
		}

		if(NbrTombe == 3)
		{
			Anim.SetBool("Fin",true);
			this.GetComponent<SphereCollider>().enabled = false;
			// Setting the count to 4 stops this branch from running again.
			NbrTombe = 4;
		}

	}

}
