/*
 * Drives a fox that enters from a random spawn point, walks along its local down axis and bounces
 * off walls with the same angle ranges as PoissonPik. An unpicked animal it touches at least three
 * units from both spawn points is pulled onto it, destroyed after one second and costs points, and
 * the fox stops to eat for one second. A click puts it to sleep for TimeSleep seconds. Touching an
 * object whose name starts with PiegeT sets Mange with no timer, so the fox stays stopped.
 */
using UnityEngine;
using System.Collections;

public class Renard : MonoBehaviour {

	public float Speed = 2.5f;
	public float TimeSleep = 5.0f;

	GameObject 	PrefabRenard;
	/// <summary>
	/// Mange or bDors stops movement and keeps SC disabled. Only Manger and Reveil clear them.
	/// </summary>
	bool 		Mange 	= false;
	bool 		DansBoxBas;
	bool 		DansBoxHaut;
	Animator 	Anim;
	Vector3 	PosSpawnDroit;
	Vector3 	PosSpawnGauche;
	SphereCollider SC;
	bool		bDors = false;

	void Start () 
	{
		SC = GetComponent<SphereCollider> ();
		PosSpawnDroit = GameObject.Find("SpawnDroit").transform.position;
		PosSpawnGauche = GameObject.Find("SpawnGauche").transform.position;
		
		Anim = GetComponent<Animator> ();
		
		// The integer range excludes 2, so each spawn side has an even chance.
		int RangeDir = Random.Range (0, 2);
		
		if (RangeDir == 0) 
		{
			DansBoxBas = false;
			DansBoxHaut = true;
			transform.position = PosSpawnDroit;
			transform.eulerAngles = new Vector3 (0.0f, 0.0f, 330.0f);
		}
		else
		{
			DansBoxBas = true;
			DansBoxHaut = false;
			transform.position = PosSpawnGauche;
			transform.eulerAngles = new Vector3 (0.0f, 0.0f, 165.0f);
		}
	}

	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hitInfo;
			// Clicks are ignored while the fox is asleep, so only one Reveil runs at a time.
			if (Physics.Raycast (ray, out hitInfo) && hitInfo.rigidbody == GetComponent<SphereCollider> ().rigidbody && bDors == false) {
				bDors = true;
				Anim.SetBool ("Dors", true);
				StartCoroutine (Reveil());
			}
		}

		if (Mange == false && bDors == false) 
		{
			transform.Translate (Vector3.down * Speed * Time.deltaTime);
		}
		// The collider is disabled again every frame while eating or sleeping, so no new triggers
		// fire until Reveil or Manger turns it back on.
		if (Mange == true || bDors == true) 
		{
			SC.enabled = false;		
		}
	}

	IEnumerator Reveil()
	{
		yield return new WaitForSeconds (TimeSleep);
		bDors = false;
		Anim.SetBool ("Dors", false);
		SC.enabled = true;
	}
	
	void OnTriggerStay (Collider other)
	{
		// The Length > 6 test keeps both Substring calls from throwing on short names.
		if (Mange == false && other.gameObject.name.Length > 6) {

			if (other.gameObject.name.Substring (0, 6) == "Animal" 	
			    && other.gameObject.GetComponent<ControlAnimal> ().Picked == false 
			    && Vector3.Distance(PosSpawnDroit,transform.position) > 3.0f && Vector3.Distance(PosSpawnGauche,transform.position) > 3.0f) 
			{
				// The animal is snapped onto the fox before Drop, so the score prefab appears at
				// the fox.
				other.gameObject.transform.position = gameObject.transform.position;
				Drop (other.gameObject);
			}

			if (other.gameObject.name.Substring (0, 6) == "PiegeT") 
			{
				Mange = true;
				Anim.SetBool ("Mange", true);
			}
		}

		// Wall handling runs even while the fox is eating.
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

		// Animation
		Anim.SetBool ("Mange", true);

		// Any nonzero BoutonSons value plays the sound, whereas Requin plays only when the value
		// is 2.
		if (PlayerPrefs.GetInt ("BoutonSons") != 0) {
			GetComponent<AudioSource> ().Play ();
		}
		Mange = true;
		if (animalScript) {
			animalScript.IsMoving = false;
			animalScript.CanPick = false;
			animalScript.flagAdetruire=true;
			Destroy (go,1f);
		}

		// After one second, Manger re-enables the collider and clears Mange and the animation, so
		// the fox walks and can catch again.
		StartCoroutine (Manger());
		// Instantie le prefaps du score de l'animal
		Instantiate (go.GetComponent<ControlAnimal> ().PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
	}
	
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
		// Le renard sort de l'enclos
		if (other.gameObject.name == "MurDroit")
		{
			ReverseXGauche();
		}
		if (other.gameObject.name == "MurGauche")
		{
			ReverseXDroit();
		}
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
	IEnumerator Manger()
	{
		SC.enabled = false;
		yield return new WaitForSeconds (1.0f);
		SC.enabled = true;
		Anim.SetBool ("Mange", false);
		Mange = false;
		yield break;
	}
	//************************************************************************
}
