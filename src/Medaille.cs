/*
 * Picks a gold, silver or bronze sprite from saved medal values. The keys are "Medaille" plus a
 * level name, a mode and the stored Speed. With ChoixDiff false, it shows one level's medal, using
 * the scene name from a StartSceneNGUI on its grandparent and the stored mode. With ChoixDiff
 * true, it shows the tier that every level in lvls has reached in the given mode. Refresh reads
 * the single-level value again later.
 */
using UnityEngine;

public class Medaille : MonoBehaviour {
	public Sprite MedailleOr;
	public Sprite MedailleArgent;
	public Sprite MedailleBronze;

	private SpriteRenderer SpriteActu;

	public bool ChoixDiff = false;
	public string mode;
	public string[] lvls;
	private int nbrMedaille;

	void Start () {
	    nbrMedaille = 0;
		SpriteActu = GetComponent<SpriteRenderer> ();
		// Added to the key as a number; level "Lvl1", mode "Fun" and Speed 2 give
		// "MedailleLvl1Fun2".
		int DiffValue = PlayerPrefs.GetInt ("Speed");

		if(ChoixDiff == false){
			// A value of 3 or more is gold, 2 is silver and 1 is bronze; below 1 the sprite stays
			// as it is.
			if (PlayerPrefs.GetInt ("Medaille" + transform.parent.parent.GetComponent<StartSceneNGUI> ().NomScene + PlayerPrefs.GetString ("Mode")+DiffValue) >= 3) {
				SpriteActu.sprite = MedailleOr;
			} else if (PlayerPrefs.GetInt ("Medaille" + transform.parent.parent.GetComponent<StartSceneNGUI> ().NomScene + PlayerPrefs.GetString ("Mode")+DiffValue) >= 2) {
				SpriteActu.sprite = MedailleArgent;
			} else if (PlayerPrefs.GetInt ("Medaille" + transform.parent.parent.GetComponent<StartSceneNGUI> ().NomScene + PlayerPrefs.GetString ("Mode")+DiffValue) >= 1) {
				SpriteActu.sprite = MedailleBronze;
			}
		} else {
			// Three passes, where each later pass overwrites the sprite, so the highest tier all
			// levels reach wins; values 3, 2, 3 give bronze, then silver, and gold fails.
			foreach(string lvl in lvls){
				if (PlayerPrefs.GetInt ("Medaille" + lvl + mode+DiffValue) >= 1)
					nbrMedaille++;
			}
			// An empty lvls passes every check, because 0 >= 0.
			if (nbrMedaille >= lvls.Length){
				SpriteActu.sprite = MedailleBronze;
				// Marks the mode complete once every listed level has at least bronze.
				PlayerPrefs.SetInt("End"+mode,1);
			}
			nbrMedaille = 0;

			foreach(string lvl in lvls){
				if (PlayerPrefs.GetInt ("Medaille" + lvl + mode+DiffValue) >= 2)
					nbrMedaille++;
			}
			if (nbrMedaille >= lvls.Length)
				SpriteActu.sprite = MedailleArgent;
			nbrMedaille = 0;

			foreach(string lvl in lvls){
				if (PlayerPrefs.GetInt ("Medaille" + lvl + mode+DiffValue) >= 3)
					nbrMedaille++;
			}
			if (nbrMedaille >= lvls.Length)
				SpriteActu.sprite = MedailleOr;
			nbrMedaille = 0;

		}
	}

	public void Refresh(){
		int DiffValue = PlayerPrefs.GetInt ("Speed");
		if (PlayerPrefs.GetInt ("Medaille" + transform.parent.parent.GetComponent<StartSceneNGUI> ().NomScene + PlayerPrefs.GetString ("Mode")+DiffValue) >= 3) {
			SpriteActu.sprite = MedailleOr;
		} else if (PlayerPrefs.GetInt ("Medaille" + transform.parent.parent.GetComponent<StartSceneNGUI> ().NomScene + PlayerPrefs.GetString ("Mode")+DiffValue) >= 2) {
			SpriteActu.sprite = MedailleArgent;
		} else if (PlayerPrefs.GetInt ("Medaille" + transform.parent.parent.GetComponent<StartSceneNGUI> ().NomScene + PlayerPrefs.GetString ("Mode")+DiffValue) >= 1) {
			SpriteActu.sprite = MedailleBronze;
		} else if(SpriteActu){
			SpriteActu.sprite = null;
		}
	}
}
