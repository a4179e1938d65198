using UnityEngine;
using System.Collections;

public class MenuScore : MonoBehaviour {
			
	private GameObject Fond;					//Recupere le Fond noir du score
	private GameObject FonduFond;				//Recupere la spiral du score
	private GameObject ScoreCurrent;			//Recupere le text du score Current
	public GameObject ScoreTotal;				//Recupere le text du score Total
	public SpriteRenderer SpriteCombo;			//Recupere le sprite du combo
	public GameObject HiScore;					//Recupere le text d'afichge du Hiscore
	
	public int iScoreCombo;						//Recupere le texte du score Combo
	public int iScoreTotal;						//Score Total disponible depuis la première recherche
	public int iScoreTotalTemp;					//Score tenmporaire de Total apres avoir ajouté le current
	public int iScoreCurrent;					//Score en cours depuis la première recherche
	
	private int ValeurReel;	
	
	private Color InitColor;	
	private Color BlueColor;	
	
	public GameObject MedailleOr; 				//Medaille Or en bas du score
	public GameObject MedailleArgent;			//Medaille Argent en bas du score
	public GameObject MedailleBronze;			//Medaille Bronze en bas du score
	private bool bMedailleBronze;				//Detection si la medaille est affiché pour ne pas la refaire apparaitre
	private bool bMedailleArgent;				//Detection si la medaille est affiché pour ne pas la refaire apparaitre
	private bool bMedailleOr;					//Detection si la medaille est affiché pour ne pas la refaire apparaitre
	
	public float TempMedaille;					//Temps d'attente entre chaque medaille lorsque le score défile

	public SpriteRenderer SpriteBoutonSuivant;	//Recupere le sprite du bouton poru aller directement au prochain level
	public BoxCollider BoxBoutonSuivant;		//Recupere le collider du bouton poru aller directement au prochain level
	public Zoom ZoomBoutonSuivant;				//Recupere le script Zoom poru aller directement au prochain level
	public AudioSource SoundBoutonSuivant;		//Recupere le son du bouton poru aller directement au prochain level

	public ActiveButton[] BoutonsMenuScore;		//Recupere les activations des boutons a la fin du menu
	
	private AudioSource BruitageScore;			//Son du score qui defile
	public AudioSource BruitageMedaille;		//Son du score qui apparait
	public GameObject GoUnlocked;				//Recupere le gameObject qui va s'afficher si un nouveau level a été deverouillé. Treobur depuis un prefabs puis en fonction du mode de jeu et du level le http va s'activer ou non

	private float ScoreTempMedaille;			//Score dont va se baser pour afficher les medailles
	private bool bSound;						//pour savoir si le son est rpesent ou non

	private float ValueMedailleBronzeClassic;	//Stock la valeur pour l'affichage de la medaille bronze pour le Classic
	private float ValueMedailleBronzeFun;		//Stock la valeur pour l'affichage de la medaille bronze pour le Fun
	private float ValueMedailleArgentClassic;	//Stock la valeur pour l'affichage de la medaille argent pour le Classic
	private float ValueMedailleArgentFun;		//Stock la valeur pour l'affichage de la medaille argent pour le Fun
	private float ValueMedailleOrClassic;		//Stock la valeur pour l'affichage de la medaille Or pour le Classic
	private float ValueMedailleOrFun;			//Stock la valeur pour l'affichage de la medaille Or pour le Fun
	private float timerTemp;					//timer temporaire pour l'animation du score

	public GameObject PrefabEndGame;			//prefabs du endgame a charger si tout est fini

	private string Mode;			
	private int Speed;

	public static MenuScore instance;			
	private ParticleSystem Particles;
	private bool bDejaJoue;
	public bool bScoreFini;

	private bool bDejaEndGame;
	
	private string NomScene;
	
	void Awake()				
	{
		bDejaEndGame = false;
		bScoreFini = false;
		instance = this;
		BruitageScore = this.GetComponent<AudioSource>();
		bMedailleBronze = false;
		bMedailleArgent = false;
		bMedailleOr = false;
		MedailleOr.SetActive(false);
		MedailleArgent.SetActive(false);
		MedailleBronze.SetActive(false);
										//désactive les medailles
		HiScore.SetActive(false);							

		InitColor = ScoreTotal.guiText.color;				//Couleur initial du fond des points (en fonction du mode de jeu)
		BlueColor = new Color(0.48235294f, 0.8156863f, 1f, 1f);				//Couleur bleu du fond des points (pour le combo)

		ScoreCurrent = GameObject.Find("ScoreCurrent");		//Recupere le gameObject du Current
		
		SpriteCombo.enabled = false;						//Active ou non le logo du combo
		GoUnlocked.SetActive(false);						//Active ou non le logo du level suivant si verouillé

		Particles = this.GetComponent<ParticleSystem>();
		
		bDejaJoue = false;
	}
	
	void Start () {
		
		NomScene=Application.loadedLevelName;				//recupere le nom de la scene actuelle

		if(PlayerPrefs.GetInt("BoutonSons") != 0){			//Detection de la présence des sons et musiques
			bSound = true;
		}
		else{
			bSound = false;
		}

		ValueMedailleBronzeClassic 					=	PlayerPrefs.GetInt("ValueMedailleBronzeClassic1");
		ValueMedailleBronzeFun 						=	PlayerPrefs.GetInt("ValueMedailleBronzeFun1");
		ValueMedailleArgentClassic 					=	PlayerPrefs.GetInt("ValueMedailleArgentClassic1");
		ValueMedailleArgentFun 						=	PlayerPrefs.GetInt("ValueMedailleArgentFun1"); 
		ValueMedailleOrClassic 						=	PlayerPrefs.GetInt("ValueMedailleOrClassic1");
		ValueMedailleOrFun 							=	PlayerPrefs.GetInt("ValueMedailleOrFun1");
		
		Mode =	PlayerPrefs.GetString("Mode");					//Recupere le nom du mode de jeu
		Speed =	PlayerPrefs.GetInt("Speed");					//Recupere la vitesse du tapis
		
		iScoreCombo   	= PlayerPrefs.GetInt("ScoreCombo");  //On recupere le score gagné lors de la partie
		
		StartCoroutine(AddCurrentScore());
		
	}
	
	IEnumerator AddCurrentScore(){
		
		iScoreCurrent = int.Parse(ScoreCurrent.guiText.text);			//On recupere le score gagné lors de la partie
		Destroy(ScoreCurrent);											//On detruit ce score car depuis le début
		
		SaveScore(iScoreCurrent + iScoreCombo, true);
		
		yield return new WaitForSeconds(2);								//On attend que le fond du score s'intercale par dessus tout
		
		GameObject[] Divers = GameObject.FindGameObjectsWithTag("Finish");	//On detruit tous les truc qui doivent disparaitre
		foreach(GameObject go in Divers){
			Destroy(go);
		}
		
		foreach(ActiveButton ab in BoutonsMenuScore){								//Pour activer le bouton restart, il faut d'abord qu'il ai remonté par dessus le fond du score
			if(ab.gameObject.name == "BoutonFindePartie_1"){						//Si on veut accelerer la phase d'apparition du score
				ab.Activate = true;													//il faut nécéssairement commenté cette série de boucles car 
			}																		//le score commence à augmenter au start du bouton Restart
		}																			//(seconde version). 
		
		yield return new WaitForSeconds(1);	
		
		while(iScoreTotal<iScoreCurrent){										//Boucle permettant l'apparition du score en partant de 0
			
			Particles.enableEmission = true;									//activation des particules
			
			if(!BruitageScore.isPlaying && bSound)								//Pour lancer le son s'il n'est pas déja présent
			{
					BruitageScore.Play();
			}
																				//selon la valeur de la color, plus on avance dans le score				
			if(iScoreCurrent<100){												//plus on cumule de point d'un seul coup
				iScoreTotal += 8;
			}
			else if(iScoreCurrent>100 && iScoreCurrent<500){						
				iScoreTotal += 24;
			}
			else{	
				iScoreTotal += iScoreCurrent/60;
			}
			
			if(iScoreTotal > iScoreCurrent){									//Pour assurer que le score ne va pas depasser
				iScoreTotal = iScoreCurrent;									//la valeur donnée dans l'enregistrement 
			}
			
			ScoreTotal.guiText.text = iScoreTotal.ToString();					//On l'affiche dans le score
			
			if(Mode == "Classic"){												//Gere l'affichage des medailles en fonction des modes de jeux
				if(iScoreTotal>=ValueMedailleBronzeClassic && bMedailleBronze == false){
					ScoreTotal.guiText.text = ValueMedailleBronzeClassic.ToString();	//On affiche le score exacte du moment de la medaille
					ActiveMedaille(MedailleBronze);									//On affiche la medaille grace à la fonction ActiveMedaille
					bMedailleBronze = true;
					yield return new WaitForSeconds(TempMedaille);
				}
				if(iScoreTotal>=ValueMedailleArgentClassic && bMedailleArgent == false){
					ScoreTotal.guiText.text = ValueMedailleArgentClassic.ToString();	
					ActiveMedaille(MedailleArgent);
					bMedailleArgent = true;
					yield return new WaitForSeconds(TempMedaille);
				}
				if(iScoreTotal>=ValueMedailleOrClassic && bMedailleOr == false){		
					ScoreTotal.guiText.text = ValueMedailleOrClassic.ToString();	
					ActiveMedaille(MedailleOr);
					bMedailleOr = true;
					yield return new WaitForSeconds(TempMedaille);
				}
			}
			else if(Mode =="Fun"){												//Idem en mode Fun
				if(iScoreTotal>=ValueMedailleBronzeFun && bMedailleBronze == false){
					ScoreTotal.guiText.text = ValueMedailleBronzeFun.ToString();	
					ActiveMedaille(MedailleBronze);
					bMedailleBronze = true;
					yield return new WaitForSeconds(TempMedaille);
				}
				if(iScoreTotal>=ValueMedailleArgentFun && bMedailleArgent == false){		
					ScoreTotal.guiText.text = ValueMedailleArgentFun.ToString();	
					ActiveMedaille(MedailleArgent);
					bMedailleArgent = true;
					yield return new WaitForSeconds(TempMedaille);
				}
				if(iScoreTotal>=ValueMedailleOrFun && bMedailleOr == false){		
					ScoreTotal.guiText.text = ValueMedailleOrFun.ToString();	
					ActiveMedaille(MedailleOr);
					bMedailleOr = true;
					yield return new WaitForSeconds(TempMedaille);
				}
			}
			
			yield return new WaitForSeconds(0.03f);								//temps d'attente entre chaque difinition du score
		}
		
		Particles.enableEmission = false;										//désactivation des particules
		
		if(iScoreCombo!=0){														//Recupere la value du comboScore
			timerTemp = Time.fixedTime;
			
			while (ScoreTotal.guiText.color.b < 0.8f){							//Boucle permettant de faire le fade de la color du fond des points
				ScoreTotal.guiText.color = Color.Lerp(InitColor, BlueColor, Time.fixedTime-timerTemp);
				yield return new WaitForSeconds(0.03f);
			}
			
			yield return new WaitForSeconds(0.5f);
			
			ScoreTotal.guiText.color = BlueColor;								//Definit la color de fond
			SpriteCombo.enabled = true;
			
			iScoreTotalTemp = iScoreTotal;												//score temporaire

			while(iScoreTotal<iScoreTotalTemp+iScoreCombo){							//boucle permetant l'augmtentation du score brut
				
				Particles.enableEmission = true;									//activation des particules

				if(!BruitageScore.isPlaying && bSound){							//lance le son si pas déja présent
					BruitageScore.Play();
				}
					
				if(iScoreCurrent<100){												//vitesse d'ajout des points selon le score a ajouter
					iScoreTotal += 8;
				}
				else if(iScoreCurrent>100 && iScoreCurrent<500){
					iScoreTotal += 24;
				}
				else{
					iScoreTotal += iScoreCurrent/60;
				}
				
				if(iScoreTotal > iScoreTotalTemp+iScoreCombo){						//detection de depassement de score pour le remplacer
					iScoreTotal = iScoreTotalTemp+iScoreCombo;						//par la bonne valeur
				}
				

				ScoreTotal.guiText.text = iScoreTotal.ToString();					//on l'affiche
				
				if(Mode == "Classic"){												//Gestion de  l'affichage des medailes en fonction des modes de jeux
					if(iScoreTotal>=ValueMedailleBronzeClassic && bMedailleBronze == false){
						ScoreTotal.guiText.text = ValueMedailleBronzeClassic.ToString();//On affiche le score exacte du moment de la medaille
						ActiveMedaille(MedailleBronze);									//On afficvhe la medaille grace à la focntion ActiveMedaille
						bMedailleBronze = true;
						yield return new WaitForSeconds(TempMedaille);
					}
					if(iScoreTotal>=ValueMedailleArgentClassic && bMedailleArgent == false){
						ScoreTotal.guiText.text = ValueMedailleArgentClassic.ToString();	
						ActiveMedaille(MedailleArgent);
						bMedailleArgent = true;
						yield return new WaitForSeconds(TempMedaille);
					}
					if(iScoreTotal>=ValueMedailleOrClassic && bMedailleOr == false){		
						ScoreTotal.guiText.text = ValueMedailleOrClassic.ToString();	
						ActiveMedaille(MedailleOr);
						bMedailleOr = true;				
						yield return new WaitForSeconds(TempMedaille);		
					}
				}
				else if(Mode =="Fun"){												//Idem en mode Fun
					if(iScoreTotal>=ValueMedailleBronzeFun && bMedailleBronze == false){	
						ScoreTotal.guiText.text = ValueMedailleBronzeFun.ToString();	
						ActiveMedaille(MedailleBronze);
						bMedailleBronze = true;
						yield return new WaitForSeconds(TempMedaille);
					}
					if(iScoreTotal>=ValueMedailleArgentFun && bMedailleArgent == false){
						ScoreTotal.guiText.text = ValueMedailleArgentFun.ToString();	
						ActiveMedaille(MedailleArgent);
						bMedailleArgent = true;
						yield return new WaitForSeconds(TempMedaille);
					}
					if(iScoreTotal>=ValueMedailleOrFun && bMedailleOr == false){		
						ScoreTotal.guiText.text = ValueMedailleOrFun.ToString();	
						ActiveMedaille(MedailleOr);
						bMedailleOr = true;
						yield return new WaitForSeconds(TempMedaille);
					}
				}
				
				yield return new WaitForSeconds(0.03f);							//tmeps d'attente entre chaque iteration
			}
			
			Particles.enableEmission = false;									//désactivation des particules
						
			yield return new WaitForSeconds(1.0f);								//temps d'attente pour ne pas enluer le prout
			SpriteCombo.enabled = false;
			
			SaveScore(iScoreTotal, false);										//On sauve la score
				
			timerTemp = Time.fixedTime;
			while (ScoreTotal.guiText.color.b > 0.2f){							//remet la couleur de fond à la normale
				ScoreTotal.guiText.color = Color.Lerp(BlueColor, InitColor, Time.fixedTime-timerTemp);
				yield return new WaitForSeconds(0.03f);
			}
			
			ScoreTotal.guiText.color = InitColor;

			PlayerPrefs.SetInt("ScoreCombo", 0);

		}														//RaZ du comboScore
		else{
			SaveScore(iScoreTotal, false);						//Si pas de combo, on sauvegarde directement sans animations
		}	
		
				
		bScoreFini = true;
			
		EndScore.instance.End();
		
		GameObject UnityAdsPub = GameObject.Find("UnityAdsPub");
		if(UnityAdsPub)
			UnityAdsPub.GetComponent<ControlePubUnityAds>().StartPub();
		
		ActiveAllBoutons();													//Activation de tous les boutons
		
		
		yield return null;													//Permet le lancement des démarrage de scripts


	}
	
	void SaveScore(int _iScoreTotal, bool _bOnStart){
		
		if(_bOnStart){
			WorldScoreGlobal.instance.SaveScore(_iScoreTotal, "Score" + NomScene + Mode + Speed);
		}
		else if(WorldScoreGlobal.instance.SaveScore(_iScoreTotal, "Score" + NomScene + Mode + Speed)){
			ActiveMedaille(HiScore, true);		//affiche le highscore si le score actuel est supérieur au score sauvé
		}
		
		if(Mode == "Classic"){												//enregistrement des medailles en fonction du mode de jeu
			if(_iScoreTotal >= ValueMedailleOrClassic ){
				WorldScoreGlobal.instance.SaveScore(3, "Medaille" + NomScene + Mode + Speed);
			}
			else if(_iScoreTotal >= ValueMedailleArgentClassic){
				WorldScoreGlobal.instance.SaveScore(2, "Medaille" + NomScene + Mode + Speed);
			}
			else if(_iScoreTotal >= ValueMedailleBronzeClassic){
				WorldScoreGlobal.instance.SaveScore(1, "Medaille" + NomScene + Mode + Speed);
			}
		}
		else if(Mode == "Fun"){
			if(_iScoreTotal >= ValueMedailleOrFun){
				WorldScoreGlobal.instance.SaveScore(3, "Medaille" + NomScene + Mode + Speed);
			}
			else if(_iScoreTotal >= ValueMedailleArgentFun){
				WorldScoreGlobal.instance.SaveScore(2, "Medaille" + NomScene + Mode + Speed);
			}
			else if(_iScoreTotal >= ValueMedailleBronzeFun){
				WorldScoreGlobal.instance.SaveScore(1, "Medaille" + NomScene + Mode + Speed);
			}
		}
		
		int iEnd = PlayerPrefs.GetInt ("End" + Mode);
		
		if(iEnd == 0){												//Detection de la fin du jeu dans le mode courant (8 medailles minimum en bronze)
			int iComptStar = 0;

			if(PlayerPrefs.GetInt("MedailleWorld1Vache" + Mode + Speed)>=1)
				iComptStar++;
			if(PlayerPrefs.GetInt("MedailleWorld3Sable" + Mode + Speed)>=1)
				iComptStar++;
			if(PlayerPrefs.GetInt("MedailleWorld2Eau" + Mode + Speed)>=1)
				iComptStar++;
			if(PlayerPrefs.GetInt("MedailleWorld4Glace" + Mode + Speed)>=1)
				iComptStar++;
			if(PlayerPrefs.GetInt("MedailleWorld7Ferme" + Mode + Speed)>=1)
				iComptStar++;
			if(PlayerPrefs.GetInt("MedailleWorld5Foret" + Mode + Speed)>=1)
				iComptStar++;
			if(PlayerPrefs.GetInt("MedailleWorld6Jungle" + Mode + Speed)>=1)
				iComptStar++;
			if(PlayerPrefs.GetInt("MedailleWorld8Ciel" + Mode + Speed)>=1)
				iComptStar++;
			
			if(iComptStar==8){
				
				PlayerPrefs.SetInt("End" + Mode, 1);
			}
		}
		
		int iEndFun = PlayerPrefs.GetInt("EndFun");
		int iEndGame = PlayerPrefs.GetInt("EndGame");
		
		if(iEndFun == 1 && iEndGame == 0){							//detection de fin de jeu avec verification si EndFun est passé en 1
			
			PlayerPrefs.SetInt("EndGame", 1);
		
			Instantiate(PrefabEndGame);
			Destroy(this.gameObject);
		}	

	}
	
	void ActiveAllBoutons(){										//activate tous les boutons
		foreach(ActiveButton ab in BoutonsMenuScore){				//permet d'etre sur que tout est bien activé
			ab.Activate = true;
		}
	}
	
	void ActiveMedaille(GameObject Medaille){						//Affichage de la medaille
		Medaille.SetActive(true);
		if(bSound){													//avec son
			BruitageMedaille.Play();
		}
	}
	
	void ActiveMedaille(GameObject Medaille, bool HighScore){		//Affichage de la medaille du highscore
		Medaille.SetActive(true);
		if(bSound && bDejaJoue==false){
			Medaille.GetComponent<AudioSource>().Play();
			bDejaJoue = true;
		}
	}

	public void ActiveFinPartie(){									//fin de partie en prenant en compte que le personnage est mort pendant le score defilant
		
		if(bDejaEndGame == false){
			
			bDejaEndGame = true;
			
			SpriteCombo.enabled = false;

			iScoreTotal = iScoreCurrent + iScoreCombo;
			ScoreTotal.guiText.text = iScoreTotal.ToString();
			
			if(WorldScoreGlobal.instance.SaveScore(iScoreTotal, "Score" + NomScene + Mode + Speed)){
				ActiveMedaille(HiScore, true);		//affiche le highscore si le score actuel est supérieur au score sauvé
			}
			
			PlayerPrefs.SetInt("ScoreCombo", 0);
			iScoreCombo = 0;
			
			if(Mode == "Classic"){												//affichage des medailles en fonction du mode de jeu
				if(iScoreTotal > ValueMedailleBronzeClassic && bMedailleBronze == false){
					ActiveMedaille(MedailleBronze);
					bMedailleBronze = true;
				}
				if(iScoreTotal > ValueMedailleArgentClassic && bMedailleArgent == false){
					ActiveMedaille(MedailleArgent);
					bMedailleArgent = true;
				}
				if(iScoreTotal > ValueMedailleOrClassic && bMedailleOr == false ){
					ActiveMedaille(MedailleOr);
					bMedailleOr = true;
				}
			}
			else if(Mode == "Fun"){
				if(iScoreTotal > ValueMedailleBronzeFun && bMedailleBronze == false){
					ActiveMedaille(MedailleBronze);
					bMedailleBronze = true;
				}
				if(iScoreTotal > ValueMedailleArgentFun && bMedailleArgent == false){
					ActiveMedaille(MedailleArgent);
					bMedailleArgent = true;
				}
				if(iScoreTotal > ValueMedailleOrFun && bMedailleOr == false){
					ActiveMedaille(MedailleOr);
					bMedailleOr = true;
				}
			}
			
			GameObject[] Divers = GameObject.FindGameObjectsWithTag("Finish");	//On detruit tous les truc qui doivent disparaitre
			foreach(GameObject go in Divers){
				Destroy(go);
			}
		
		}
	}
}
