/*
 * A ball spawns on a random side and moves along its local down axis until its animator bool
 * "Casse" is set. Two clicks on it set "Fissure" and then "Casse". While it is unbroken, touching
 * walls or doors gives it a new random heading. It also crushes any unpicked "Animal" object it
 * overlaps, spawning a minus-ten score and destroying that object 2 seconds later. After Duration
 * seconds it schedules its own destruction and breaks at the next bounce.
 */
using UnityEngine;

public class Boule : MonoBehaviour
{
    public float Speed = 2.0f;
    public float Duration = 10.0f;
    /// <summary>
    /// DansBoxBas and DansBoxHaut mark that the ball is still inside its starting door area;
    /// leaving that door's trigger clears the flag.
    /// </summary>
    private bool DansBoxBas;
    private bool DansBoxHaut;
    private Vector3 PosSpawnDroit;
    private Vector3 PosSpawnGauche;
    /// <summary>
    /// Fixed time at spawn, used to measure Duration.
    /// </summary>
    private float TimeFix;
    private bool CanDestroy;
    private Animator Anim;
    /// <summary>
    /// When true, the ball uses other spawn angles and also bounces off the top and bottom
    /// enclosure walls.
    /// </summary>
    public bool isInv = false;
    private Transform myTransform;
    /// <summary>
    /// Counts clicks that hit the ball; only the first and second change the animator.
    /// </summary>
    private int NbrToucher;
    public SphereCollider Col;

    void Start ()
    {
        Col = GetComponent<SphereCollider>();
        // The sound plays only when the stored setting is non-zero; a missing key reads as 0.
        if (PlayerPrefs.GetInt("BoutonSons") != 0)
        {
            GetComponent<AudioSource>().Play();
        }
        myTransform = transform;
        CanDestroy = false;
		TimeFix = Time.fixedTime;
        PosSpawnDroit = GameObject.Find("SpawnDroit").transform.position;
	    PosSpawnGauche = GameObject.Find("SpawnGauche").transform.position;
        Anim = gameObject.GetComponent<Animator>();
		// The value is 0 or 1: 0 starts on the right spawn inside the top box, 1 on the left spawn
		// inside the bottom box.
		int iRand = Random.Range(0,2);
		if(iRand == 0)
		{
            DansBoxBas = false;
            DansBoxHaut = true;
			myTransform.position = PosSpawnDroit;
            if (isInv == false)
            {
                myTransform.eulerAngles = new Vector3(0.0f, 0.0f, -30.0f);
            }
            else
            {
                myTransform.eulerAngles = new Vector3(0.0f, 0.0f, 25.0f);
            }
		}
		else
		{
            DansBoxBas = true;
            DansBoxHaut = false;
			myTransform.position = PosSpawnGauche;
            if (isInv == true)
            {
                myTransform.eulerAngles = new Vector3(0.0f, 0.0f, 200.0f);
            }
            else
            {
                myTransform.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
            }
		}
	}
	
	void Update () 
    {
		// CanDestroy makes this run once; with Duration 10, the Destroy is scheduled at 10 s and
		// happens at about 12 s.
		if (Time.fixedTime > TimeFix+Duration && CanDestroy == false)
		{
			CanDestroy = true;
			Destroy(gameObject, 2.0f);
		}
        // A broken ball stops moving but stays until its scheduled destruction.
        if (Anim.GetBool("Casse") == false)
        {
            myTransform.Translate(Vector3.down * Speed * Time.deltaTime);
        }
        if(Input.GetMouseButtonDown(0))
        {
            Col.radius = 1.5f;      // Augmente la hitbox de la boule pour faciliter la casse
            
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
        	// The mask excludes layer 17 from the raycast, and its range is 1000 units.
        	if (Physics.Raycast (ray, out hit, 1000,~(1<<17)) && hit.rigidbody == Col.rigidbody)
        	{
            	// Hits after the second one change nothing.
            	NbrToucher +=1;
            	if(NbrToucher == 1)
            	{
                	Anim.SetBool("Fissure", true);
            	}
            	if(NbrToucher == 2)
            	{
                	Anim.SetBool("Casse", true);
            	}
            }
            Col.radius = 0.8f;      // Rétablie la hitbox original
        }
	}

	void OnTriggerStay(Collider other) 
	{
        // Once "Casse" is set, the ball neither bounces nor crushes.
        if (Anim.GetBool("Casse") == false)
        {
            CheckCollision(other);
        }
        if (other.gameObject.name.Length > 6 && Anim.GetBool("Casse") == false && other.gameObject.name.Substring(0, 6) == "Animal" && other.gameObject.GetComponent<ControlAnimal>().Picked == false)
        {
            Ecrase(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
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

    void Ecrase(GameObject go)
	{
        // OnTriggerStay fires every physics step, and the Explose state check limits crushing to
        // once per animal.
        if (go != null && go.GetComponent<ControlAnimal>().state !=
            ControlAnimal.MovementState.Explose)
        {
            Instantiate(go.GetComponent<ControlAnimal>().PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
            ControlAnimal Script = go.GetComponent<ControlAnimal>();
            if (Script != null)
            {
                Script.state = ControlAnimal.MovementState.Explose;
                go.GetComponent<Animator>().SetTrigger("Explose");
                // The crushed animal is shown at half size while its explode animation plays.
                go.transform.localScale /= 2;
                Script.IsMoving = false;
                Script.CanPick = false;
                Script.flagAdetruire = true;
                Destroy(go, 2.0f);
            }
        }
	}
	
    void CheckCollision(Collider other)
    {
        // For the left and right enclosure walls, the checks below run too, so the heading from
        // the second call is the one kept.
        if(isInv == true)
        {
            if(other.name == "MurEnclosGauche")
            {
                ReverseXDroit();
            }
            if(other.name == "MurEnclosDroit")
            {
                ReverseXGauche();
            }
            if(other.name == "MurEnclosHaut")
            {
                ReverseYHaut();
            }
            if(other.name == "MurEnclosBas")
            {
                ReverseYBas();
            }
        }
        if(other.name == "MurEnclosGauche")
        {
            ReverseXDroit();
        }
        if(other.name == "MurEnclosDroit")
        {
            ReverseXGauche();
        }
        if(other.name == "MurBas")
        {
            ReverseYHaut();
        }
        if(other.name == "MurHaut")
        {
            ReverseYBas();
        }
        if(other.name == "MurDroit")
        {
            ReverseXGauche();
        }				
        if(other.name == "MurGauche")
        {
            ReverseXDroit();
        }
        // Doors reflect the ball only after it has left both starting areas, so it can first leave
        // through the door it spawned behind.
        if(other.name == "PorteBas" && DansBoxBas == false && DansBoxHaut == false)		
        {
            ReverseYHaut();
        }
        if(other.name == "PorteHaut" && DansBoxBas == false && DansBoxHaut == false)
        {
            ReverseYBas();
        }
    }
    
    /// <summary>
    /// Each Reverse method picks a random heading away from its wall, and breaks the ball if
    /// CanDestroy is set; the down axis at angle z points to (sin z, -cos z), so 30 to 140 degrees
    /// always moves right, e.g. 90 gives (1, 0).
    /// </summary>
    void ReverseXDroit()
    {
        if(CanDestroy == true)
        {
            Anim.SetBool("Casse", true);
        }
        myTransform.localEulerAngles = new Vector3(0.0f, 0.0f, Random.Range(30.0f, 140.0f));
    }
    void ReverseXGauche()
    {
        if(CanDestroy == true)
        {
            Anim.SetBool("Casse", true);
        }
        // Angles from 210 to 340 give a negative sine, so the ball moves left.
        myTransform.localEulerAngles = new Vector3(0.0f, 0.0f, Random.Range(210.0f, 340.0f));
    }
    void ReverseYHaut()
    {
        if(CanDestroy == true)
        {
            Anim.SetBool("Casse", true);
        }
        // Angles from 110 to 260 give a positive -cos, so the ball moves up.
        myTransform.localEulerAngles = new Vector3(0.0f, 0.0f, Random.Range(110.0f, 260.0f));
    }
    void ReverseYBas()
    {
        if(CanDestroy == true)
        {
            Anim.SetBool("Casse", true);
        }
        // Angles from -70 to 70 give a negative -cos, so the ball moves down.
        myTransform.localEulerAngles = new Vector3(0.0f, 0.0f, Random.Range(-70.0f, 70.0f));
    }
}
