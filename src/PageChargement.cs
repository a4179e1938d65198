/*
 * Shows a loading-screen picture. Awake shows the first sprite in ListSprite, and
 * LoadPageChargement switches to the sprite whose name matches. If nothing matches, the current
 * sprite stays; if several match, the last one wins.
 */
using UnityEngine;

public class PageChargement : MonoBehaviour
{
    private SpriteRenderer SpriteActu;
	public static PageChargement instance;


	public System.Collections.Generic.List<Sprite> ListSprite = new System.Collections.Generic.List<Sprite>();
    // Use this for initialization
    void Awake()
    {
        SpriteActu = gameObject.GetComponent<SpriteRenderer>();
        // ListSprite needs at least one entry before Awake runs.
        SpriteActu.sprite = ListSprite[0];

	}
    void Start()
    {

   

    }
	public void LoadPageChargement(string _name){
		
		foreach(var item in ListSprite){
			if(item && item.name == _name)
				SpriteActu.sprite =item;
		}

	}
}
