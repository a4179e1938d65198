/*
 * Sets the particle renderer's sorting layer and order at start, so the particles draw at a chosen
 * depth among sprites.
 */
using UnityEngine;

public class particles : MonoBehaviour {
	public int LayerOrder;
	public string LayerName = "Score";
	
	void Start () {
		particleSystem.renderer.sortingLayerName = LayerName;
		particleSystem.renderer.sortingOrder = LayerOrder;
		particleSystem.renderer.sortingLayerID = 2;
	}
}
