/*
 * Spins the object around z by VitesseRotation degrees each frame. It carries trigger colliders
 * along by parenting them to itself while they stay inside, and unparents them on exit.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    private Vector3 vRotation;
    public float VitesseRotation = 2;

    void Start()
    {
        vRotation = new Vector3(0, 0, VitesseRotation);
    }

    void Update()
    {
        gameObject.transform.Rotate(vRotation);
    }

    void OnTriggerStay(Collider other)
    {
        if (other.isTrigger)
        {
            // Objects named Animal followed by more characters are carried only while not picked.
            // Names not starting with An are always carried.
            if (other.gameObject.name.Length > 6 && other.gameObject.name.Substring(0, 6) == "Animal" && other.gameObject.GetComponent<ControlAnimal>().Picked == false)
            {
                other.gameObject.transform.parent = transform;
            }
            if (other.gameObject.name.Substring(0, 2) != "An")
            {
                other.gameObject.transform.parent = transform;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.isTrigger)
        {
            other.gameObject.transform.parent = null;
        }
    }
}
