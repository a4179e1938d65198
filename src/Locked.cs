/*
 * Shows a lock sprite over a level and disables the collider two levels up until the stored score
 * for Monde, mode and speed reaches the bronze threshold. Mode and Speed are read once in Awake;
 * Refresh rereads only Speed, so the mode stays fixed for this instance.
 */
using UnityEngine;

public class Locked : MonoBehaviour 
{

	public string Monde = "ScoreMonde";
	/// <summary>
	/// Overwritten by each Locked that wakes, so it holds the last one.
	/// </summary>
	public static Locked instance;
	public string MedailleMini = "Bronze";


	private string Mode;
	private int Speed;
	
	void Awake()
	{
		instance = this;
		Mode = PlayerPrefs.GetString("Mode");
		Speed = PlayerPrefs.GetInt("Speed");
	}

	void Start () 
	{
		// Keys are built by concatenation, e.g. Monde ScoreMonde, Mode Classic and Speed 2 give
		// ScoreMondeClassic2, compared with ValueMedailleBronzeClassic2; an equal score unlocks.
		if(PlayerPrefs.GetInt(Monde + Mode + Speed) >= PlayerPrefs.GetInt("ValueMedailleBronze" + Mode + Speed))
		{
			this.GetComponent<SpriteRenderer>().enabled = false;
			this.gameObject.transform.parent.parent.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			this.GetComponent<SpriteRenderer>().enabled = true;
			this.gameObject.transform.parent.parent.GetComponent<BoxCollider>().enabled = false;
		}
	}

	public void Refresh()
	{
		Speed = PlayerPrefs.GetInt("Speed");
		if(PlayerPrefs.GetInt(Monde + Mode + Speed) >= PlayerPrefs.GetInt("ValueMedailleBronze" + Mode + Speed))
		{
			this.GetComponent<SpriteRenderer>().enabled = false;
			this.gameObject.transform.parent.parent.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			this.GetComponent<SpriteRenderer>().enabled = true;
			this.gameObject.transform.parent.parent.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
