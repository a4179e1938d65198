/*
 * Puts this object's mesh on the "Score" sorting layer at start.
 */
using UnityEngine;

public class PositionScore : MonoBehaviour {
	
	void Start () {
		this.GetComponent<MeshRenderer>().sortingLayerName = "Score";
	}
}
