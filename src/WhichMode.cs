/*
 * Keeps the object only when its flag matches the saved Mode, Classic or Fun, and destroys it in
 * Awake otherwise.
 */
using UnityEngine;

public class WhichMode : MonoBehaviour {
	public bool isClassicMode;
	public bool isFunMode;
	
	private void Awake(){
		if(isClassicMode && PlayerPrefs.GetString("Mode")=="Classic"){
		}else if(isFunMode && PlayerPrefs.GetString("Mode")=="Fun"){
		}else{
			Destroy(gameObject);
		}
	}
}
