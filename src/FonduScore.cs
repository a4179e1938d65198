/*
 * Fades a sprite in after half a second. The sprite is greyed when isGrise stays true, which
 * depends on how the saved score for this level and mode compares with a threshold held in
 * preferences.
 */
using UnityEngine;
using System.Collections;

public class FonduScore : MonoBehaviour {

	public float duree = 1f;

	private float timer;
	private SpriteRenderer sprite;
	/// <summary>
	/// Start only ever clears this flag when the score meets the threshold, so its starting value
	/// comes from the inspector.
	/// </summary>
	public bool isGrise;

	private string Mode;
	private int iScoreTotal;
	private int ValueSpeed;

// Use this for initialization
	void Start () 
	{
		Mode = PlayerPrefs.GetString ("Mode");
		// The key joins level name, mode and speed, as the score screen saves it; for example, scene
		// "Level2" in "Classic" mode at speed 1 reads "ScoreLevel2Classic1".
		iScoreTotal = PlayerPrefs.GetInt ("Score" + Application.loadedLevelName + Mode + PlayerPrefs.GetInt("Speed"));
		ValueSpeed = PlayerPrefs.GetInt("Speed");
		
		sprite = gameObject.GetComponent<SpriteRenderer> ();
		sprite.enabled = true;
		sprite.color = new Color (1, 1, 1, 0);
		// The coroutine starts before isGrise is decided, but its first 0.5 s wait means the
		// colour is chosen after Start has finished.
		StartCoroutine (FctFondu ());

		// Classic compares against a bronze threshold and Fun against a silver one, each keyed by
		// speed. Any other mode leaves isGrise unchanged.
		if (Mode == "Classic")
		{
			if (iScoreTotal >= PlayerPrefs.GetInt("ValueMedailleBronzeClassic" + ValueSpeed))
			{
				isGrise = false;
			}
		}
		else if (Mode == "Fun")
		{
			if (iScoreTotal >= PlayerPrefs.GetInt("ValueMedailleArgentFun" + ValueSpeed))
			{
				isGrise = false;
			}
		}
	}
	
	IEnumerator FctFondu()
	{
		yield return new WaitForSeconds (0.5f); //temps d'attente avant que le fondu démarre (en secondes)
		timer = 0;

		while (sprite.color.a < 1)
		{
			timer += Time.deltaTime;
			if (!isGrise)
			{
				sprite.color = new Color (1, 1, 1, timer);
			}
			else
			{
				// Greyed sprites fade in at half brightness.
				sprite.color = new Color (0.5f, 0.5f, 0.5f, timer);
			}
			yield return new WaitForSeconds (duree / 50);
		}
	}
}
