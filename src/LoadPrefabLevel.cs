/*
 * Each OnClick call creates a new copy of PrefabLevel.
 */
using UnityEngine;

public class LoadPrefabLevel : MonoBehaviour {
	
	public GameObject PrefabLevel;
	
	void OnClick()
	{
		Instantiate(PrefabLevel);
	}
}
