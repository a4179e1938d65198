/*
 * Clicking stores this object's Mode string under the Mode preference key, which Locked reads in
 * Awake.
 */
using UnityEngine;

public class ChoixMode : MonoBehaviour 
{
	public string Mode= "Mode"; 

	void OnMouseUpAsButton()
	{
		PlayerPrefs.SetString("Mode",Mode);
	}
}
