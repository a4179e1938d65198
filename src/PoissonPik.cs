/*
 * Drives a fish that enters from one of two spawn points, swims along its local down axis and
 * turns at random when it touches walls. After TempSansPic seconds it raises its spikes once.
 * While spiked, any unpicked animal it overlaps bursts and costs points, and each click on it
 * removes one of its nbrTouche hits. When TempEnJeu runs out or no hits remain, it lowers its
 * spikes, disables its collider, turns toward its spawn point and is destroyed five seconds later.
 */
using UnityEngine;
using System.Collections;

public class PoissonPik : MonoBehaviour {
	
	/// <summary>
	/// These flags record which door zone the fish starts in. OnTriggerExit clears them, and from
	/// then on the doors act as walls in CheckCollision.
	/// </summary>
	public bool DansBoxBas;
	public bool DansBoxHaut;
	
	public float TempSansPic;
	public float Speed = 2.5f;
	public int nbrTouche = 3;
	public float TempEnJeu=15f;
	
	private Animator Anim;
	/// <summary>
	/// SpawnDroit is set only for the right spawn and otherwise stays false. DirectionSortie reads
	/// it to pick the exit target.
	/// </summary>
	private bool SpawnDroit;
	private Vector3 PosSpawnDroit;
	private Vector3 PosSpawnGauche;
	
	private float Timer;
	private bool bRentre=false;
	private bool bDejaSortie=false;

	// Use this for initialization
	void Awake () {
		PosSpawnDroit = GameObject.Find("SpawnDroit").transform.position;
		PosSpawnGauche = GameObject.Find("SpawnGauche").transform.position;
		
		Anim = GetComponent<Animator> ();
		Anim.SetBool ("Pik", false);
		
		// The integer range excludes its upper bound, so RangeDir is 0 or 1: an even choice
		// between the right and left spawn.
		int RangeDir = Random.Range (0, 2);
		
		if (RangeDir == 0) 
		{
			DansBoxBas = false;
			DansBoxHaut = true;
			SpawnDroit = true;
			transform.position = PosSpawnDroit;
			transform.eulerAngles = new Vector3 (0.0f, 0.0f, 320.0f);
		} 
		else 
		{
			DansBoxBas = true;
			DansBoxHaut = false;
			transform.position = PosSpawnGauche;
			transform.eulerAngles = new Vector3 (0.0f, 0.0f, 140.0f);
		}
		
		// The spike delay and the lifetime are both measured from this spawn time.
		Timer = Time.fixedTime;
	}
	void Start () 
	{
		if (!Anim) {
			Anim = GetComponent<Animator> ();
		}
		Anim.SetBool ("Pik", false);
	}
	
	// Update is called once per frame
	void Update () 
	{	
		if (!bRentre) 
		{
			if (Input.GetMouseButtonDown (0) && nbrTouche > 0) 
			{
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitInfo;
				// A click counts only when the raycast hits this fish's own rigidbody, and it
				// removes a hit only while the spikes are out.
				if (Physics.Raycast (ray, out hitInfo) && hitInfo.rigidbody == GetComponent<SphereCollider> ().rigidbody)
				{
					if (Anim.GetBool("Pik"))
					{
						nbrTouche--;
						if (nbrTouche <= 0){
							Anim.SetBool ("Pik", false);
						}
					}
				}
			}
			
			// Sort Pics
			if (Time.fixedTime > Timer + TempSansPic && !bDejaSortie)
			{
				// bDejaSortie makes this happen once. For example, with a spawn at 10 s and
				// TempSansPic 4, the spikes appear on the first frame after 14 s.
				Anim.SetBool ("Pik", true);
				bDejaSortie = true;
			}
			
			
			if (Time.fixedTime > Timer + TempEnJeu || nbrTouche <= 0) 
			{
				// bRentre shuts off clicks, spikes and this check from now on, so the retreat
				// starts once. The fish keeps moving on its new heading until it is destroyed.
				bRentre = true;
				Destroy (gameObject,5);
				Anim.SetBool ("Pik", false);
				GetComponent<SphereCollider> ().enabled = false;
				StartCoroutine (DirectionSortie ());
			}
		}
		// Movement runs every frame, even after the retreat. Because it follows local down, the Z
		// rotation alone sets the heading.
		transform.Translate (Vector3.down * Speed * Time.deltaTime);
	}
	
	void OnTriggerStay (Collider other)
	{		
		// The Length > 6 test keeps Substring from throwing on short names. Only unpicked animals
		// that are not already bursting are hit, and only while the spikes are out.
		if (other.gameObject.name.Length > 6 && other.gameObject.name.Substring (0, 6) == "Animal" && other.gameObject.GetComponent<ControlAnimal> ().Picked == false && Anim.GetBool ("Pik") && other.gameObject.GetComponent<Animator>().GetBool("Eclate") == false) 
		{
			Drop (other.gameObject);
		}
		// Wall handling runs on every overlap, whether or not an animal was hit.
		CheckCollision (other);
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name == "PorteBas") 
		{
			DansBoxBas = false;
		}
		if (other.gameObject.name == "PorteHaut") 
		{
			DansBoxHaut = false;
		}
	}
	
	void Drop (GameObject go)
	{
		ControlAnimal animalScript = go.GetComponent<ControlAnimal> ();
		if (animalScript) 
		{
			go.GetComponent<Animator>().SetBool ("Eclate", true);
			foreach (SphereCollider sphereCollider in go.GetComponentsInChildren<SphereCollider>()) {
				sphereCollider.enabled = false;
			}

			go.transform.localScale = new Vector3 (1,1,1);

			animalScript.IsMoving = false;
			animalScript.CanPick = false;
			animalScript.flagAdetruire=true;
			Destroy (go,1.2f);
		}
		// Instantie le prefaps du score de l'animal
		Instantiate (go.GetComponent<ControlAnimal> ().PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
	}
	
	/// <summary>
	/// The map-limit walls are an else-if chain, so they turn the fish at most once per call. The
	/// checks below are separate and can overwrite the heading chosen here.
	/// </summary>
	void CheckCollision (Collider other)
	{
		//------------------------
		// Limite de la map
		if (other.gameObject.name == "MurEnclosGauche") 
		{
			ReverseXDroit ();
		}
		else if (other.gameObject.name == "MurEnclosDroit")
		{
			ReverseXGauche();
		}
		else if (other.gameObject.name == "MurEnclosHaut")
		{
			ReverseYHaut();
		}
		else if (other.gameObject.name == "MurEnclosBas")
		{
			ReverseYBas();
		}
		else if (other.gameObject.name == "MurBas")
		{
			ReverseYHaut();
		}
		else if (other.gameObject.name == "MurHaut")
		{
			ReverseYBas();
		}
		//------------------------
		// Le poisson sort de l'enclos
		if (other.gameObject.name == "MurDroit")
		{
			ReverseXGauche();
		}
		if (other.gameObject.name == "MurGauche")
		{
			ReverseXDroit();
		}
		// Doors act as walls only once the fish has left its starting door zone, so it can pass
		// its entry door on the way in.
		if (other.gameObject.name == "PorteBas" && !DansBoxBas && !DansBoxHaut)
		{
			ReverseYHaut();
		}
		if (other.gameObject.name == "PorteHaut" && !DansBoxBas && !DansBoxHaut)
		{
			ReverseYBas();
		}
		//------------------------
	}
	
	//------------------------
	// Sort de l'enclos ou dans la limite de la map
	void ReverseXDroit()
	{
		// Local down at Z angle θ points along (sin θ, −cos θ), so 30–140 degrees always moves
		// right, away from a left wall. The 210–340 range moves left, 110–260 moves up, and −70–70
		// moves down.
		transform.localEulerAngles = new Vector3 (0.0f, 0.0f, Random.Range (30.0f, 140.0f));
	}
	void ReverseXGauche()
	{
		transform.localEulerAngles = new Vector3 (0.0f, 0.0f, Random.Range (210.0f, 340.0f));
	}
	void ReverseYHaut()
	{
		transform.localEulerAngles = new Vector3 (0.0f, 0.0f, Random.Range (110.0f, 260.0f));
	}
	void ReverseYBas()
	{
		transform.localEulerAngles = new Vector3 (0.0f, 0.0f, Random.Range (-70.0f, 70.0f));
	}
	//------------------------
	
	IEnumerator DirectionSortie()
	{
		// Atan2 gives the direction to a point one unit below the right spawn or one unit above
		// the left spawn, in degrees from +X. Adding 90 turns that into the Z rotation whose local
		// down faces the target. For example, a target straight to the right gives 0 + 90 = 90.
		// The heading is set at once, without waiting.
		float angle = 0.0f;
		if (SpawnDroit) 
		{
			angle = Mathf.Atan2 ((PosSpawnDroit.y - 1.0f) - transform.position.y , PosSpawnDroit.x - transform.position.x) * 180 / Mathf.PI + 90;
			
		}else{
			angle = Mathf.Atan2 ((PosSpawnGauche.y + 1.0f) - transform.position.y , PosSpawnGauche.x - transform.position.x) * 180 / Mathf.PI + 90; 
		}
		transform.eulerAngles = new Vector3 (0, 0, angle);
		yield break;
	}
	
	//************************************************************************
}
