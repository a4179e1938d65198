/*
 * Drives one wandering animal. Start sets its speed from the saved Speed preference and, when it
 * begins in a gate box, aims it using a shared offset that cycles between animals. Update moves it
 * each frame along its local down axis, and the trigger callbacks turn it to a random heading away
 * from whatever wall, pen wall or gate it touches. The pen and box flags choose which way it
 * turns. Update also compares elapsed time against TempsCumul, so an animal left outside both pens
 * and not picked starts blinking and later ends the level through AnimeFinMonde.
 */
using UnityEngine;
using System.Collections;

public class ControlAnimal : MonoBehaviour {

    #region Variables

    private Transform myTransform;
    public float Speed;
    public bool IsMoving;
    public bool Picked;
    public bool CanPick = true;

    /// <summary>
    /// Which pen or gate box the animal is in; these flags pick the bounce direction, and being in
    /// either pen or picked stops both timers.
    /// </summary>
    public bool DansEnclosDroit;
    public bool DansEnclosGauche;
    public bool DansBoxHaut;
    public bool DansBoxBas;

    public string EnclosDestination;

    /// <summary>
    /// Delays measured from the spawn baseline in TempsCumul, not absolute times.
    /// </summary>
    public float TimeDepartClignotement;
    public float DureeClignotement;

    public float TimeDepartExplosion;
    private Animator Anim;

    public bool StartClignote;

    public bool StartExplose;

    private Transform SpawnDroitPos;
    private Transform SpawnGauchePos;

    public MovementState state;

    public bool flagFinNiveau;
    private GameObject ManagerAnimation;
    private float DebitLancement;

    public bool flagAdetruire;

    public bool isRanger;

    private AnimeFinMonde EndRound;

    private float TempsCumul;

    /// <summary>
    /// Static, so every animal shares these offsets and each new spawn in a box is turned a little
    /// further than the last. From 0, adding 10 gives 10, 20, 30, then 40 wraps back to 0.
    /// </summary>
    private static int AngleDeltaBas = 0;

    private static int AngleDeltaHaut;

    public bool bEnclosInv;
    #endregion

    public enum MovementState
    {
        Idle,
        Move,
        Clignote,
        Explose
    }

    public GameObject PrefabScoreAnimalPlusDix;
    public GameObject PrefabScoreAnimalMoinDix;
    public GameObject PrefabGlacon;
    public GameObject PrefabFeuille;
    public GameObject PrefabSable;
    public GameObject PrefabDisparitionMalade;
    public bool isGeler;
    public bool isFalling;
    // Use this for initialization
    void Awake()
    {
        myTransform = transform;
        DansEnclosGauche = false;
        DansEnclosDroit = false;
        Anim = GetComponent<Animator>();
        state = MovementState.Move;
        ManagerAnimation = GameObject.Find("ManagerAnimation");
        if (ManagerAnimation)
        {
            EndRound = ManagerAnimation.GetComponent<AnimeFinMonde>();
        }
        SpawnDroitPos = GameObject.Find("SpawnDroit").transform;
        SpawnGauchePos = GameObject.Find("SpawnGauche").transform;
    }


    void Start()
    {
                // PlayerPrefs.GetInt returns 0 for a missing key, so the speed is then 2.
                Speed = PlayerPrefs.GetInt("Speed") + 2;

        if (DansBoxBas)
        {
            if(!bEnclosInv)
            {
                AngleDeltaBas += 10;
                if (AngleDeltaBas >= 40)
                {
                    AngleDeltaBas -=  40;
                }
            }
            else
            {
                AngleDeltaBas -= 10;
                if (AngleDeltaBas <= -40)
                {
                    AngleDeltaBas +=  40;
                }
            }
            if (!bEnclosInv)
            {
                // Inverted boxes use the fixed base of 210 rather than the spawn point's rotation.
                myTransform.localEulerAngles = new Vector3(0f, 0f, SpawnGauchePos.localEulerAngles.z + AngleDeltaBas);
            }
            else
            {
                myTransform.localEulerAngles = new Vector3(0f, 0f,  210 + AngleDeltaBas);
            }
            
        }
        else if (DansBoxHaut)
        {
            if (!bEnclosInv)
            {
                AngleDeltaHaut -= 10;
                if (AngleDeltaHaut <= -40)
                {
                    AngleDeltaHaut +=  40;
                }
            }
            else
            {
                AngleDeltaHaut += 10;
                if (AngleDeltaHaut >= 40)
                {
                    AngleDeltaHaut -=  40;
                }
            }
            myTransform.localEulerAngles = new Vector3(0f, 0f, SpawnDroitPos.localEulerAngles.z + AngleDeltaHaut);
        }

        
        // Baseline for both timers. An animal spawned at fixedTime 5 with TimeDepartExplosion 20
        // explodes at 25.
        TempsCumul = Time.fixedTime;
    }

    public void Update()
    {
        if (EndRound.flagstop)
        {
            // While flagstop is set, the baseline moves forward with the clock, so that time does
            // not count toward the deadlines. Three seconds of stop push 25 to 28.
            TempsCumul += Time.deltaTime;
        }

        // flagFinNiveau is set when the explosion fires, so after that both checks stop running.
        if (!flagFinNiveau)
        {
            GereExplosion(); 
            GereClignotement();
        }

        if (IsMoving && !flagAdetruire && !isGeler)
        {
            // Translate works in local space, so the z rotation set by the Reverse methods is the
            // heading. At an angle of 0 the animal moves straight down its own Y axis.
            myTransform.Translate(Vector3.down * Speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        CheckCollision(other);
    }

    /// <summary>
    /// The bounce check repeats on every physics step while the animal overlaps a wall, so it keeps
    /// getting new headings until one carries it out.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (IsMoving && !isGeler)
        {
            CheckCollision(other);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving a gate clears the box flag, and from then on that gate bounces the animal like a
        // wall.
        if (other.gameObject.name == "PorteBas")
        {
            DansBoxBas = false;
        }
        if (other.gameObject.name == "PorteHaut")
        {
            DansBoxHaut = false;
        }
    }

    void CheckCollision(Collider other)
    {
        // A pen wall sends the animal back toward the side it came from: inward when it is inside
        // the pen, outward when it is not.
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

        // These are separate ifs, not part of the else chain, so outer side walls are still
        // checked after a pen or top/bottom wall match.
        if (other.gameObject.name == "MurDroit")
        {
            ReverseXGauche();
        }
        
        if (other.gameObject.name == "MurGauche")
        {
            ReverseXDroit();
        }
        
        // Gates block the animal only when it is in neither the left pen nor a box.
        if (other.gameObject.name == "PorteBas")
        {
            if(!DansEnclosGauche && !DansBoxBas && !DansBoxHaut)
            {
                ReverseYHaut();
            }
        }

        if (other.gameObject.name == "PorteHaut")
        {
            if (!DansEnclosGauche && !DansBoxBas && !DansBoxHaut)
            {
                ReverseYBas();
            }
        }
    }

    void ReverseXDroit()
    {      
        // Rotating the down direction by 30 to 140 degrees points the heading to the right. The
        // range of 210 to 340 in the next method points it left.
        myTransform.localEulerAngles = new Vector3(0f, 0f, Random.Range(30f,140f));
    }
    void ReverseXGauche()
    {
        myTransform.localEulerAngles = new Vector3(0f, 0f, Random.Range(210f, 340f));
    }

    void ReverseYHaut()
    {
        // A heading of 110 to 260 degrees points upward, while -70 to 70 degrees points downward.
        myTransform.localEulerAngles = new Vector3(0f, 0f, Random.Range(110f, 260f));
    }

    void ReverseYBas()
    {
        myTransform.localEulerAngles = new Vector3(0f, 0f, Random.Range(-70f, 70f));
    }

    IEnumerator Attendre(float seconds)
    {
        yield return new WaitForSeconds(seconds);      
    }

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

    void Explose()
    {
        if (ManagerAnimation)
        {
            // Enables the end-of-level component, sets both explosion flags, and calls its Start
            // directly to run its setup again with those flags.
            AnimeFinMonde tempAnim = ManagerAnimation.GetComponent<AnimeFinMonde>();
            tempAnim.enabled = true;
            tempAnim.flagExploseHorsEnclos = true;
            tempAnim.flagExplose = true;
            tempAnim.Start();
        }
        
    }

    public void GereExplosion()
    {
        if (!DansEnclosDroit && !DansEnclosGauche && !Picked && Time.fixedTime >= TimeDepartExplosion + TempsCumul)
        {
            flagFinNiveau = true;
            // Stopping movement here stops the Translate call in Update.
            IsMoving = false;
            Explose();
        }
    }

    public void GereClignotement()
    {
        // The blink trigger is set again every frame while this holds, until the explosion sets
        // flagFinNiveau.
        if (!DansEnclosDroit && !DansEnclosGauche && !Picked && Time.fixedTime >= TimeDepartClignotement + TempsCumul )
        {
            Clignote();            
        }
    }

}
