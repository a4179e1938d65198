/*
 * Enables BoxClassic and destroys this blocking object once MedailleWorld1VacheFun1 is at least 1.
 */
using UnityEngine;

public class LockedDifficulty : MonoBehaviour {


	public BoxCollider BoxClassic;
	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("MedailleWorld1VacheFun1") >= 1)
		{
			BoxClassic.enabled = true;
			Destroy(this.gameObject);
		}
	
	}
}
