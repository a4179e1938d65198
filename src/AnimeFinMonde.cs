/*
 * Ends a level. It sits disabled on ManagerAnimation, but Awake still runs at the level's start:
 * it sets the static instance, finds the ScoreCurrent text and switches the music manager to its
 * game track. A fail (wrong pen, sick animal, eagle) or an explosion (neglected animal) sets the
 * flags, enables this component and calls Start. Start acts once: it sets flagstop, stops every
 * animal and the spawner, sets off the explosion of the animals of the flagged pen (or of the
 * loose animals after an explosion) and, two seconds later, brings the score screen, whose
 * MenuScore counts the level's score.
 */
using UnityEngine;
using System.Collections;

public class AnimeFinMonde : MonoBehaviour {

	public static AnimeFinMonde instance;
	public GameObject goCurrentScore;			//Le text ScoreCurrent du niveau
	public GameObject PrefabMenuScore;			//Prefab du menu de score a charger en fin de niveau

	public bool flagFail;
	public bool flagExplose;
	public bool flagExploseHorsEnclos;
	public bool flagDetruitEnclosGauche;
	public bool flagDetruitEnclosDroit;
	public bool flagstop;						//Le niveau est arrete

	private bool bDejaFini = false;				//Start n'agit qu'une fois

	/// <summary>
	/// The level's score as the ScoreCurrent text shows it. ScoreAnimal keeps the score in that
	/// text (parse, add, write back), so this reads the same text.
	/// </summary>
	public int totalScoreLevel
	{
		get { return int.Parse(goCurrentScore.guiText.text); }
	}

	void Awake()
	{
		instance = this;
		goCurrentScore = GameObject.Find("ScoreCurrent");

		// Debut du niveau : la musique passe sur la piste du jeu
		if (GameObject.Find("MusicGlobal"))
		{
			GameObject.Find("MusicGlobal").GetComponent<Music>().isInGame = true;
		}
	}

	/// <summary>
	/// Called by the callers right after they enable this component, and again by Unity once it
	/// is enabled; only the first call with a fail or explosion flag set does anything.
	/// </summary>
	public void Start()
	{
		if (bDejaFini || (!flagFail && !flagExplose))
			return;
		bDejaFini = true;

		flagstop = true;
		StopMove();

		GameObject.Find("SpawnManager").GetComponent<SpawnManager>().enabled = false;

		if (flagDetruitEnclosGauche)
			Explose("EnclosGauche");
		if (flagDetruitEnclosDroit)
			Explose("EnclosDroit");
		if (flagExploseHorsEnclos)
			Explose("HorsEnclos");

		StartCoroutine(AfficheScore());
	}

	/// <summary>
	/// Every animal, whatever its tag, stops walking and can no longer be picked; a held one is
	/// no longer held, so letting it go does not set it walking.
	/// </summary>
	public void StopMove()
	{
		string[] Tags = { "HorsEnclos", "EnclosGauche", "EnclosDroit" };
		foreach (string Tag in Tags)
		{
			GameObject[] Animaux = GameObject.FindGameObjectsWithTag(Tag);
			foreach (GameObject go in Animaux)
			{
				ControlAnimal Script = go.GetComponent<ControlAnimal>();
				Script.IsMoving = false;
				Script.CanPick = false;
				Script.Picked = false;
			}
		}
	}

	void Explose(string Tag)
	{
		GameObject[] Animaux = GameObject.FindGameObjectsWithTag(Tag);
		foreach (GameObject go in Animaux)
		{
			go.GetComponent<Animator>().SetTrigger("Explose");
		}
	}

	IEnumerator AfficheScore()
	{
		yield return new WaitForSeconds(2f);			//On laisse les animaux exploser
		Instantiate(PrefabMenuScore);					//Le MenuScore compte le score du niveau
	}
}
