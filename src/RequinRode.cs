/*
 * While the AnimRequin on this object is unfinished, the RequinRode sprite loses 0.01 alpha per
 * frame. Once it is finished, the sprite gains 0.02 per frame until it is back to its starting
 * alpha. Both rates are per frame, not per second.
 */
using UnityEngine;

public class RequinRode : MonoBehaviour {
	
	SpriteRenderer 	 ColorRequin;
	Color		 	ColorRequinTemp;
	AnimRequin   	 arAnimRequin;

	// Use this for initialization
	void Start () 
	{
		ColorRequin = GameObject.Find("RequinRode").GetComponent<SpriteRenderer>();
		ColorRequinTemp = ColorRequin.color;
		arAnimRequin = GetComponent<AnimRequin> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(ColorRequin)
		{
			if (!arAnimRequin.AnimFini)
			{
				ColorRequin.color-= new Color(0,0,0,0.01f);
			}
			else 
			{
				if (ColorRequin.color.a < ColorRequinTemp.a )
				{
					ColorRequin.color+= new Color(0,0,0,0.02f);
				}
			}
		}
	}
}
