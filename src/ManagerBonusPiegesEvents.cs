/*
 * Spawns copies of Prefab_ at random x, y points inside this object's BoxCollider bounds, once per
 * random delay between RandomTimerEntre and Et seconds. Prefab_'s own transform holds the trial
 * point, which is rolled again until it sits clear of every Events-tagged object. Most managers
 * spawn only when fewer than three events exist, none is a Piege or Flaque, no Tourbillon clone is
 * present and over a second has passed since any manager last spawned. The manager named
 * ManagerCaisseSoins instead needs a loose Seek animal and no crate. Calling Start again re-arms
 * the timer and the trial point.
 */
using UnityEngine;

public class ManagerBonusPiegesEvents : MonoBehaviour {
	private float				BoundsMinX, BoundsMinY, BoundsMaxX, BoundsMaxY;
	public  float				RandomTimerEntre, Et;
	private float				TimerPop = 20;
	float				TimeFix;
	public  GameObject			Prefab_;
	string						SceneName;

	float						posX, posY;
	Vector3						pos;

	/// <summary>
	/// Static, so the one-second gap is shared by every manager in the scene.
	/// </summary>
	static float				StaticTime;

	void Awake()
	{
		BoundsMinX = gameObject.GetComponent<BoxCollider>().bounds.min.x;
		BoundsMinY = gameObject.GetComponent<BoxCollider>().bounds.min.y;
		BoundsMaxX = gameObject.GetComponent<BoxCollider>().bounds.max.x;
		BoundsMaxY = gameObject.GetComponent<BoxCollider>().bounds.max.y;

		StaticTime = Time.fixedTime;
	}
	
	void Start()
	{
		TimeFix = Time.fixedTime;
		TimerPop = Random.Range(RandomTimerEntre, Et);

		posX		= Random.Range(BoundsMinX, BoundsMaxX);
		posY		= Random.Range(BoundsMinY, BoundsMaxY);
		pos.x		= posX;
		pos.y		= posY;
		pos.z		= 0;
		Prefab_.transform.position = pos;

		SceneName = Application.loadedLevelName;
	}
	
	void Update()
	{
		if(Time.fixedTime > TimeFix + TimerPop)
		{
			GameObject[] goTab = GameObject.FindGameObjectsWithTag("Events");
			foreach(GameObject go in goTab)
			{
				if(SceneName == "World6Jungle")
				{
					if(go.collider && Prefab_.collider)
					{
						while(Vector3.Distance(Prefab_.collider.transform.position, go.collider.transform.position) < 1f)
						{
							posX		= Random.Range(BoundsMinX, BoundsMaxX);
							posY		= Random.Range(BoundsMinY, BoundsMaxY);
							pos.x		= posX;
							pos.y		= posY;
							pos.z		= 0;
							Prefab_.transform.position = pos;
						}
					}
				}
				else if(go.collider && Prefab_.collider)
				{
					// Outside World6Jungle a point is rejected if the bounds overlap or the
					// centers are under one unit apart; in the jungle only the distance counts.
					while(Prefab_.collider.bounds.Intersects(go.collider.bounds) || Vector3.Distance(Prefab_.collider.transform.position, go.collider.transform.position) < 1f)
					{
						posX		= Random.Range(BoundsMinX, BoundsMaxX);
						posY		= Random.Range(BoundsMinY, BoundsMaxY);
						pos.x		= posX;
						pos.y		= posY;
						pos.z		= 0;
						Prefab_.transform.position = pos;
					}
				}
			}

			if(gameObject.name != "ManagerCaisseSoins")
			{

				GameObject go = null;
				int IntNbPiege = 0;
				foreach(GameObject goEvent in goTab)
				{
					if(goEvent.name.Length > 5)
					{
						if(goEvent.name.Substring(0, 5) == "Piege" || goEvent.name.Substring(0, 6) == "Flaque")
							IntNbPiege ++;
					}
				}

				// Example: a last spawn at fixedTime 30 with the current time at 31.5 gives 30 -
				// 31.5 = -1.5, which is below -1, so a spawn is allowed.
				if(goTab.Length < 3 && !GameObject.Find("Tourbillon(Clone)") && StaticTime - Time.fixedTime < -1 && IntNbPiege == 0)
				{
					go = Instantiate(Prefab_, pos, Quaternion.identity) as GameObject;

					StaticTime = Time.fixedTime;
					// In the jungle, a point within 2.3 units of the origin puts the copy under
					// MondeRuinesRond at half scale.
					if(SceneName == "World6Jungle" && go && Vector3.Distance(Prefab_.collider.transform.position, Vector3.zero) < 2.3f)
					{
						go.transform.parent = GameObject.Find("MondeRuinesRond").transform;
						go.transform.localScale /= 2;
					}					
					IntNbPiege = 0;
				}
			}

			else

			{
				bool IsPieOntSeek = false;
				bool IsBoxDropInscene = false;

				foreach(GameObject go in GameObject.FindGameObjectsWithTag("HorsEnclos"))
				{
					if(go.GetComponent<Seek>())
						IsPieOntSeek = true;
				}

				// Returning here skips the Start call, so the timer stays expired and this check
				// repeats every frame until a sick animal appears.
				if(!IsPieOntSeek)
					return;

				foreach(GameObject go in goTab)
				{
					if(go.name.Length > 6)
					{
						if(go.name.Substring(0, 6) == "Caisse")
						{
							IsBoxDropInscene = true;
							Debug.Log("Caisse");

						}
					}
				}
				
				if(IsPieOntSeek && IsBoxDropInscene == false)
				{
					Instantiate(Prefab_, pos, Quaternion.identity);
				}
				IsBoxDropInscene = false;
			}
			Start();
		}
	}
}
