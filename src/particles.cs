/*
 * Sets the particle renderer's sorting layer and order at start, so the particles draw at a chosen
 * depth among sprites.
 */
using UnityEngine;

public class particles : MonoBehaviour {
	public int LayerOrder;
	public string LayerName = "Score";
	
	void Start () {
		particleSystem.renderer.sortingLayerID = 2;
		particleSystem.renderer.sortingLayerName = LayerName;
		particleSystem.renderer.sortingOrder = LayerOrder;
	}
}
