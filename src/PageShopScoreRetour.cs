using UnityEngine;

public class PageShopScoreRetour : MonoBehaviour {
	
	private GameObject goPageShop;		//Recupere le gameobject du Shop
	public GameObject scoreAdd;			//Recupere le gameobject du score defilant et le réactive, bien qu'il soit en overlay
	public SpriteRenderer[] goMedaille;	//Recupere le gameobject des medailles et les réactive
	public BoxCollider boxNextButton;	//Recupere le bouton qui nous envoi au level suivant
	
	void Start () {
		goPageShop = GameObject.Find("PageShop");			//Recupere le shop depuis la scene courante
	}
	
	void OnMouseUpAsButton()					//Clic souris
	{
		GameObject[] Tab = GameObject.FindGameObjectsWithTag("BoutonAcceuil");
		
		foreach(GameObject Go in Tab){			//Activate tous les boutons de la page du Score
				if(Go.GetComponent<BoxCollider>()!=null){
					Go.GetComponent<BoxCollider>().enabled = true;
				}
				if(Go.GetComponent<ActiveButton>()){
					Go.GetComponent<ActiveButton>().Activate=true;
				}
		}
		if(PageShopScore.instance && !PageShopScore.instance.bBoxNextButtonActive){
			boxNextButton.enabled = false;
		}
		foreach(SpriteRenderer go in goMedaille){	//Reactive les medailles
			go.enabled = true;
		}
		
		GameObject laGoEcritureClickSuiv = GameObject.Find("BoutonFindePartie_03");
		if(laGoEcritureClickSuiv){
			laGoEcritureClickSuiv.GetComponent<BoxCollider>().enabled = false;
		}
		
		goPageShop.SetActive(false);			//Desactives le shop
		this.gameObject.SetActive(false);		//desactive le bouton retour
		scoreAdd.guiText.enabled = true;		//reactive le score defilant
	}
	void OnClick()								//Clic souris
	{
		GameObject[] Tab = GameObject.FindGameObjectsWithTag("BoutonAcceuil");
		
		foreach(GameObject Go in Tab){			//Activate tous les boutons de la page du Score
				if(Go.GetComponent<BoxCollider>()!=null){
					Go.GetComponent<BoxCollider>().enabled = true;
				}
				if(Go.GetComponent<ActiveButton>()){
					Go.GetComponent<ActiveButton>().Activate=true;
				}
		}
		if(PageShopScore.instance && !PageShopScore.instance.bBoxNextButtonActive){
			boxNextButton.enabled = false;
		}
		foreach(SpriteRenderer go in goMedaille){	//Reactive les medailles
			go.enabled = true;
		}
		GameObject laGoEcritureClickSuiv = GameObject.Find("BoutonFindePartie_03");
		if(laGoEcritureClickSuiv){
			laGoEcritureClickSuiv.GetComponent<BoxCollider>().enabled = false;
		}
		
		goPageShop.SetActive(false);			//Desactives le shop
		this.gameObject.SetActive(false);		//desactive le bouton retour
		scoreAdd.guiText.enabled = true;		//reactive le score defilant
	}
}
