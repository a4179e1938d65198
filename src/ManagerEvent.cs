/*
 * Spawns a prefab after a random delay, then calls Start again to rearm, so spawns repeat for as
 * long as this object lives. A prefab named Requin appears at a random point inside this object's
 * BoxCollider bounds. Any other prefab appears at its own position, and only while no object named
 * Requin is in the scene.
 */
using UnityEngine;


public class ManagerEvent : MonoBehaviour {
	
	public GameObject Prefab_Event;
	public float RandomTimerEntre = 20f;
	public float Et= 30f;
	
	private float  TimeFix;
	private float  TimerPop;
	float BoundsMinX;
	float BoundsMinY;
	float BoundsMaxX;
	float BoundsMaxY;
	float posX;
	float posY;

	void Awake()
	{
		if (Prefab_Event.name == "Requin") 
		{
			BoundsMinX = gameObject.GetComponent<BoxCollider>().bounds.min.x;
			BoundsMinY = gameObject.GetComponent<BoxCollider>().bounds.min.y;
			BoundsMaxX = gameObject.GetComponent<BoxCollider>().bounds.max.x;
			BoundsMaxY = gameObject.GetComponent<BoxCollider>().bounds.max.y;
		}
	}
	// Use this for initialization
	void Start () 
	{
		TimeFix = Time.fixedTime;
		// With the defaults, the float range gives a delay from 20 to 30 seconds, measured from
		// TimeFix.
		TimerPop = Random.Range (RandomTimerEntre, Et);

		posX = Random.Range (BoundsMinX, BoundsMaxX);
		posY = Random.Range (BoundsMinY, BoundsMaxY);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Time.fixedTime > TimeFix + TimerPop)
		{
			if (Prefab_Event.name == "Requin") 
			{				
				Instantiate (Prefab_Event, new Vector3 (posX, posY, 0.0f), Quaternion.identity);
			} 
			else if (!GameObject.Find("Requin(Clone)")) 
			{
				Instantiate (Prefab_Event);
			}
			Start ();
		}
	}
}
