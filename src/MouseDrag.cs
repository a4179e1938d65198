/*
 * Lets the player press on one animal, drag it around the screen within the view, and release it,
 * then decides what the release means. Update handles press, drag and release in that order each
 * frame. A press calls Grossit to enlarge and lift the animal. A release either starts the Tombe
 * coroutine when the animal lies over a hole or calls Relache. Relache restores the animal's size,
 * settles it in a pen and uses its name prefix to pick a correct-pen test or a wrong-pen test. The
 * correct-pen test feeds the combo streaks and clears a pen that holds ten animals, and the
 * wrong-pen test starts the failure sequence on AnimeFinMonde. Combo counters, the combo timer and
 * the scene references are static, so every animal shares them.
 */
using UnityEngine;
using System.Collections;

public class MouseDrag : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	public bool flagCommencePositionDroit = true;

	private static GameObject ManagerAnimation;

	private Vector3 vTemp = new Vector3 ();
	public Vector3 ScaleInit;
	private Vector3 ScaleUp;
	private static Vector3 ScaleTombe;
	private static float ScalePlouf;
	private static GameObject BoundsEnclosGauche;
	private static GameObject BoundsEnclosDroit;

	public float TimeDebutRelache;
	public float TempsBonus;
	public float TimeDepartClignotement;
	public float temps;

	/// <summary>
	/// The number of tagged animals that clears one pen; reaching exactly this count destroys them
	/// all.
	/// </summary>
	int NbrAnimauxValidation = 10;
	
	// Regarde combien il reste de temps entre le relachement et la destruction par les effets de particules
	public float TempsrestantAvantExplosion;
	public float TempsrestantAvantClignotement;
	
	// Apres le relachement, premier mouvement si le joueur effectue le premier Touch
	public bool flagRelache = false; 
	
	public bool flagDetruitEnclosGauche = false, flagDetruitEnclosDroit = false;
	public bool flagStartControleTemps = false;
	private ControlAnimal ControlAnimalScript;
	private Animator Anim;
	/// <summary>
	/// Counts picks in the current press. The pick test needs it below 1 and release sets it back
	/// to 0, so one press lifts at most one animal.
	/// </summary>
	private int nbrSelect;
	private static GameObject MenuPause;
	private static AnimationPause Pause;
	/// <summary>
	/// Objects tagged Trou, collected once in Awake. A release outside both pens over any of their
	/// renderer bounds sets isFall.
	/// </summary>
	private GameObject[] BoundsVide;
	private bool isFall = false;
	private bool isCielLevel = false;
	private bool isGlaceLevel = false;
	public GameObject PrefabPlouf;
	/// <summary>
	/// TimerCombo, NbrComboD and NbrComboG are static, so a correct drop by any animal extends or
	/// resets the same streak.
	/// </summary>
	private static float TimerCombo;
	private Bounds BoundsColPause;
	private static float TempEntreCombo = 1.0f;
	private static int NbrComboD;
	private static int NbrComboG;
	public static GameObject Combo1;
	public static GameObject Combo2;
	public static GameObject Combo3;
	public static GameObject Combo4;
	public GameObject PrefabFumeeDisparition;
	public static int iScoreCombo;
	
	/// <summary>
	/// Set on pick. The drag and release branches use it, and both run only while Picked is true,
	/// which the pick sets at the same moment.
	/// </summary>
	private Transform myTransforme;

	public bool bPrisCadeau = false;
	Camera cam;

	void Awake ()
	{
		// Runs for every animal instance, so each new animal resets the shared combo score to zero
		// and looks up the shared scene objects again.
		iScoreCombo = 0;
		Combo1 = GameObject.Find ("Combo1");
		Combo2 = GameObject.Find ("Combo2");
		Combo3 = GameObject.Find ("Combo3");
		Combo4 = GameObject.Find ("Combo4");

		BoundsEnclosGauche = GameObject.Find ("DropEnclosGauche");
		BoundsEnclosDroit = GameObject.Find ("DropEnclosDroit");
		ManagerAnimation = GameObject.Find ("ManagerAnimation");
		MenuPause = GameObject.Find ("BoutonPause");
		BoundsColPause = GameObject.Find ("ColPause").renderer.bounds;

		BoundsVide = GameObject.FindGameObjectsWithTag ("Trou");
		Pause = MenuPause.GetComponent <AnimationPause>();
		ControlAnimalScript = gameObject.GetComponent <ControlAnimal>();
		Anim = gameObject.GetComponent <Animator>();
		ScaleTombe = new Vector3 (0.05f, 0.05f, 0.05f);
		ScalePlouf = 0.28f;
		// Layer 13, which Grossit gives a held animal, stops colliding with layers 14, 9 and 10.
		// Relache later moves the animal to layer 9 inside a pen or layer 10 outside one.
		Physics.IgnoreLayerCollision (13, 14);
		Physics.IgnoreLayerCollision (13, 9);
		Physics.IgnoreLayerCollision (13, 10);
		// Except in these three levels, layer 14 also ignores itself and layer 17.
		if (Application.loadedLevelName != "World6Jungle" && Application.loadedLevelName != "World4Glace" && Application.loadedLevelName != "World2Eau")
		  {
			Physics.IgnoreLayerCollision (14, 14);
			Physics.IgnoreLayerCollision (14, 17); 
		  }

		if (Application.loadedLevelName == "World8Ciel")
		  isCielLevel = true;

		if (Application.loadedLevelName == "World4Glace")
		  isGlaceLevel = true;
		cam = Camera.main;
	}

	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown (0))
		{
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, 1000, ~(1<<17)))
			{
				// The pick proceeds only when the ray hits the rigidbody of this animal's child
				// SphereCollider, the animal allows picking, nothing is held yet and the game is
				// not paused.
				if (hit.rigidbody == GetComponentInChildren <SphereCollider>().rigidbody
				    && ControlAnimalScript.CanPick
				    && nbrSelect < 1
				    && !Pause.paused)
				{
				nbrSelect++;
				ControlAnimalScript.Picked = true;
				// The animal snaps to the pointer at distance 10 from the camera and becomes a
				// child of the camera's parent.
				gameObject.transform.position = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
				gameObject.transform.parent = cam.transform.parent;
				// The offset is measured against the point at distance 0, so adding it to a
				// distance-0 point during the drag puts the animal back at distance 10 under the
				// pointer.
				offset = gameObject.transform.position - cam.ScreenToWorldPoint(
					new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                // Sounds play only when the BoutonSons preference is nonzero.
                if (PlayerPrefs.GetInt("BoutonSons") != 0)
                {
                    audio.Play();
                }

				Grossit ();

				myTransforme = transform;

				}
			}
		}
		
		// Dragging pauses while the pointer ray crosses the ColPause bounds. Each axis is clamped
		// to the camera's pixel size, e.g. a pointer at x = -30 on a 1024-wide view is used as x =
		// 0.
		if (ControlAnimalScript.Picked 
			&& Input.GetMouseButton (0) 
			&& !BoundsColPause.IntersectRay(cam.ScreenPointToRay (Input.mousePosition)))
		{
			if (Input.mousePosition.x >= cam.pixelWidth)
				vTemp.x = cam.pixelWidth;
			else if (Input.mousePosition.x <= 0)
				vTemp.x = 0;
			else
				vTemp.x = Input.mousePosition.x;
			if (Input.mousePosition.y >= cam.pixelHeight)
				vTemp.y = cam.pixelHeight;
			else if (Input.mousePosition.y <= 0)
				vTemp.y = 0;
			else
				vTemp.y = Input.mousePosition.y;
			vTemp.z = 0;
			myTransforme.position = cam.ScreenToWorldPoint (vTemp) + offset;
		} 

		if (Input.GetMouseButtonUp(0)
		    && ControlAnimalScript.Picked)
		  {
			// Outside the Ciel level the collider radius drops to 0.0001 on release; Relache sets
			// a new radius afterwards.
			if (!isCielLevel)
				myTransforme.gameObject.GetComponent <SphereCollider>().radius = 0.0001f;
			// Only a release beyond both the right and the top screen edges moves the animal to
			// distance 10 under the raw pointer.
			if (Input.mousePosition.x > cam.pixelWidth)
			{
				if (Input.mousePosition.y > cam.pixelHeight)
				{
					myTransforme.position = cam.ScreenToWorldPoint (
						new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
				}
			}
			// The left pen is tested first, so an animal overlapping both pens counts as in the
			// left one.
			if (BoundsEnclosGauche.collider.bounds.Intersects (transform.collider.bounds) )
			{
				ControlAnimalScript.DansEnclosGauche = true;
			}
			else if (BoundsEnclosDroit.collider.bounds.Intersects (transform.collider.bounds) )	
			{
				ControlAnimalScript.DansEnclosDroit = true;
			}
			else
			{
				ControlAnimalScript.DansEnclosGauche = false;
				ControlAnimalScript.DansEnclosDroit = false;
			}
			// Holes are checked only when the animal is in neither pen, and one overlapping hole
			// is enough.
			if (!ControlAnimalScript.DansEnclosGauche && !ControlAnimalScript.DansEnclosDroit)
			{
				foreach (GameObject BoundVide in BoundsVide)
				{
					if (BoundVide.renderer.bounds.Intersects (transform.collider.bounds))
					  {
						isFall = true;
					  }
				}
			}
			flagRelache = true;
			nbrSelect = 0;
			// A fall also needs CanPick. The falling animal is made unpickable and set moving
			// while the coroutine shrinks it. Otherwise Relache runs, and isFall is cleared for
			// the next release either way.
			if (isFall
				&& ControlAnimalScript.CanPick)
			{
				ControlAnimalScript.Picked = false;
				ControlAnimalScript.CanPick = false;
				ControlAnimalScript.state = ControlAnimal.MovementState.Move;
				ControlAnimalScript.MoveNormal ();
				StartCoroutine (Tombe ());
			}
			else
				Relache ();
			isFall = false;
		}
	}
	
	IEnumerator Tombe()
	{
		// The position is captured before shrinking, so the splash and score effect appear where
		// the animal fell. Each step subtracts 0.05 on every axis every 0.05 seconds. For example,
		// a width of 0.5 on the Glace level takes five steps to reach 0.25, then stops because it
		// is at most 0.28.
		Vector3 Pos = gameObject.transform.position;
		if (isGlaceLevel)
			{
			while (transform.localScale.x > ScalePlouf)
			{
				transform.localScale -= ScaleTombe;
				yield return new WaitForSeconds (0.05f);
			}
			GameObject plouf = (GameObject)Instantiate (PrefabPlouf, Pos, Quaternion.identity);
                if (PlayerPrefs.GetInt("BoutonSons") != 0)
                {
                    plouf.GetComponent<AudioSource>().Play();
                }

			}
		else
			{
			// Elsewhere shrinking continues until the width is at most 0.05, with no splash.
			while (transform.localScale.x > ScaleTombe.x)
			{
				transform.localScale -= ScaleTombe;
				yield return new WaitForSeconds (0.05f);
			}
		}
		// The minus-ten score effect is skipped when bPrisCadeau is set. The score text turns red
		// once the level total drops below zero.
		if(!bPrisCadeau)
			Instantiate (ControlAnimalScript.PrefabScoreAnimalMoinDix, Pos, Quaternion.identity);
		if(AnimeFinMonde.instance.totalScoreLevel <0 && AnimeFinMonde.instance.goCurrentScore.guiText.color == Color.white)
		{
			
			AnimeFinMonde.instance.goCurrentScore.guiText.color = Color.red;
		}
		// The animal is destroyed in every case once shrinking ends.
		Destroy (gameObject);
	}
	
	private void Relache ()
	{
		// Release resets the collider radius to 0.7 and undoes Grossit's enlargement. The Jungle
		// level halves the current scale; other levels restore the ScaleInit saved at pick time.
		ControlAnimalScript.IsMoving = true;
		ControlAnimalScript.Picked = false;
		transform.gameObject.GetComponent <SphereCollider>().radius = 0.7f;
		if (Application.loadedLevelName == "World6Jungle")
			myTransforme.localScale /= 2;
		else
			myTransforme.localScale = ScaleInit;	
		if (ControlAnimalScript.DansEnclosGauche || ControlAnimalScript.DansEnclosDroit)
		{
			// Inside a pen the animal can no longer be picked, walks with the Enclos animator flag
			// on, and uses a 0.4 radius.
			transform.gameObject.GetComponent <SphereCollider>().radius = 0.4f;
			ControlAnimalScript.CanPick = false;
			ControlAnimalScript.state = ControlAnimal.MovementState.Move;
			ControlAnimalScript.MoveNormal ();
			Anim.SetBool ("Enclos", true);
			if(!bPrisCadeau)
			{
				// An animal with a Seek component fails the level in either pen unless bPrisCadeau
				// is set. The pen it landed in is flagged before AnimeFinMonde is enabled and its
				// Start is called directly.
				if (gameObject.GetComponent <Seek>())
				{
					AnimeFinMonde control = ManagerAnimation.GetComponent <AnimeFinMonde> ();
					if(ControlAnimalScript.DansEnclosGauche)
					   control.flagDetruitEnclosGauche = true;
					else 
					   control.flagDetruitEnclosDroit = true;
					control.flagFail = true;
					control.enabled = true;
					control.Start ();
					
				}
			}
			// Layer 9 replaces the held layer 13, so the collision rules set in Awake for penned
			// animals apply.
			gameObject.layer = 9;
			gameObject.renderer.sortingLayerName = "Enclos";
			gameObject.renderer.sortingOrder = -1;
			// On the Ciel level a penned animal shrinks to two thirds of ScaleInit, loses its
			// collider, goes Idle and is parented to its pen. On the Glace level it is only
			// parented.
			if (isCielLevel)
			    {
				transform.localScale = ScaleInit / 1.5f;
				transform.gameObject.GetComponent <SphereCollider>().enabled = false;
				ControlAnimalScript.IsMoving = false;
				ControlAnimalScript.state = ControlAnimal.MovementState.Idle;
				ControlAnimalScript.Idle ();
				if (ControlAnimalScript.DansEnclosGauche)
					transform.parent = BoundsEnclosGauche.transform;
				else
					transform.parent = BoundsEnclosDroit.transform;
			}
			else if (isGlaceLevel)
			{
				if (ControlAnimalScript.DansEnclosGauche)
					transform.parent = BoundsEnclosGauche.transform;
				else
					transform.parent = BoundsEnclosDroit.transform;
				
			}
			// The name prefix decides the animal's side: AnimalGauche belongs left and AnimalDroit
			// right, and each side runs the matching correct or wrong pen test.
			if (ControlAnimalScript.DansEnclosGauche)
			{
				if (gameObject.name.Substring (0,12) ==  "AnimalGauche")
				TestAnimalGaucheDansBonEnclos ();
				if (gameObject.name.Substring (0,11) ==  "AnimalDroit")
				TestAnimalDroitDansEnclosGauche ();
			}
			else if (ControlAnimalScript.DansEnclosDroit)
			{
				if (gameObject.name.Substring (0,11) ==  "AnimalDroit")
				TestAnimalDroitDansBonEnclos ();
				if (gameObject.name.Substring (0,12) ==  "AnimalGauche")
				TestAnimalGaucheDansEnclosDroit ();
			}
		}
		else if (!ControlAnimalScript.DansEnclosGauche && !ControlAnimalScript.DansEnclosDroit)
		{
			// Released outside any pen, the animal can be picked again and takes layer 10 with
			// sorting order 0.
			ControlAnimalScript.CanPick = true;
			gameObject.renderer.sortingLayerName = "Enclos";
			gameObject.renderer.sortingOrder = 0;
			gameObject.layer = 10;
		}
	}
	
	public void TestAnimalGaucheDansBonEnclos ()
	{
		// Tags this animal for the left pen and counts all left-tagged objects, this one included.
		// With exactly ten, each gets a smoke effect and a plus-ten score effect and is destroyed.
		// A positive level total then turns a red score text white.
		CombotGauche ();
		gameObject.tag = "EnclosGauche";
		ControlAnimalScript.DansEnclosGauche = true;
		
		GameObject[] GaucheTab = GameObject.FindGameObjectsWithTag ("EnclosGauche");
		if (GaucheTab.Length == NbrAnimauxValidation)
		{
            if (PlayerPrefs.GetInt("BoutonSons") != 0)
            {
                ManagerAnimation.GetComponent<AudioSource>().Play();
            }
			foreach (GameObject animal in GaucheTab)
			  {
				// Affichage score +10
				Instantiate (PrefabFumeeDisparition, animal.transform.position, Quaternion.identity);
				Instantiate (animal.GetComponent <ControlAnimal>().PrefabScoreAnimalPlusDix, animal.transform.position, Quaternion.identity);
				Destroy (animal);
			  }
			if(AnimeFinMonde.instance.totalScoreLevel >0 && AnimeFinMonde.instance.goCurrentScore.guiText.color == Color.red)
			{
				
				AnimeFinMonde.instance.goCurrentScore.guiText.color = Color.white;
			}
		}
	}
	
	private void TestAnimalGaucheDansEnclosDroit ()
	{
		// A left-side animal landed in the right pen. The right pen is flagged and the failure
		// sequence starts by enabling AnimeFinMonde and calling its Start. On Ciel and Glace
		// levels the animal's state becomes Explose first.
		ControlAnimalScript.DansEnclosDroit = true;
		if (isCielLevel || isGlaceLevel)
			ControlAnimalScript.state = ControlAnimal.MovementState.Explose;
		AnimeFinMonde control = ManagerAnimation.GetComponent <AnimeFinMonde> ();
		control.flagDetruitEnclosDroit = true;
		control.flagFail = true;
		control.enabled = true;
		control.Start ();
	}
	
	private void TestAnimalDroitDansEnclosGauche ()
	{
		// Mirror of the left-animal case, flagging the left pen instead.
		ControlAnimalScript.DansEnclosGauche = true;
		if (isCielLevel || isGlaceLevel)
			ControlAnimalScript.state = ControlAnimal.MovementState.Explose;
		AnimeFinMonde control = ManagerAnimation.GetComponent <AnimeFinMonde> ();
		control.flagDetruitEnclosGauche = true;
		control.flagFail = true;
		control.enabled = true;
		control.Start ();
	}

	public void TestAnimalDroitDansBonEnclos ()
	{
		// Same as the left-pen test, using the EnclosDroit tag and the right combo streak.
		CombotDroit ();
		gameObject.tag = "EnclosDroit";
		ControlAnimalScript.DansEnclosDroit = true;
		
		GameObject[] DroitTab = GameObject.FindGameObjectsWithTag ("EnclosDroit");
		if (DroitTab.Length == NbrAnimauxValidation)
		{
            if (PlayerPrefs.GetInt("BoutonSons") != 0)
            {
                ManagerAnimation.GetComponent<AudioSource>().Play();
            }
			foreach (GameObject animal in DroitTab)
			{
				// Affichage score +10
				Instantiate (PrefabFumeeDisparition, animal.transform.position, Quaternion.identity);
				Instantiate (animal.GetComponent <ControlAnimal>().PrefabScoreAnimalPlusDix, animal.transform.position, Quaternion.identity);
				Destroy (animal);
			}
			if(AnimeFinMonde.instance.totalScoreLevel >0 && AnimeFinMonde.instance.goCurrentScore.guiText.color == Color.red)
			{
				
				AnimeFinMonde.instance.goCurrentScore.guiText.color = Color.white;
			}
		}
	}
	
	private void Grossit ()
	{
		// Stops the animal moving, saves its scale in ScaleInit for Relache, and doubles it. The
		// animal is then drawn on the DessusEnclos sorting layer and put on layer 13, which Awake
		// excludes from several collision pairs.
		ControlAnimalScript.IsMoving = false;
		
		ScaleInit = transform.localScale;
		transform.localScale *= 2;
		gameObject.renderer.sortingLayerName = "DessusEnclos";
		gameObject.renderer.sortingOrder = -1;
		gameObject.layer = 13;
		transform.gameObject.GetComponent <SphereCollider>().radius = 0.5f;
	}

	private void CombotDroit ()
	{
		// A right-pen drop ends any left streak. The right streak resets when more than
		// TempEntreCombo seconds have passed since the last correct drop, and grows by one when
		// the drop comes sooner; a gap of exactly one second leaves it unchanged. For example,
		// after a long pause, drops at 0, 0.5, 1.0 and 1.5 s give 0, 1, 2 and 3.
		NbrComboG = 0;
		if (Time.fixedTime - TimerCombo > TempEntreCombo)
			NbrComboD = 0;
		if (Time.fixedTime < TimerCombo + TempEntreCombo)
			NbrComboD++;
		// Bonuses fire at exactly 3, 5, 7 and 10 for 40, 60, 80 and 100 points, added both to
		// iScoreCombo and to the saved ScoreCombo preference; only 10 restarts the streak. Each
		// bonus clones a scene combo object, shows it and removes it after two seconds.
		if (NbrComboD == 10)
		{
			GameObject Combo = Instantiate (Combo4) as GameObject;
			Combo.GetComponentInChildren <SpriteRenderer>().enabled = true;
			Combo.GetComponentInChildren <ComboZoom>().enabled = true;
			Destroy (Combo, 2f);
			iScoreCombo += 100;
			PlayerPrefs.SetInt ("ScoreCombo", (PlayerPrefs.GetInt ("ScoreCombo") + 100));
			NbrComboD = 0;
		}
		else if (NbrComboD == 7)
		{
			GameObject Combo = Instantiate (Combo3) as GameObject;
			Combo.GetComponentInChildren <SpriteRenderer>().enabled = true;
			Combo.GetComponentInChildren <ComboZoom>().enabled = true;
			Destroy (Combo, 2f);
			iScoreCombo += 80;
			PlayerPrefs.SetInt ("ScoreCombo", (PlayerPrefs.GetInt ("ScoreCombo") + 80));
		}
		else if (NbrComboD == 5)
		{
			GameObject Combo = Instantiate (Combo2) as GameObject;
			Combo.GetComponentInChildren <SpriteRenderer>().enabled = true; 
			Combo.GetComponentInChildren <ComboZoom>().enabled = true;
			Destroy (Combo, 2f);
			iScoreCombo += 60;
			PlayerPrefs.SetInt ("ScoreCombo", (PlayerPrefs.GetInt ("ScoreCombo") + 60));
		}
		else if (NbrComboD == 3)
		{
			GameObject Combo = Instantiate (Combo1) as GameObject;
			Combo.GetComponentInChildren <SpriteRenderer>().enabled = true;
			Combo.GetComponentInChildren <ComboZoom>().enabled = true;
			Destroy (Combo, 2f);
			iScoreCombo += 40;
			PlayerPrefs.SetInt ("ScoreCombo", (PlayerPrefs.GetInt ("ScoreCombo") + 40));
		}
		// The timer is stored after the checks, so the next drop is measured from this one.
		TimerCombo = Time.fixedTime;
	}
	
	private void CombotGauche ()
	{
		// Mirror of CombotDroit for left-pen drops, clearing the right streak instead.
		NbrComboD = 0;
		if (Time.fixedTime - TimerCombo > TempEntreCombo)
			NbrComboG = 0;
		if (Time.fixedTime < TimerCombo + TempEntreCombo)
			NbrComboG++;
		
		if (NbrComboG == 10)
		{
			GameObject Combo = Instantiate (Combo4) as GameObject;
			Combo.GetComponentInChildren <SpriteRenderer>().enabled = true;
			Combo.GetComponentInChildren <ComboZoom>().enabled = true;
			Destroy (Combo, 2f);
			iScoreCombo += 100;
			PlayerPrefs.SetInt ("ScoreCombo", (PlayerPrefs.GetInt ("ScoreCombo") + 100));
			NbrComboG = 0;
		}
		else if (NbrComboG == 7)
		{
			GameObject Combo = Instantiate (Combo3) as GameObject;
			Combo.GetComponentInChildren <SpriteRenderer>().enabled = true;
			Combo.GetComponentInChildren <ComboZoom>().enabled = true;
			Destroy (Combo, 2f);
			iScoreCombo += 80;
			PlayerPrefs.SetInt ("ScoreCombo", (PlayerPrefs.GetInt ("ScoreCombo") + 80));
		}
		else if (NbrComboG == 5)
		{
			GameObject Combo = Instantiate (Combo2) as GameObject;
			Combo.GetComponentInChildren <SpriteRenderer>().enabled = true; 
			Combo.GetComponentInChildren <ComboZoom>().enabled = true;
			Destroy (Combo, 2f);
			iScoreCombo += 60;
			PlayerPrefs.SetInt ("ScoreCombo", (PlayerPrefs.GetInt ("ScoreCombo") + 60));
		}
		else if (NbrComboG == 3)
		{
			GameObject Combo = Instantiate (Combo1) as GameObject;
			Combo.GetComponentInChildren <SpriteRenderer>().enabled = true;
			Combo.GetComponentInChildren <ComboZoom>().enabled = true;
			Destroy (Combo, 2f);
			iScoreCombo += 40;
			PlayerPrefs.SetInt ("ScoreCombo", (PlayerPrefs.GetInt ("ScoreCombo") + 40));
		}
		TimerCombo = Time.fixedTime;
	}

}
