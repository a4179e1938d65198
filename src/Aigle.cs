/*
 * A flying object spawns at one of two spawn points and moves along its local down axis every
 * frame. It grabs the first unpicked object whose name starts with "Animal" once it is more than 3
 * units from both spawn points. On the grab it parents that object, freezes the cloud animator and
 * turns toward one cloud. If it comes within 1 unit of that cloud while carrying, it shrinks the
 * carried object and starts the end animation script with its fail flag set. A click on it while
 * carrying turns it around, releases the object and restores the cloud speed.
 */
using UnityEngine;
using System.Collections;

public class Aigle : MonoBehaviour {

	public float Speed = 2.5f;
	private Vector3 PosSpawnDroit;
	private Vector3 PosSpawnGauche;
	/// <summary>
	/// Set at the first grab so the delayed Destroy in Update is scheduled only once; it is never
	/// cleared.
	/// </summary>
	private bool bRentre;
	/// <summary>
	/// True while carrying; it blocks a second grab and is required for the click-to-release.
	/// </summary>
	private bool bPiafKeep = false;
	private Animator AnimNuage;
	private Transform NuageBleu;
	private Transform NuageVert;
	/// <summary>
	/// Cloud animator speed saved at the grab and put back on release.
	/// </summary>
	private float VitesseNuage;
	/// <summary>
	/// bAnimalBleu and bAnimalVert mark which cloud is the target; Update checks bAnimalBleu first.
	/// </summary>
	private bool bAnimalBleu =  false;
	private bool bAnimalVert = false;
    private AnimeFinMonde ScriptAnimeFinMonde;
    private GameObject AnimalChopper;
    private float timer;

	void Awake () 
	{
		AnimNuage = GameObject.Find("Nuages").GetComponent<Animator>();
		NuageBleu = GameObject.Find("NuageBleu").transform;
		NuageVert = GameObject.Find("NuageVert").transform;
        ScriptAnimeFinMonde = GameObject.Find("ManagerAnimation").GetComponent<AnimeFinMonde>();
		bAnimalBleu = false;
		bAnimalVert = false;
		PosSpawnDroit = GameObject.Find("SpawnDroit").transform.position;
		PosSpawnGauche = GameObject.Find("SpawnGauche").transform.position;
		// The integer Range excludes its upper bound, so iRand is 0 or 1 and each side is equally
		// likely.
		int iRand = Random.Range(0,2);
		if(iRand == 0)
		{
			transform.position = PosSpawnDroit;
			transform.eulerAngles = new Vector3(0,0,300f);
		}
		else
		{
			transform.position = PosSpawnGauche;
			transform.eulerAngles = new Vector3(0,0,130f);
		}
	}

	void Update ()
	{
        if (bPiafKeep && !bRentre)
        {
            bRentre = true;
            // The object is removed 5 seconds after its first grab, even if it has released the
            // animal by then; a still-parented animal goes with it.
            Destroy(gameObject, 5.0f);
        }

		// Translate works in local space, so the heading comes from the z rotation set in Awake,
		// DirectionEnclos or the click.
		transform.Translate(Vector3.down * Speed * Time.deltaTime);
		
		if(bAnimalBleu)
		{
		     if(Vector3.Distance(NuageVert.position, transform.position) < 1.0f)
                {
                    // Dividing by 1.5 shrinks the carried object, e.g. a scale of 1.5 becomes 1;
                    // clearing the flag afterwards keeps this from running every frame.
                    AnimalChopper.transform.localScale /= 1.5f;
				    ScriptAnimeFinMonde.flagDetruitEnclosGauche = true;
				    ScriptAnimeFinMonde.flagFail = true;
				    ScriptAnimeFinMonde.enabled = true;
				    ScriptAnimeFinMonde.Start();
				    bAnimalBleu = false;
                }
		}
		else if(bAnimalVert)
		{
		    if(Vector3.Distance(NuageBleu.position, transform.position) < 1.0f)
            {
                AnimalChopper.transform.localScale /= 1.5f;
				ScriptAnimeFinMonde.flagDetruitEnclosDroit = true;
				ScriptAnimeFinMonde.flagFail = true;
				ScriptAnimeFinMonde.enabled = true;
				ScriptAnimeFinMonde.Start();
				bAnimalVert = false;
            }

		}
		
		if( Input.GetMouseButtonDown(0) && bPiafKeep == true)		
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
        	// Only a hit whose rigidbody matches this object's collider rigidbody counts as a
        	// click on it.
        	if (Physics.Raycast (ray, out hit) && hit.rigidbody == GetComponent<SphereCollider>().rigidbody)
        	{
				gameObject.transform.eulerAngles =
				new Vector3(0.0f, 0.0f, transform.eulerAngles.z + Random.Range(160,200));
				bAnimalVert = false;
				bAnimalBleu = false;
				bPiafKeep = false;
                if(AnimalChopper) 
                {
                ControlAnimal Script = AnimalChopper.GetComponent<ControlAnimal>();
                if (Script != null)
                {
                    Script.IsMoving = true;
                    Script.CanPick = true;
                    AnimalChopper.transform.parent = null;
					AnimNuage.speed = VitesseNuage;
                    }
                }
			}
			
		}


	}

	void OnTriggerEnter(Collider other) 
	{
         // Grabbing also needs a name longer than 6 characters and the animal not already picked.
         if (other.gameObject.name.Length > 6 && other.gameObject.name.Substring(0, 6) == "Animal" && other.gameObject.GetComponent<ControlAnimal>().Picked == false
            && Vector3.Distance(PosSpawnDroit, transform.position) > 3.0f && Vector3.Distance(PosSpawnGauche, transform.position) > 3.0f
            && bPiafKeep == false)
         {
                other.gameObject.transform.position = gameObject.transform.position;
                Drop(other.gameObject);
				StartCoroutine(DirectionEnclos(other.gameObject));
         }
    }

	void Drop(GameObject go)
	{
        AnimalChopper = go;
		// The speed must be saved before it is zeroed, or the release would restore 0.
		VitesseNuage = AnimNuage.speed;
		AnimNuage.speed = 0.0f;
		bPiafKeep = true;
		ControlAnimal Script = go.GetComponent<ControlAnimal>();
		if (Script != null)
		{
			Script.IsMoving = false;
			Script.CanPick = false;
			// Parenting makes the carried object follow this one's movement.
			go.transform.parent = transform;
		}
	}
	IEnumerator DirectionEnclos(GameObject go)
	{
		float angle = 0;
		// A name starting with "AnimalDroit" targets NuageVert; any other name targets NuageBleu.
		if (go.name.Substring (0, 11) == "AnimalDroit") 
		{
	        // Atan2 gives the direction to the cloud in degrees, and adding 90 turns the local
	        // down axis onto it; e.g. a cloud straight to the right gives 0 + 90 = 90, and down
	        // then points along +x.
	        angle = Mathf.Atan2(NuageVert.position.y - transform.position.y, NuageVert.position.x - transform.position.x) * 180 / Mathf.PI  + 90;
			bAnimalBleu = true;
		}
		else 
		{
			angle = Mathf.Atan2(NuageBleu.position.y - transform.position.y, NuageBleu.position.x - transform.position.x) * 180 / Mathf.PI  + 90;
			bAnimalVert = true;
		}

        transform.eulerAngles = new Vector3(0.0f, 0.0f, angle);

        // Everything runs in the first step, when StartCoroutine is called.
        yield break;
	}
}
