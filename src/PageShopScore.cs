using UnityEngine;

public class PageShopScore : MonoBehaviour {
	
	private GameObject goPageShop;				//Recupere le gameobject du Shop
	private GameObject goBoutonRetour;			//Recupere le gameobject du bouton de retour à la page du Score
	public GameObject scoreAdd;					//Recupere le gameobject du score defilant et le désactives, bien qu'il soit en overlay
	public SpriteRenderer[] goMedaille;			//Recupere le gameobject des medailles et les désactives
	
	public static PageShopScore instance;
	public BoxCollider boxNextButton;			//Recupere le bouton qui nous envoi au level suivant
	public bool bBoxNextButtonActive;			//Pour savoir si le box du level suivant est actif ou pas
	
	void Start () {
		instance = this;
		
		goPageShop = GameObject.Find("PageShop");	//Recupere le shop depuis la scene courante
		goPageShop.SetActive(false);				//On le desactive au lancement

		goBoutonRetour = GameObject.Find("BoutonRetourShop"); //Recupere le boutton retour
		goBoutonRetour.SetActive(false);			//on le desactives
	}
	
	void OnMouseUpAsButton()						//Clic souris
	{
		if(boxNextButton){
			if(boxNextButton.enabled){
				bBoxNextButtonActive = true;
			}else{
				bBoxNextButtonActive = false;
			}
		}
		GameObject[] Tab = GameObject.FindGameObjectsWithTag("BoutonAcceuil");
		
		foreach(GameObject Go in Tab){				//Desactives tous les boutons de la page du Score
				if(Go.GetComponent<BoxCollider>()!=null){
					Go.GetComponent<BoxCollider>().enabled = false;
					
			}
				if(Go.GetComponent<ActiveButton>()){
					Go.GetComponent<ActiveButton>().Activate=false;
				}
		}
		foreach(SpriteRenderer go in goMedaille){	//Desactives les medailles et le score defilant
			go.enabled = false;
		}
		
		goPageShop.SetActive(true);				//Active le shop
		goBoutonRetour.SetActive(true);			//active le bouton retour
		scoreAdd.guiText.enabled = false;		//desactive le score defilant

	}
	void OnClick()									//Clic souris
	{
		if(boxNextButton){
			if(boxNextButton.enabled){
				bBoxNextButtonActive = true;
			}else{
				bBoxNextButtonActive = false;
			}
		}
		GameObject[] Tab = GameObject.FindGameObjectsWithTag("BoutonAcceuil");
		
		foreach(GameObject Go in Tab){				//Desactives tous les boutons de la page du Score
				if(Go.GetComponent<BoxCollider>()!=null){
					Go.GetComponent<BoxCollider>().enabled = false;
					
				}
				if(Go.GetComponent<ActiveButton>()){
					Go.GetComponent<ActiveButton>().Activate=false;
				}
		}
		foreach(SpriteRenderer go in goMedaille){	//Desactives les medailles et le score defilant
			go.enabled = false;
		}
		
		goPageShop.SetActive(true);				//Active le shop
		goBoutonRetour.SetActive(true);			//active le bouton retour
		scoreAdd.guiText.enabled = false;		//desactive le score defilant

	}
}
