/*
 * Drives one of three speed buttons, identified by the GameObject name "1", "2" or "3". Start
 * highlights the button that matches the saved Speed preference and refreshes the linked Locked,
 * Medaille and WorldScoreGlobal components. It also locks buttons 2 and 3 until a first-world
 * classic score beats the bronze threshold for the current speed. OnClick saves the new speed,
 * switches which button animates, starts the fade on the object named Fade, and refreshes the same
 * components and SpriteMode.
 */
using UnityEngine;

public class ChoixSpeed : MonoBehaviour 
{

	public Sprite SLocked;
	public Sprite SUnlocked;
	public ParticleSystem Particles;

	public Animator AnimBouton1;
	public Animator AnimBouton2;
	public Animator AnimBouton3;

	public Locked[] ChangeLocked;
	public Medaille[] ChangeMedaille;
	public WorldScoreGlobal[] ChangeScore;

	/// <summary>
	/// All three animators start disabled so that only the one chosen in Start or OnClick plays.
	/// </summary>
	private void Awake ()
	{
		AnimBouton1.enabled = false;
		AnimBouton2.enabled = false;
		AnimBouton3.enabled = false;
	}

	void Start()
	{
		if(this.gameObject.name == "2")
		{
			if(PlayerPrefs.GetInt("Speed") == 2)
			{
				AnimBouton2.enabled = true;

				foreach (Locked L in ChangeLocked) 
				{
					L.Refresh();
				}
				foreach(Medaille M in ChangeMedaille)
				{
					M.Refresh();
				}
				foreach (WorldScoreGlobal S in ChangeScore) 
				{
					S.Refresh();
				}
			}
			// Button 2 unlocks when the level 1 score beats the classic bronze value for the
			// current speed, e.g. Speed 1 compares against ValueMedailleBronzeClassic1; a tie
			// keeps it locked because the test is strictly greater.
			if(PlayerPrefs.GetInt("ScoreWorld1VacheClassic1") > PlayerPrefs.GetInt("ValueMedailleBronzeClassic" + PlayerPrefs.GetInt("Speed")))
			{
				this.GetComponent<BoxCollider>().enabled = true;
				this.GetComponent<SpriteRenderer>().sprite = SUnlocked;
			}
			else
			{
				this.GetComponent<BoxCollider>().enabled = false;
				this.GetComponent<SpriteRenderer>().sprite = SLocked;
			}
		}
		else if(this.gameObject.name == "3")
		{
			if(PlayerPrefs.GetInt("Speed") == 3)
			{
				AnimBouton3.enabled = true;	
				foreach (Locked L in ChangeLocked) 
				{
					L.Refresh();
				}
				foreach(Medaille M in ChangeMedaille)
				{
					M.Refresh();
				}
				foreach (WorldScoreGlobal S in ChangeScore) 
				{
					S.Refresh();
				}
			}
			// Button 3 uses the level 2 score against the same threshold.
			if(PlayerPrefs.GetInt("ScoreWorld1VacheClassic2") > PlayerPrefs.GetInt("ValueMedailleBronzeClassic" + PlayerPrefs.GetInt("Speed")))
			{
				this.GetComponent<BoxCollider>().enabled = true;
				this.GetComponent<SpriteRenderer>().sprite = SUnlocked;
			}
			else
			{
				this.GetComponent<BoxCollider>().enabled = false;
				this.GetComponent<SpriteRenderer>().sprite = SLocked;
			}
		}
		else
		{
			if(PlayerPrefs.GetInt("Speed") == 1)
			{
				AnimBouton1.enabled = true;
				foreach (Locked L in ChangeLocked) 
				{
					L.Refresh();
				}
				foreach(Medaille M in ChangeMedaille)
				{
					M.Refresh();
				}
				foreach (WorldScoreGlobal S in ChangeScore) 
				{
					S.Refresh();
				}
			}

			Particles.transform.position = this.gameObject.transform.position;
		}
	}

	void OnClick()
	{

			// Clicking the speed that is already selected does nothing; the name must parse as an
			// integer, or int.Parse throws.
			if(PlayerPrefs.GetInt("Speed") != int.Parse(this.gameObject.name))
			{
			AnimBouton1.enabled = false;
			AnimBouton2.enabled = false;
			AnimBouton3.enabled = false;

			if(int.Parse(this.gameObject.name) == 1)
			{
				AnimBouton1.enabled = true;
			}
			else if(int.Parse(this.gameObject.name) == 2)
			{
				AnimBouton2.enabled = true;
			}
			else
			{
				AnimBouton3.enabled = true;
			}

			if(GameObject.Find("Fade"))
			{
				GameObject.Find("Fade").GetComponent<ChangementSpeed>().StartFondu();
			}
			
			// Saved before the refreshes, because Locked.Refresh rereads Speed from PlayerPrefs.
			PlayerPrefs.SetInt("Speed",  int.Parse(this.gameObject.name));
			Particles.transform.position = this.gameObject.transform.position;
			foreach (Locked L in ChangeLocked) 
			{
				L.Refresh();
			}
			foreach(Medaille M in ChangeMedaille)
			{
				M.Refresh();
			}
			foreach (WorldScoreGlobal S in ChangeScore) 
			{
				S.Refresh();
			}
			SpriteMode.instance.ChangeSprite(int.Parse(this.gameObject.name));
		}

	}
}
