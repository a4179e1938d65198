/*
 * In Warrior mode, tints this object's sprite at Start: a fixed bluish tint in the World7Ferme
 * scene, and an even grey elsewhere.
 */
using UnityEngine;

public class DesaturationWarrior : MonoBehaviour {
	private Color InitColor;
	public float Desaturation = 0.7f;
	// Use this for initialization
	void Start () {
		// Does nothing outside Warrior mode or when the object has no SpriteRenderer.
		if (PlayerPrefs.GetString ("Mode") == ("Warrior") && gameObject.GetComponent<SpriteRenderer>()) {
            if (Application.loadedLevelName == "World7Ferme")
            {
                this.GetComponent<SpriteRenderer>().color = new Color(0.55f, 0.7f, 0.78f, 1.0f);
            }
            else
            {
                // Equal RGB values scale each channel; 0.7 darkens the sprite to 70% with no
                // change in hue.
                gameObject.GetComponent<SpriteRenderer>().color = new Color(Desaturation, Desaturation, Desaturation, 1.0f);
            }
		}
	}
}
