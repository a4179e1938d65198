/*
 * A trap that springs on the first unpicked object named Animal… that stays in its trigger. It
 * plays its sound, spawns the animal's minus-score prefab, destroys the animal, and removes itself
 * two seconds later. If nothing triggers it, it shows the effect again and expires after Duration
 * seconds.
 */
using UnityEngine;

public class PiegeALoup : MonoBehaviour {

	public float Duration = 4f;
	private Animator Anim;

	public GameObject Effect;

	private float TimeFix;

	private AudioSource Bruitage;

	
	void Awake()
	{
		Bruitage = this.GetComponent<AudioSource>();
		Anim = this.gameObject.GetComponent<Animator>();
		Instantiate(Effect, this.transform.position, Quaternion.identity);

		TimeFix = Time.fixedTime;
	}

	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name.Length > 6 && other.gameObject.name.Substring(0,6) == "Animal")
		{
			// Setting Active at once keeps a second animal in the same step from also being
			// caught.
			if(other.gameObject.GetComponent<ControlAnimal>().Picked == false && Anim.GetBool("Active") == false)
			{
				Anim.SetBool("Active",true);
				if(PlayerPrefs.GetInt("BoutonSons") != 0)
				{
					Bruitage.Play();
				}

				ModifSpeed(other.gameObject);

				this.GetComponent<SphereCollider>().enabled = false;
				Destroy(this.gameObject, 2f);
			}
			
		}

	}

	private void ModifSpeed(GameObject go)
	{
		
		Instantiate(go.GetComponent<ControlAnimal>().PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
		Destroy(go);
	}

	void Update()
	{
		// Compares against the spawn time, e.g. spawned at 10 with Duration 4, it expires once
		// fixedTime passes 14.
		if(Time.fixedTime > TimeFix + Duration)
		{
			this.GetComponent<SphereCollider>().enabled = false;
			TimeFix = Time.fixedTime;
			Instantiate(Effect, this.transform.position, Quaternion.identity);
			Destroy(this.gameObject, 0.3f);

		}
	}

}
