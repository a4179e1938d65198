using UnityEngine;
using System.Collections;

public class MouseDragDidacticiel : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	static GameObject ManagerAnimation;
	private Vector3 ScaleInit;
	public GameObject BoundsEnclosGauche;
	public GameObject BoundsEnclosDroit;
	
	public bool flagDetruitEnclosGauche = false;
	public bool flagDetruitEnclosDroit = false; 
	
	private ControlAnimalDidacticiel ControlAnimalScript;
	private Animator Anim;
	private int nbrSelect;
	
	static GameObject MenuPause;
	static AnimationPause Pause;
	private Bounds BoundsColPause;
	
	private Transform myTransforme;
	private Camera cam;
	private Vector3 vTemp = new Vector3(0.0f, 0.0f, 0.0f);
	
	private Vector3 PosInit;
	public static int indexDidact;
	static int NbrAnimauxRange;
	
	private int NbrAnimauxValidation = 10;
	private bool PrisCadeau; 

	void Awake() 
	{
		ControlAnimalScript = gameObject.GetComponent<ControlAnimalDidacticiel>();
		Anim = gameObject.GetComponent<Animator> ();
		indexDidact = 1;
		NbrAnimauxRange = 0;
		
        Physics.IgnoreLayerCollision(13, 14);
        Physics.IgnoreLayerCollision(13, 9);
        Physics.IgnoreLayerCollision(13, 10);

        cam = Camera.main;
	}
	
	void Start () 
	{
        PosInit = gameObject.transform.position;
	}

    void Update()
    {
        // Mouse down
        if (Input.GetMouseButtonDown(0))
        {
   			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
        	if (Physics.Raycast (ray, out hit, 1000,~(1<<17)) && hit.rigidbody == GetComponentInChildren<SphereCollider>().rigidbody)
        	{
            if(ControlAnimalScript.CanPick == true && nbrSelect < 1)        // S'il peut etre choisi
            {
				nbrSelect +=1;
                ControlAnimalScript.Picked = true;                          // Il a ete choisi
                gameObject.transform.position = 
                	cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,10.0f));       // Decale vers le curseur
                offset = gameObject.transform.position - 
                	cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,0.0f));        // Offset en fonction du curseur
                if (PlayerPrefs.GetInt("BoutonSons") != 0)
                {
                    audio.Play();
                }
                Grossit();
                myTransforme = transform;
                Didacticiel.instance.CacherDoigt();
                Didacticiel.instance.CacherDoigt2();
            }
        	}
        }

        // Si animal choisi et que mouse pressed  et pas dans le menu pause
        if (ControlAnimalScript.Picked == true && Input.GetMouseButton(0) && ! BoundsColPause.IntersectRay(cam.ScreenPointToRay(Input.mousePosition)))
        {
            if (Input.mousePosition.x >= cam.pixelWidth)
            {
                vTemp.x = cam.pixelWidth;
            }
            else if (Input.mousePosition.x <= 0.0f)
            {
                vTemp.x = 0.0f;
            }
            else
            {
                vTemp.x = Input.mousePosition.x;
            }

            if (Input.mousePosition.y >= cam.pixelHeight)
            {
                vTemp.y = cam.pixelHeight;
            }
            else if (Input.mousePosition.y <= 0.0f)
            {
                vTemp.y = 0.0f;
            }
            else
            {
                vTemp.y = Input.mousePosition.y;
            }
            vTemp.z = 0.0f;

            myTransforme.position = cam.ScreenToWorldPoint(vTemp) + offset;

        }

        // Mouse up
        if (Input.GetMouseButtonUp(0) && ControlAnimalScript.Picked == true)
        {
            if (Input.mousePosition.x > cam.pixelWidth)       // Securité pour les curseurs qui sortent du writable 
            {
                if (Input.mousePosition.y > cam.pixelHeight)
                {
                    myTransforme.position = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f));
                }
            }
            if (indexDidact != 2)
            {
                if (BoundsEnclosGauche.collider.bounds.Intersects(transform.collider.bounds))
                {
                    ControlAnimalScript.DansEnclosGauche = true;
                }
                else if (BoundsEnclosDroit.collider.bounds.Intersects(transform.collider.bounds))
                {
                    ControlAnimalScript.DansEnclosDroit = true;
                }
                else
                {
                    ControlAnimalScript.DansEnclosGauche = false;
                    ControlAnimalScript.DansEnclosDroit = false;
                }
            }
            nbrSelect = 0;
            Relache();						// Relache l'animal (de type gelé)
        }
    }

    /*
 * Relache()
 * Relache l'animal s'il n'a pas été dans un enclos. 
 * Si Animal deposé dans un enclos : adapte les layers nécessaire
 *                                       si animal Gauche dans enclos Gauche ou Droit dans enclos Droit => Next step
 *                                       si animal Gauche dans enclos Droit ou Droit dans enclos Gauche => il explose et le didacticiel recommence
 * Si Animal pas deposé dans enclos : l'animal revient à sa position initiale.
 */
    void Relache()
    {
        ControlAnimalScript.Picked = false;

        gameObject.transform.GetComponent<SphereCollider>().radius = 0.7f;
        myTransforme.localScale = ScaleInit;

        if (ControlAnimalScript.DansEnclosGauche || ControlAnimalScript.DansEnclosDroit)
        {
            gameObject.transform.GetComponent<SphereCollider>().radius = 0.4f;
            ControlAnimalScript.CanPick = false;         // l'animal ne pourra plus etre pick
            ControlAnimalScript.state = ControlAnimalDidacticiel.MovementState.Move;	// stop la brillance
            ControlAnimalScript.MoveNormal();			// stop la brillance
            Anim.SetBool("Enclos", true);
            gameObject.layer = 9;
            gameObject.renderer.sortingLayerName = "Enclos";
            gameObject.renderer.sortingOrder = -1;

            if (ControlAnimalScript.DansEnclosGauche)
            {
                if (gameObject.name.Substring(0, 12) == "AnimalGauche")
                {
                    TestAnimalGaucheDansBonEnclos();
                    ControlAnimalScript.IsMoving = true;
                }
                if (gameObject.name.Substring(0, 11) == "AnimalDroit")
                {
                    TestAnimalDroitDansEnclosGauche();
                }
            }
            else if (ControlAnimalScript.DansEnclosDroit)
            {
                if (gameObject.name.Substring(0, 11) == "AnimalDroit")
                {
                    TestAnimalDroitDansBonEnclos();
                    ControlAnimalScript.IsMoving = true;
                }
                if (gameObject.name.Substring(0, 12) == "AnimalGauche")
                {
                    TestAnimalGaucheDansEnclosDroit();
                }
            }

            // tout les cas où ca ne rentre pas dans les 2 cas plus haut l'animal revient à sa place normal
            else
            {
                gameObject.transform.position = PosInit;
            }
        }
        else if (!ControlAnimalScript.DansEnclosGauche && !ControlAnimalScript.DansEnclosDroit)
        {
            ControlAnimalScript.CanPick = true;
            gameObject.renderer.sortingLayerName = "Enclos";
            gameObject.renderer.sortingOrder = 0;
            gameObject.layer = 10;

            // A l'étape 2, on vérifie par coroutine s'il a été deposé dans l'un des enclos.
            if(indexDidact == 2)
            {
                StartCoroutine(DansEnclos());
            }
            else
            {
                gameObject.transform.position = PosInit;   // Il revient à sa posisiton initiale	
            }
            if(!PrisCadeau)
            {
            Didacticiel.instance.AfficheDoigt();
            }
        }
    }
    
	IEnumerator DansEnclos()
	{
		yield return new WaitForSeconds(0.1f);
		if (!ControlAnimalScript.DansEnclosGauche && !ControlAnimalScript.DansEnclosDroit) 
		{
			gameObject.transform.position = PosInit;
		} else 
		{
			indexDidact++;
			Didacticiel.instance.Next();
			
		}
	}
    void TestEndDidacticielOne()
    {
        NbrAnimauxRange ++;
        if(NbrAnimauxRange == 2)
        {
            Didacticiel.instance.Next();
            Didacticiel.instance.AfficheDoigt();
        }
    }

    #region Test
    public void TestAnimalGaucheDansBonEnclos()
    {
        gameObject.tag = "EnclosGauche";            // attribution du tag Gauche
        ControlAnimalScript.DansEnclosGauche = true;
        TestEndDidacticielOne();
    }

    /*
     * TestAnimalGaucheDansEnclosDroit
     * Animal Gauche dans l'enclos Droit : il explose et le didacticiel recommence
     */
    void TestAnimalGaucheDansEnclosDroit()
    {
        ControlAnimalScript.DansEnclosDroit = true;
        Anim.SetBool("Explose", true);
        StartCoroutine(RefreshDidacticiel());
    }
    
    /*
     * TestAnimalDroitDansEnclosGauche
     * Animal Droit dans l'enclos Gauche : il explose et le didacticiel recommence
     */
    void TestAnimalDroitDansEnclosGauche()
    {
        ControlAnimalScript.DansEnclosGauche = true;
		Anim.SetBool("Explose", true);
        StartCoroutine(RefreshDidacticiel());
    }

	IEnumerator RefreshDidacticiel()
	{
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel(Application.loadedLevelName);
	}
    #endregion

    #region BonTest
    public void TestAnimalDroitDansBonEnclos(bool _Cadeau = false)
    {
        gameObject.tag = "EnclosDroit";             // attribution du tag Droit
        ControlAnimalScript.DansEnclosDroit = true; // est booleen à true
		Didacticiel.instance.AfficheDoigt2();
        GameObject[] EnclosDroit = GameObject.FindGameObjectsWithTag("EnclosDroit");

        TestEndDidacticielOne();
        if(_Cadeau)
        {
            PrisCadeau = true;
        }
    }

    #endregion
	
	/*
 	 * Grossit()
   	 * Grossit l'animal, le met sur un layer supérieur et reduit son composant Cercle Collider qui produit une collision avec le rigidbody
 	 */
	void Grossit()
	{
		ControlAnimalScript.IsMoving = false;
        ScaleInit = transform.localScale;
        transform.localScale *= 2;
        gameObject.renderer.sortingLayerName = "DessusEnclos";
        gameObject.renderer.sortingOrder = -1;
        gameObject.layer = 13;
		transform.gameObject.GetComponent<SphereCollider>().radius = 0.5f;
	}
}
