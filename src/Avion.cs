/*
 * A plane appears at the position and rotation of one of six named points, flies along its local
 * down axis and is destroyed after 4 seconds. Any unpicked object whose name starts with "Animal"
 * that it touches is destroyed, and a minus-ten score prefab is spawned in its place. One click on
 * the plane turns it 180 degrees.
 */
using UnityEngine;

public class Avion : MonoBehaviour {

    public float Speed = 5.0f;
    private GameObject[] PointDeDepart;
    private int iPointDeDepart;
    private bool bRetour;

	void Awake () 
    {
        // Index 0 to 5 corresponds to Point1 to Point6.
        PointDeDepart = new GameObject[6];
        PointDeDepart[0] = GameObject.Find("Point1");
        PointDeDepart[1] = GameObject.Find("Point2");
        PointDeDepart[2] = GameObject.Find("Point3");
        PointDeDepart[3] = GameObject.Find("Point4");
        PointDeDepart[4] = GameObject.Find("Point5");
        PointDeDepart[5] = GameObject.Find("Point6");
	}

    void Start()
    {
        bRetour = false;
        Destroy(gameObject, 4.0f);
        // The integer Range excludes Length, so the index runs from 0 to 5.
        iPointDeDepart = Random.Range(0, PointDeDepart.Length);
        transform.position = PointDeDepart[iPointDeDepart].transform.position;
        transform.rotation = PointDeDepart[iPointDeDepart].transform.rotation;
    }
	
	void Update () 
    {
        transform.Translate(Vector3.down * Speed * Time.deltaTime);
        if (Input.GetMouseButtonDown(0) && bRetour == false)		// Mouse down
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) &&
            hit.rigidbody == GetComponent<SphereCollider>().rigidbody)
            {
               transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z + 180.0f);
               // After the first turn, further clicks are ignored.
               bRetour = true;
            }
        }
	}

    void OnTriggerEnter(Collider other) 
    {
        // There is no carry state here, so every qualifying contact removes the animal.
        if (other.gameObject.name.Length > 6 && other.gameObject.name.Substring(0, 6) == "Animal" && other.gameObject.GetComponent<ControlAnimal>().Picked == false)
        {
            other.gameObject.transform.position = gameObject.transform.position;
            Drop(other.gameObject);
        }
    }

	void Drop(GameObject go)
	{
        ControlAnimal Script = go.GetComponent<ControlAnimal>();
        if (Script != null)
		{
			Script.IsMoving = false;
			Script.CanPick = false;
			Script.flagAdetruire = true;
            // The score prefab comes from the animal's own ControlAnimal and is spawned at its
            // position before the animal is destroyed.
            Instantiate(Script.PrefabScoreAnimalMoinDix, go.transform.position, Quaternion.identity);
            Destroy(go);
        }
	}
}
