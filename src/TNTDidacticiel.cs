/*
 * A tutorial TNT explodes when an unpicked "Animal" object overlaps it, playing its animation and
 * optional sound. Every "HorsEnclos"-tagged object whose renderer bounds meet its collider is
 * marked as exploding and gets a minus-ten score. After 0.8 seconds a new tutorial step prefab
 * replaces the object named "3", and the last score prefab is destroyed.
 */
using UnityEngine;
using System.Collections;

public class TNTDidacticiel : MonoBehaviour
{
	public GameObject PrefabDidacticiel3;
	public GameObject PrefabFumeeApparition;

    private Animator Anim;
    private AudioSource Bruitage;
    private GameObject MoinDix;

    void Awake()
    {
        Bruitage = gameObject.GetComponent<AudioSource>();
        Anim = gameObject.GetComponent<Animator>();
    }

    void Start()
    {

    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name.Length > 6 && other.gameObject.name.Substring(0, 6) == "Animal" && other.gameObject.GetComponent<ControlAnimalDidacticiel>().Picked == false)
        {
            Explose();
            // The collider is disabled after Explose because Explose still reads its bounds;
            // disabling it stops further OnTriggerStay calls, so the explosion runs once.
            gameObject.GetComponent<SphereCollider>().enabled = false;
        }
    }

    /*
 * Explose()
 *      Explose la tnt
 *      lance les animations et bruitages
 *      lance la coroutine de passage à l'étape suivante du didacticiel
 */

    void Explose()
    {
		Debug.Log("Explosion");
        Anim.SetBool("Explosion", true);
        if (PlayerPrefs.GetInt("BoutonSons") != 0)
        {
            Bruitage.Play();
        }
        // The scale is set to 1 before the overlap test below.
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        GameObject[] Animaux = GameObject.FindGameObjectsWithTag("HorsEnclos");

        foreach (GameObject animaux in Animaux)
        {
            if (animaux.renderer.bounds.Intersects(gameObject.GetComponent<SphereCollider>().collider.bounds)
                && animaux != null)
            {
                // MoinDix keeps only the most recent score prefab, so Refresh destroys only that
                // one.
                MoinDix = Instantiate(animaux.GetComponent<ControlAnimalDidacticiel>().PrefabScoreAnimalMoinDix, animaux.transform.position, Quaternion.identity) as GameObject;
                ControlAnimalDidacticiel Script = animaux.GetComponent<ControlAnimalDidacticiel>();
                if (Script != null)
                {
                    Script.IsMoving = false;
                    Script.CanPick = false;
                    Script.flagAdetruire = true;
                    Script.state = ControlAnimalDidacticiel.MovementState.Explose;
                    // The caught animal is drawn on the DessusEnclos layer and its collider is
                    // turned off so it triggers nothing more.
                    animaux.renderer.sortingLayerName = "DessusEnclos";
                    animaux.renderer.sortingOrder = -1;
                    animaux.GetComponent<SphereCollider>().enabled = false;
                }
            }
        }
		
       StartCoroutine(Refresh());
    }
	
	IEnumerator Refresh()
	{
		yield return new WaitForSeconds(0.8f);
		GameObject didacticiel3 = Instantiate(PrefabDidacticiel3) as GameObject;
		// The temporary name keeps Find("3") from returning the new object; it gets the name "3"
		// only after the old one is destroyed.
		didacticiel3.name = "3.1";
		
		GameObject trois =  GameObject.Find("3");
		Debug.Log(trois);
		if(trois)
		{
			Destroy(trois);
		}
		Destroy(MoinDix);
		didacticiel3.name = "3";
	}
}
