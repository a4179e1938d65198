using UnityEngine;

public class Zoom : MonoBehaviour {
	private Vector3 taille;
	private bool MouseOver;

	//Choix de la vitesse du zoom
	public float VitesseZoom;

	//Taille Maximun du zoom
	public float ScaleUp=1.2f;
	
	void Start()
	{
		//Calcul de la taille du zoom selon l'échelle choisie
		taille = new Vector3(VitesseZoom / 100, VitesseZoom / 100, VitesseZoom / 100); 
	}
	
	void OnMouseOver()
	{
		if (Input.touchCount > 0 )  
		{
			//Si la taille de l'objet est inférieur a la taille maximun 
			if( gameObject.transform.localScale.x < ScaleUp){  
				//L'objet est Zoomer
				gameObject.transform.localScale = gameObject.transform.localScale + taille;
			}
			MouseOver = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//Si l'on est pas sur l'objet et que l'objet n'est pas a sa taille normal 
		if(!MouseOver){ 
			if( gameObject.transform.localScale.x > 1){
				//L'objet revient a sa taille normal en fonction de l'échelle d'origine
				gameObject.transform.localScale = gameObject.transform.localScale - taille; 
			}
		}
		
		//La souris n'est plus au dessus de l'objet
		MouseOver = false; 
	}
}
