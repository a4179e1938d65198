/*
 * Fills both pens with starting animals, then spawns new ones on a timer whose rate and delay
 * change with level time. Awake resets the combo score and caches spawn points and pen bounds;
 * Start detects the Ciel and Glace levels, turns off chasers outside Warrior mode and calls
 * SpawnStart. Update spawns DebitLancement animals every TempDelai1 seconds and then picks a new
 * rate and delay from parallel tables. Each spawned animal is tagged HorsEnclos and named by side
 * with a running number, the prefix that CadeauxArgent matches.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour {
	public GameObject AnimalDroit;
	public GameObject AnimalGauche;
	private Vector3 SpawnDroitPos;	
	private Vector3 SpawnGauchePos;
	private GameObject AnimalDroitInstance;
	private GameObject AnimalGaucheInstance;
	private int NumeroAnimalDroit;
	private int NumeroAnimalGauche;
	/// <summary>
	/// Animals spawned per tick; starts at 1 until a table entry replaces it.
	/// </summary>
	private int DebitLancement = 1;
	private float timer;
	/// <summary>
	/// TempDebit/NbrDebit and TempAvantDelai/TempDelai are read in pairs by index: a level time
	/// threshold and the count or delay it sets.
	/// </summary>
	public float[] TempDebit = new float[20];
	public int[] NbrDebit = new int[20];
	public float[] TempDelai = new float[20];
	public int[] TempAvantDelai = new int[20];
	public float TempDelai1 = 2f;
	/// <summary>
	/// Update reads indices 0 to TailleTableaux-1 of all four arrays, so it must not exceed their
	/// lengths.
	/// </summary>
	public int TailleTableaux = 10;
	private ControlAnimal ControlAnimalDroit;
	private ControlAnimal ControlAnimalGauche;
	public int Apparition1Sur;
	public int NumWorld;
	/// <summary>
	/// Random.Range(0,n)==1 gives a 1 in n chance for n of 2 or more; 0 or 1 never yields 1, so no
	/// chaser is added.
	/// </summary>
	public int randSeekentreUnEt;
	/// <summary>
	/// True when some HorsEnclos animal already has Seek, so at most one chaser is added.
	/// </summary>
	private bool bDejaSeek;
	static Bounds EnclosDroit;
	static Bounds EnclosGauche;
	private GameObject GoEnclosDroit;
	private GameObject GoEnclosGauche;
	private bool	bIsCielLevel;
	private bool	bIsGlaceLevel;
	private ControlAnimal	ControlAnimalScript;

	void Awake()
	{	//A chaque debout de level réinitialisation du score de combos
		PlayerPrefs.SetInt ("ScoreCombo", 0);
		SpawnDroitPos = GameObject.Find ("SpawnDroit").transform.position;	
		SpawnGauchePos = GameObject.Find ("SpawnGauche").transform.position;
		GoEnclosDroit = GameObject.Find ("DropEnclosDroit");
		GoEnclosGauche = GameObject.Find ("DropEnclosGauche");
		EnclosDroit = GoEnclosDroit.collider.bounds;
		EnclosGauche = GoEnclosGauche.collider.bounds;
	}
	
	public void Start () {
		if(Application.loadedLevelName == "World8Ciel")
		{
			bIsCielLevel = true;
		}
		else
		{
			bIsCielLevel = false;
		}
		if(Application.loadedLevelName == "World4Glace")
		{
			bIsGlaceLevel = true;
		}
		else
		{
			bIsGlaceLevel = false;
		}
		bDejaSeek = false;
		timer = Time.fixedTime;
		if(PlayerPrefs.GetString ("Mode") != "Warrior")
		{
			// Outside Warrior mode this turns off Seek for every spawn.
			randSeekentreUnEt=0;
		}
		SpawnStart();
	}
	
	void SpawnStart()
	{
		// The integer Range excludes 5, so this gives 3 or 4, plus one: 4 or 5 animals.
		int nbrAnimaux = Random.Range(3,5)+1;
		for (int i=0; i<nbrAnimaux;++i) {
			int animalIndex = Random.Range(0,2);
			GameObject AnimalInstance;
			if(animalIndex == 0)
			{
				AnimalInstance = Instantiate(AnimalDroit) as GameObject;		
				// Scatters each animal within 1.5 units of the pen center on x and y.
				AnimalInstance.transform.position = EnclosDroit.center + new Vector3(Random.Range(-1.5f,1.5f),Random.Range(-1.5f,1.5f),0);
				AnimalInstance.tag = "EnclosDroit";
				ControlAnimalScript = AnimalInstance.GetComponent<ControlAnimal>();
				ControlAnimalScript.DansEnclosDroit = true;
				if(bIsCielLevel || bIsGlaceLevel)
				{
					AnimalInstance.transform.parent = GoEnclosDroit.transform;
				}
			}	
			else
			{
				AnimalInstance = Instantiate(AnimalGauche) as GameObject;	
				AnimalInstance.transform.position = EnclosGauche.center + new Vector3(Random.Range(-1.5f,1.5f),Random.Range(-1.5f,1.5f),0);
				AnimalInstance.tag = "EnclosGauche";
				ControlAnimalScript = AnimalInstance.GetComponent<ControlAnimal>();
				ControlAnimalScript.DansEnclosGauche = true;
				if(bIsCielLevel || bIsGlaceLevel)
				{
					AnimalInstance.transform.parent = GoEnclosGauche.transform;
				}
			}
		
		// Shared by both sides: penned animals start unpickable and drawn in the Enclos layer
		// behind other sprites.
		ControlAnimalScript.CanPick = false;
		AnimalInstance.GetComponent<Animator>().SetBool ("Enclos", true);
		if(bIsCielLevel)
		{
			AnimalInstance.transform.localScale /= 1.5f;
			AnimalInstance.GetComponent<SphereCollider>().enabled = false;
			ControlAnimalScript.IsMoving = false;
		}
		AnimalInstance.layer = 9;
		AnimalInstance.renderer.sortingLayerName = "Enclos";
		AnimalInstance.renderer.sortingOrder = -1;
		}	
	}
	
	void Update () {
		// With TempDelai1 = 2 and timer = 10, spawning happens once fixed time passes 12.
		if (Time.fixedTime > timer + TempDelai1)
		{
			for (int i = 0; i < DebitLancement; i++)
			{
				Spawn();
			}
			timer = Time.fixedTime;
			float tempslevel = Time.timeSinceLevelLoad;
			// Every entry is checked and the last passed threshold wins; with TempDebit {0,30,60}
			// and NbrDebit {1,2,3}, at 45 s the rate becomes 2. The new values apply from the next
			// tick.
			for (int i = 0; i <= TailleTableaux - 1; i++)
			{
				if (tempslevel > TempDebit[i]) { DebitLancement = NbrDebit [i]; }
				if (tempslevel > TempAvantDelai[i]) { TempDelai1 = TempDelai[i] ; }
			}
		}
	}
	
	/// <summary>
	/// Restarts the interval from now, so the next spawn waits a full TempDelai1.
	/// </summary>
	public void RebootTimer()
	{
		timer = Time.fixedTime;
	}
	
	void Spawn() {
		// 0 spawns a right-side animal, 1 a left-side one.
		int lado = Random.Range(0,2);
		
		if (lado == 0)
		{		
			// The flags are set on the prefab's component before Instantiate, so the new copy
			// starts with them.
			ControlAnimalDroit = (ControlAnimal)	AnimalDroit.GetComponent(typeof(ControlAnimal));
			int boxadecidir = Random.Range(0,2);	
			// The top box uses SpawnDroit and the bottom box SpawnGauche, for either side of
			// animal.
			if(boxadecidir == 0)	
			{
				ControlAnimalDroit.DansBoxBas = false;
				ControlAnimalDroit.DansBoxHaut = true;	
				AnimalDroitInstance = Instantiate(AnimalDroit, SpawnDroitPos, Quaternion.identity) as GameObject;
				
				if(Random.Range(0,randSeekentreUnEt) == 1)
				{
					bDejaSeek = false;
					// The new instance is not yet tagged HorsEnclos, so the scan sees only older
					// animals.
					GameObject[] AnimalToutLeJeu = GameObject.FindGameObjectsWithTag("HorsEnclos");
					foreach (GameObject animal in AnimalToutLeJeu)
					{
						if (animal.GetComponent<Seek>() != null) 
						{								
							bDejaSeek = true;					
						}
					}
					
					if( AnimalDroitInstance.GetComponent<Seek>() == null && !bDejaSeek)
					{
						AnimalDroitInstance.AddComponent<Seek>();
					}
				}
			}
			else
			{
				ControlAnimalDroit.DansBoxBas = true;
				ControlAnimalDroit.DansBoxHaut = false;
				AnimalDroitInstance = Instantiate(AnimalDroit, SpawnGauchePos, Quaternion.identity) as GameObject;
				
				if(Random.Range(0,randSeekentreUnEt) == 1)
				{
					bDejaSeek = false;
					GameObject[] AnimalToutLeJeu = GameObject.FindGameObjectsWithTag("HorsEnclos");
					foreach (GameObject animal in AnimalToutLeJeu)
					{
						if (animal.GetComponent<Seek>() != null) 
						{								
							bDejaSeek = true;					
						}
					}
					
					if( AnimalDroitInstance.GetComponent<Seek>() == null && !bDejaSeek)
					{
						AnimalDroitInstance.AddComponent<Seek>();
					}
				}
			}
			AnimalDroitInstance.tag = "HorsEnclos";
			// Numbers count up per side for the object's lifetime, giving AnimalDroit0,
			// AnimalDroit1 and so on.
			AnimalDroitInstance.name = "AnimalDroit" + NumeroAnimalDroit;
			NumeroAnimalDroit++;
		}	
		else
		{
			// Mirrors the right-side branch for left-side animals.
			ControlAnimalGauche = (ControlAnimal)	AnimalGauche.GetComponent(typeof(ControlAnimal));
			int boxadecidir = Random.Range(0,2);		
					
			if(boxadecidir == 0)	
			{
				ControlAnimalGauche.DansBoxBas = false;
				ControlAnimalGauche.DansBoxHaut = true;	
				AnimalGaucheInstance = Instantiate(AnimalGauche, SpawnDroitPos, Quaternion.identity) as GameObject;	
				
				if(Random.Range(0,randSeekentreUnEt) == 1)
				{
					bDejaSeek = false;
					GameObject[] AnimalToutLeJeu = GameObject.FindGameObjectsWithTag("HorsEnclos");
					foreach (GameObject animal in AnimalToutLeJeu)
					{
						if (animal.GetComponent<Seek>() != null) 
						{	
							bDejaSeek = true;					
						}
					}
					
					if( AnimalGaucheInstance.GetComponent<Seek>() == null && !bDejaSeek)
					{
						AnimalGaucheInstance.AddComponent<Seek>();
					}
				}
			}
			else
			{
				ControlAnimalGauche.DansBoxBas = true;
				ControlAnimalGauche.DansBoxHaut = false;
				AnimalGaucheInstance = Instantiate(AnimalGauche, SpawnGauchePos, Quaternion.identity) as GameObject;
				
				if(Random.Range(0,randSeekentreUnEt) == 1)
				{
					bDejaSeek = false;
					GameObject[] AnimalToutLeJeu = GameObject.FindGameObjectsWithTag("HorsEnclos");
					foreach (GameObject animal in AnimalToutLeJeu)
					{
						if (animal.GetComponent<Seek>() != null) 
						{								
							bDejaSeek = true;					
						}
					}	
					if( AnimalGaucheInstance.GetComponent<Seek>() == null && !bDejaSeek)
					{
						AnimalGaucheInstance.AddComponent<Seek>();
					}
				}
			}	
			AnimalGaucheInstance.tag = "HorsEnclos";
			AnimalGaucheInstance.name = "AnimalGauche" + NumeroAnimalGauche;	
			NumeroAnimalGauche++;
		}
	}
}
