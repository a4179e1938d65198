/*
 * Dynamite that explodes when an unpicked object named Animal… stays in its trigger. It widens the
 * sphere to TailleExplosion, then destroys each object tagged HorsEnclos whose renderer bounds
 * intersect the collider's bounds, spawning a minus-score prefab for each. If nothing sets it off,
 * it leaves a smoke effect and disappears after Duration seconds.
 */
using UnityEngine;

public class TNT : MonoBehaviour {


	private Animator Anim;
	public float TailleExplosion = 3;
	public float Duration = 2f;
	private float TimerFix;
	public GameObject PrefabFumeeApparition;
	private AudioSource Bruitage;


	void Awake()
	{
		Bruitage = this.gameObject.GetComponent<AudioSource>();
		Anim = this.gameObject.GetComponent<Animator>();
	}

	void Start()
	{
		TimerFix = Time.fixedTime;
		Instantiate(PrefabFumeeApparition, this.transform.position, Quaternion.identity);
	}
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name.Length > 6 && other.gameObject.name.Substring(0,6) == "Animal")
		{
			if(other.gameObject.GetComponent<ControlAnimal>().Picked == false){
				// The radius is enlarged before Explose because the overlap test there reads the
				// collider's bounds.
				this.gameObject.GetComponent<SphereCollider>().radius = TailleExplosion;
				Explose();

				this.gameObject.GetComponent<SphereCollider>().enabled = false;
	
			}
		}

	}
	
	void Explose()
	{
		Anim.SetBool("Explosion",true);

		if(PlayerPrefs.GetInt("BoutonSons") != 0)
		{
			Bruitage.Play();
		}

		// Resetting the scale to 1 makes the bounds match the radius directly, e.g. a radius of 3
		// gives a box 6 units wide.
		this.gameObject.transform.localScale = new Vector3(1,1,1);

		GameObject[] Animaux = GameObject.FindGameObjectsWithTag("HorsEnclos");

		foreach (GameObject go in Animaux)
		{
			if(go.renderer.bounds.Intersects(this.gameObject.GetComponent<SphereCollider>().collider.bounds) && go != null)
			{
				Instantiate(go.GetComponent<ControlAnimal>().PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
				ControlAnimal cA = go.GetComponent<ControlAnimal>();
				if(cA)
				{
					cA.IsMoving = false;
					cA.CanPick = false;
					cA.flagAdetruire = true;
					cA.state = ControlAnimal.MovementState.Explose;
					go.renderer.sortingLayerName = "DessusEnclos";
					go.renderer.sortingOrder = -1;
					go.GetComponent<SphereCollider>().enabled = false;
					Destroy(go);
				}
			}
		}
		// Kept for 0.8 s after exploding, while the Explosion animation runs.
		Destroy(this.gameObject,0.8f);
	}

	void Update()
	{
		
		// Restarting the timer stops this branch from spawning smoke again before the 0.2 s
		// destruction.
		if(Time.fixedTime > TimerFix + Duration)
		{		
			Instantiate(PrefabFumeeApparition, this.transform.position, Quaternion.identity);
			TimerFix = Time.fixedTime;
			this.gameObject.GetComponent<SphereCollider>().enabled = false;
			Destroy(this.gameObject,0.2f);
		}
	}
}
