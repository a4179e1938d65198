/*
 * Moves a tutorial animal along its local down axis while IsMoving, at a speed based on the stored
 * difficulty. On contact with named walls and doors it turns to a random heading pointing away
 * from the wall. Whether it is inside a pen or box decides which way it bounces. Animator triggers
 * switch its animation. Other scripts read and set the public flags.
 */
using UnityEngine;
using System.Collections;

public class ControlAnimalDidacticiel : MonoBehaviour
{
    public float Speed;
    /// <summary>
    /// Controls both the movement in Update and the collision checks in OnTriggerStay.
    /// </summary>
    public bool IsMoving = false;
    public bool Picked = false;
    public bool DansEnclosDroit = false;
    public bool DansEnclosGauche = false;
    public bool DansBoxHaut = false;
    public bool DansBoxBas = false;
    public string EnclosDestination;
    public float TimeDepartClignotement = 0.0f;
    public float DureeClignotement;
    public float TimeDepartExplosion;
    public bool StartClignote = false;
    public bool StartExplose = false;
    public bool flagAdetruire = false;
    public bool isRanger = false;
    private Animator Anim;
    public MovementState state = MovementState.Idle;
    public bool flagFinNiveau = false;
    private GameObject ManagerAnimation = null;
    private float DebitLancement;
    private AnimeFinMonde EndRound;
    private float TempsCumul;
    private static int AngleDeltaHaut;
    public bool bEnclosInv;
    public GameObject PrefabScoreAnimalPlusDix;
    public GameObject PrefabScoreAnimalMoinDix;
    public GameObject PrefabGlacon;
    public GameObject PrefabFeuille;
    public GameObject PrefabSable;
    public GameObject PrefabDisparitionMalade;
	public bool CanPick = true;
	private Transform myTransform;

    private static int AngleDeltaBas = 0;

    void Awake()
    {
        myTransform = transform;//variable qui nous permet de changer le component transform
        DansEnclosGauche = false;
        DansEnclosDroit = false;
        Anim = GetComponent<Animator>();
		state = MovementState.Idle;
    }
    void Start()
    {
        // Difficulty plus 2; a stored Speed of 1 moves at 3 units per second, and a missing key
        // gives 2.
        Speed = PlayerPrefs.GetInt("Speed") + 2;
        TempsCumul = Time.fixedTime;
    }
    // Update is called once per frame

    public void Update()
    {

        if (IsMoving)
        {
            // Translate works in local space, so the z rotation chosen by the Reverse methods sets
            // the direction.
            myTransform.Translate(Vector3.down * Speed * Time.deltaTime);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        CheckCollision(other);
    }
    void OnTriggerStay(Collider other)
    {
        // Checked only while moving, so a still animal touching a wall is not turned again every
        // frame; OnTriggerEnter always checks.
        if (IsMoving)
        {
            CheckCollision(other);
        }
    }

    void CheckCollision(Collider other)
    {

        // Pen walls push inward when the animal is inside and outward when it is outside; hitting
        // MurEnclosGauche from inside the left pen turns it toward -x.
        if (other.gameObject.name == "MurEnclosGauche")
        {
            if (DansEnclosGauche)
            {
                ReverseXGauche();
            }
            else
            {
                ReverseXDroit();
            }
        }
        else if (other.gameObject.name == "MurEnclosDroit")
        {
            if (DansEnclosDroit)
            {
                ReverseXDroit();
            }
            else
            {
                ReverseXGauche();
            }
        }
        else if (other.gameObject.name == "MurEnclosHaut")
        {
            if (DansEnclosGauche || DansEnclosDroit)
            {
                ReverseYBas();
            }
            else
            {
                ReverseYHaut();
            }
        }
        else if (other.gameObject.name == "MurEnclosBas")
        {
            if (DansEnclosGauche || DansEnclosDroit)
            {
                ReverseYHaut();
            }
            else
            {
                ReverseYBas();
            }
        }
        else if (other.gameObject.name == "MurBas")
        {
            ReverseYHaut();
        }
        else if (other.gameObject.name == "MurHaut")
        {
            ReverseYBas();
        }

        // A separate if chain, so the outer walls and doors are checked apart from the pen walls
        // above.
        if (other.gameObject.name == "MurDroit")
        {
            ReverseXGauche();
        }
        if (other.gameObject.name == "MurGauche")
        {
            ReverseXDroit();
        }
        // Doors only block animals outside the left pen and both boxes; those inside pass through.
        if (other.gameObject.name == "PorteBas" && !DansEnclosGauche && !DansBoxBas && !DansBoxHaut)
        {
            ReverseYHaut();
        }
        if (other.gameObject.name == "PorteHaut" && !DansEnclosGauche && !DansBoxBas && !DansBoxHaut)
        {
            ReverseYBas();
        }
    }


    /// <summary>
    /// A z angle θ makes local down point along (sin θ, -cos θ), so 30 to 140 degrees heads toward
    /// +x; 90 gives (1,0).
    /// </summary>
    void ReverseXDroit()//Collision mur de droite
    {
        myTransform.localEulerAngles = new Vector3(0, 0, Random.Range(30f, 140f));
    }
    /// <summary>
    /// 210 to 340 degrees gives a negative sin, heading toward -x; 270 gives (-1,0).
    /// </summary>
    void ReverseXGauche()
    {
        myTransform.localEulerAngles = new Vector3(0, 0, Random.Range(210f, 340f));
    }
    /// <summary>
    /// 110 to 260 degrees gives a positive -cos, heading up; 180 gives (0,1).
    /// </summary>
    void ReverseYHaut()
    {
        myTransform.localEulerAngles = new Vector3(0, 0, Random.Range(110f, 260f));
    }
    /// <summary>
    /// -70 to 70 degrees heads down; 0 gives (0,-1).
    /// </summary>
    void ReverseYBas()
    {

        myTransform.localEulerAngles = new Vector3(0, 0, Random.Range(-70f, 70f));
    }

    /// <summary>
    /// Waits only when run as a coroutine.
    /// </summary>
    IEnumerator Attendre(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }

    /// <summary>
    /// These set animator triggers only; the state field is left as it is.
    /// </summary>
    public void Idle()
    {
		Anim.SetTrigger("Idle");
    }
    public void MoveNormal()
    {
		Anim.SetTrigger("Move");
    }
    public void Clignote()
    {

		Anim.SetTrigger("Clignote");
    }
    /// <summary>
    /// Does nothing if ManagerAnimation is not set; otherwise it turns on AnimeFinMonde, sets its
    /// explode flags and calls its Start directly.
    /// </summary>
    void Explose()
    {
        if (ManagerAnimation)
        {
            AnimeFinMonde EndRound = ManagerAnimation.GetComponent<AnimeFinMonde>();
            EndRound.enabled = true;
            EndRound.flagExploseHorsEnclos = true;

            EndRound.flagExplose = true;
            EndRound.Start();
        }
    }

    public enum MovementState
    {
        Idle,
        Move,
        Clignote,
        Explose
    }
}
