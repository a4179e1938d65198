using UnityEngine;

public class Fondu : MonoBehaviour 
{
	private float timer=0f;
	private bool isApparition=true;
	public float duree = 1.0f;
	SpriteRenderer sprite;
	// Use this for initialization
	void Awake () 
	{
		sprite = gameObject.GetComponent<SpriteRenderer> ();
		sprite.enabled = true;
		sprite.color = new Color (1, 1, 1, 0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isApparition) 
		{
			Apparition();
		} 
		else 
		{
			Disparition();
		}
	}
	void Start () 
	{
		timer = 0;
	}
	void Apparition()
	{
		if (sprite.color.a<1) 
		{
			timer += Time.deltaTime / duree;
			sprite.color = new Color(1,1,1,timer);
		}
		else
		{
			timer = 1;
			isApparition = false;
		}
	}
	void Disparition()
	{
		if (sprite.color.a>0) 
		{
			timer -= Time.deltaTime / duree;
			sprite.color = new Color(1,1,1,timer);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
}
