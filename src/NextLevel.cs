/*
 * Moves the player to the next world in a fixed order: World1Vache, World3Sable, World2Eau,
 * World4Glace, World7Ferme, World5Foret, World6Jungle, World8Ciel. A mouse release first disables
 * every collider beside the button, then asks Ambiance to change scene and stores the plain target
 * name in NomScene. A click through OnClick follows the same chain with fewer steps. After
 * World8Ciel it leaves the chain for difficulty selection or, in Warrior mode, the home scene.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {
	
	/// <summary>
	/// Set to the non-Warrior name of the next world; left unchanged for World8Ciel or a scene
	/// outside the chain.
	/// </summary>
	public string NomScene = string.Empty;
	public Zoom ScriptZoom;
	public ActiveButton ScriptActiveButton;
	
	/// <summary>
	/// Null until a NextLevel has run Start.
	/// </summary>
	public static NextLevel instance;
	
	void Start () {
		instance = this;
	}
	
	/// <summary>
	/// Enables the Zoom and ActiveButton scripts and sets Activate, so the button can react.
	/// </summary>
	public void ActiveButtonNext(){
		ScriptZoom.enabled = true;
		ScriptActiveButton.enabled = true;
		ScriptActiveButton.Activate = true;
	}	
	
	void OnMouseUpAsButton(){
	
		// Includes this object's own collider, so no button under the same parent takes a second
		// press while the scene changes.
		BoxCollider[] instanceBox = transform.parent.GetComponentsInChildren<BoxCollider>();
		
		
		foreach(BoxCollider bc in instanceBox){
				bc.enabled = false;
		}
		
		// Each scene change goes through Ambiance only when it exists; without it, the world cases
		// just set NomScene.
		switch(Application.loadedLevelName) {
			case "World1Vache":
			if(Ambiance.instance){
				// Warrior mode loads the suffixed scene, e.g. World1Vache leads to
				// World3SableWarrior, while NomScene still gets World3Sable.
				if(PlayerPrefs.GetString("Mode")=="Warrior")
					Ambiance.instance.ChangeScene("World3SableWarrior");
				else	
					Ambiance.instance.ChangeScene("World3Sable");
			}
			
			NomScene = "World3Sable";	
						
			break;
						    	
			
			case "World3Sable":
			if(Ambiance.instance){
				if(PlayerPrefs.GetString("Mode")=="Warrior")
					Ambiance.instance.ChangeScene("World2EauWarrior");
				else	
					Ambiance.instance.ChangeScene("World2Eau");
			}
						
			NomScene = "World2Eau";
						
			break;
			    	
			    	
			case "World2Eau":
			if(Ambiance.instance){
				if(PlayerPrefs.GetString("Mode")=="Warrior")
					Ambiance.instance.ChangeScene("World4GlaceWarrior");
				else	
					Ambiance.instance.ChangeScene("World4Glace");
			
			}
			
			NomScene = "World4Glace";
						
			break;
			    	
			    
			case "World4Glace":
			if(Ambiance.instance){
				if(PlayerPrefs.GetString("Mode")=="Warrior")
					Ambiance.instance.ChangeScene("World7FermeWarrior");
				else	
					Ambiance.instance.ChangeScene("World7Ferme");
			}
					
			NomScene = "World7Ferme";
						
			break;
			     	
			    
			case "World7Ferme":
			if(Ambiance.instance){
				if(PlayerPrefs.GetString("Mode")=="Warrior")
					Ambiance.instance.ChangeScene("World5ForetWarrior");
				else	
					Ambiance.instance.ChangeScene("World5Foret");
			}
					
			NomScene = "World5Foret";
						
			break;
			    
			    
			case "World5Foret":
			if(Ambiance.instance){
				if(PlayerPrefs.GetString("Mode")=="Warrior")
					Ambiance.instance.ChangeScene("World6JungleWarrior");
				else	
					Ambiance.instance.ChangeScene("World6Jungle");
			}
					
			NomScene = "World6Jungle";
						
			break;
			    	
			    
			case "World6Jungle":
			
			if(Ambiance.instance){
				if(PlayerPrefs.GetString("Mode")=="Warrior")
					Ambiance.instance.ChangeScene("World8CielWarrior");
				else	
					Ambiance.instance.ChangeScene("World8Ciel");
			}
			
			NomScene = "World8Ciel";
						
			break;
			   
			case "World8Ciel":
					
			// Warrior mode stores FinWarrior as 1 and goes to Accueil; other modes go to
			// difficulty selection. Ambiance is then also told to change to Accueil.
			if(PlayerPrefs.GetString("Mode")!="Warrior"){
				Application.LoadLevel("SceneChoixDifficulty");
			}else{
				PlayerPrefs.SetInt("FinWarrior", 1);
				Application.LoadLevel("Accueil");
			}
				
				
			if(Ambiance.instance)
				Ambiance.instance.ChangeScene("Accueil");
			
						
			// Needs an object named MusicGlobal with a Music component; the music leaves game
			// mode, reboots, and is unpaused when BoutonSons is 2.
			Music instanceMusic = GameObject.Find("MusicGlobal").GetComponent<Music>();
						
			instanceMusic.isInGame = false;
			instanceMusic.reboot=true;
						
			if(PlayerPrefs.GetInt("BoutonSons")==2)
				instanceMusic.pause = false;
						
			break;
						
		}	
	}
	
	/// <summary>
	/// Unlike the mouse handler, this never loads Warrior scene names, disables colliders or
	/// touches the music.
	/// </summary>
	void OnClick(){

		switch(Application.loadedLevelName) {
			case "World1Vache":
			if(Ambiance.instance){
				Ambiance.instance.ChangeScene("World3Sable");
			}
			
			NomScene = "World3Sable";	
			
			break;
			
			case "World3Sable":
			if(Ambiance.instance){
				Ambiance.instance.ChangeScene("World2Eau");
			}
			
			NomScene = "World2Eau";
			
			break;
			
			
			case "World2Eau":
			if(Ambiance.instance){
				Ambiance.instance.ChangeScene("World4Glace");
			}
				
			NomScene = "World4Glace";
						
			break;
			
			
			case "World4Glace":
			if(Ambiance.instance){
				Ambiance.instance.ChangeScene("World7Ferme");
			}
				
			NomScene = "World7Ferme";
					
			break;
			
			
			case "World7Ferme":
			if(Ambiance.instance){
				Ambiance.instance.ChangeScene("World5Foret");
			}
			NomScene = "World5Foret";
					
			break;
			
			
			case "World5Foret":
			if(Ambiance.instance){
				Ambiance.instance.ChangeScene("World6Jungle");
			}
			NomScene = "World6Jungle";
					
			break;
			
			
			case "World6Jungle":
			if(Ambiance.instance){
				Ambiance.instance.ChangeScene("World8Ciel");
			}	
			NomScene = "World8Ciel";
					
			break;
			
			case "World8Ciel":
				
			if(PlayerPrefs.GetString("Mode")!="Warrior"){
				Application.LoadLevel("SceneChoixDifficulty");
			}else{
				PlayerPrefs.SetInt("FinWarrior", 1);
				Application.LoadLevel("Accueil");
			}
			
			if(Ambiance.instance)
				Ambiance.instance.ChangeScene("Accueil");
			
			break;
						
		}
	}
}
