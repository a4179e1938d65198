/*
 * In Warrior mode only, sets the animal's ControlAnimal speed to vitesse and tints its sprite. The
 * tint is blue-grey in World7Ferme and plain grey in every other scene.
 */
using UnityEngine;

public class VitesseAnimauxWarrior : MonoBehaviour
{
    public float vitesse = 10;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetString("Mode") == "Warrior")
        {
            GetComponent<ControlAnimal>().Speed = vitesse;
            if (Application.loadedLevelName == "World7Ferme")
                GetComponent<SpriteRenderer>().color = new Color(0.55f, 0.7f, 0.78f, 1);
            else
                GetComponent<SpriteRenderer>().color = new Color(0.7f, 0.7f, 0.7f, 1);
        }
    }
}
