/*
 * A tutorial gift that an animal collects by resting in its trigger while not held. It then hides
 * itself, stops colliding and plays a sound if sounds are on. It moves every out-of-pen animal of
 * the same side into that side's pen, with smoke effects. Right-side and left-side animals are
 * told apart by the start of their names. The pen bounds come from two drop-zone colliders found
 * by name in Awake.
 */
using UnityEngine;

public class CadeauxDidacticiel : MonoBehaviour
{
    /// <summary>
    /// Static, so all gift instances share them; each Ranger method reads the bounds again before
    /// using them.
    /// </summary>
    private static Bounds EnclosDroit;
    private static Bounds EnclosGauche;
    public GameObject PrefabFumeeApparition;
    private AudioSource Bruitage;
    private SpriteRenderer SRCadeau;
    private ControlAnimalDidacticiel ControlAnimalScript;
    private GameObject GoEnclosDroit;
    private GameObject GoEnclosGauche;

    void Awake()
    {
        Bruitage = GetComponent<AudioSource>();
        GoEnclosDroit = GameObject.Find("DropEnclosDroit");
        GoEnclosGauche = GameObject.Find("DropEnclosGauche");
        EnclosDroit = (GoEnclosDroit.collider).bounds;
        EnclosGauche = (GoEnclosGauche.collider).bounds;
    }
    // Use this for initialization
    void Start()
    {
        SRCadeau = gameObject.GetComponent<SpriteRenderer>();
    }

    void OnTriggerStay(Collider other)
    {
        // Names of 12 characters or fewer are ignored, so both the 11-character and the
        // 12-character prefix checks can read their substring.
        if (other.gameObject.name.Length > 12)
        {
            // Picked is false once the animal is no longer held, so the gift only fires for an
            // animal left inside its trigger.
            if (other.gameObject.name.Substring(0, 11) == "AnimalDroit" && (!(other.gameObject.GetComponent<ControlAnimalDidacticiel>().Picked)))
            {
                // Turning off the sphere collider stops further trigger calls, so the gift fires
                // once.
                this.gameObject.GetComponent<SphereCollider>().enabled = false;
                this.SRCadeau.enabled = false;
                // A missing "BoutonSons" key reads as 0, which keeps the gift silent.
                if (PlayerPrefs.GetInt("BoutonSons") != 0)
                {
                    Bruitage.Play();
                }
                RangerDansEnclosDroit();
            }
            else if (other.gameObject.name.Substring(0, 12) == "AnimalGauche" && (!(other.gameObject.GetComponent<ControlAnimalDidacticiel>().Picked)))
            {
                this.gameObject.GetComponent<SphereCollider>().enabled = false;
                this.SRCadeau.enabled = false;
                if (PlayerPrefs.GetInt("BoutonSons") != 0)
                {
                    Bruitage.Play();
                }
                RangerDansEnclosGauche();
            }
        }
    }
    void RangerDansEnclosDroit()
    {
        // Gathers every object tagged "HorsEnclos", not just the animal that touched the gift, so
        // all right-side animals move together.
        GameObject[] Animaux = GameObject.FindGameObjectsWithTag("HorsEnclos");
        bool flagFumeeApparition = false;
        foreach (GameObject animal in Animaux)
        {
            if (animal != null && animal.name.Substring(0, 11) == "AnimalDroit")
            {
                EnclosDroit = (GoEnclosDroit.collider).bounds;

                // Animals that have a SphereCollider also get smoke at the spot they leave.
                if (animal.GetComponent<SphereCollider>())//Si instancié en trigger
                {
                    Instantiate(PrefabFumeeApparition, animal.transform.position, Quaternion.identity);
                }
                // Places the animal up to 1.5 units from the pen centre on x and y; a centre of
                // (4,2,0) gives x between 2.5 and 5.5.
                animal.transform.position = EnclosDroit.center + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), 0);
                // The flag limits arrival smoke to the first animal moved in this call.
                if (!flagFumeeApparition)
                {
                    Instantiate(PrefabFumeeApparition, animal.transform.position, Quaternion.identity);
                    flagFumeeApparition = true;
                }
				animal.GetComponent<Animator> ().SetBool ("Enclos", true);
				// Layer 9, the "Enclos" sorting layer and order -1 mark the animal as penned and
				// draw it behind other sprites on that layer.
				animal.layer = 9;
				animal.renderer.sortingLayerName = "Enclos";
				animal.renderer.sortingOrder = -1;
                animal.GetComponent<MouseDragDidacticiel>().TestAnimalDroitDansBonEnclos(false);

            }

        }
        // One more smoke puff where the gift itself was.
        Instantiate(PrefabFumeeApparition, this.transform.position, Quaternion.identity);
        this.SRCadeau.enabled = false;
    }
    void RangerDansEnclosGauche()
    {
        GameObject[] Animaux = GameObject.FindGameObjectsWithTag("HorsEnclos");
        bool flagFumeeApparition = false;
        foreach (GameObject animal in Animaux)
        {
            if (animal != null && animal.name.Substring(0, 12) == "AnimalGauche")
            {
                // Read again for each animal, in the same way as the right-pen method.
                EnclosGauche = (GoEnclosGauche.collider).bounds;
                if (animal.GetComponent<SphereCollider>())//Si instancié en trigger
                {
                    Instantiate(PrefabFumeeApparition, animal.transform.position, Quaternion.identity);
                }
                animal.transform.position = EnclosGauche.center + new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f), 0);
                if (!flagFumeeApparition)
                {
                    Instantiate(PrefabFumeeApparition, animal.transform.position, Quaternion.identity);
                    flagFumeeApparition = true;
                }
				animal.GetComponent<Animator> ().SetBool ("Enclos", true);
				animal.layer = 9;
				animal.renderer.sortingLayerName = "Enclos";
				animal.renderer.sortingOrder = -1;
                animal.GetComponent<MouseDragDidacticiel>().TestAnimalGaucheDansBonEnclos();
            }
        }
        // Same ending as the right-pen method, with the sprite hidden before the gift's smoke
        // appears.
        this.SRCadeau.enabled = false;
        Instantiate(PrefabFumeeApparition, this.transform.position, Quaternion.identity);
    }

}
