/*
 * Restarts the level from the end-of-game screen once, after giving the final score display time
 * to finish. The first press enlarges the collider, turns off Zoom and starts a coroutine, and the
 * flag ignores later presses. The coroutine waits longer while the score is still running.
 */
using UnityEngine;
using System.Collections;

public class RestartLevelEndGame : MonoBehaviour {

	private bool bActiveRestart;

	void Start()
	{
		bActiveRestart = false;
	}

	void OnMouseUpAsButton()
	{
		if(!bActiveRestart)
		{
			bActiveRestart = true;
			GetComponent<BoxCollider>().size = new Vector3(10f, 10f, 10f);
			GetComponent<Zoom>().enabled = false;
			StartCoroutine(StartWithDelay());
		}
	}

	void OnClick()
	{
		if(!bActiveRestart)
		{
			bActiveRestart = true;
			GetComponent<BoxCollider>().size = new Vector3(10f, 10f, 10f);
			GetComponent<Zoom>().enabled = false;
			StartCoroutine(StartWithDelay());
		}
	}

	IEnumerator StartWithDelay()
	{
		// ActiveFinPartie runs before bScoreFini is read, so the wait depends on the state after
		// that call: 2.5 s if the score is not finished, 0.1 s otherwise.
		MenuScore.instance.ActiveFinPartie();

		if(!MenuScore.instance.bScoreFini)
		{
			yield return new WaitForSeconds(2.5f);
		}
		else
		{
			yield return new WaitForSeconds(0.1f);
		}

		if (Ambiance.instance)
		{
			// In Warrior mode the ambiance manager is given the scene name with "Warrior"
			// appended, but the plain scene is what gets loaded.
			if (PlayerPrefs.GetString("Mode") == "Warrior")
			{
				Ambiance.instance.ChangeScene(Application.loadedLevelName + "Warrior");
			}
			else
			{
				Ambiance.instance.ChangeScene(Application.loadedLevelName);
			}
		}
		
		Application.LoadLevel(Application.loadedLevelName);	
	}
}
