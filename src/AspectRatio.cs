using UnityEngine;

public class AspectRatio : MonoBehaviour {
	void Start () {
		//remet le mode par défaut
		if(Application.loadedLevelName == "SceneChoixLevel"||Application.loadedLevelName == "SceneHistoire")
		{
			Time.timeScale = 1;
		}
		float desiredRatio = 5f/3f; // The aspect ratio we're ideally looking for
		float currentRatio = (float)Screen.width/(float)Screen.height; // The current screen aspect ratio
		float ratio = currentRatio / desiredRatio; // The ratio of the current aspect ratio to the desired aspect ratio
		
		// Now, let's get a reference to the camera
		Camera cam = GetComponent<Camera>();
		
		// Is current aspect ratio smaller than the desired? 
		if(ratio < 1) 
		{ 
			// Set up the rectangle to change to different aspect ratio
			Rect rect = cam.rect;
			rect.width = 1; // Set the width to maximum
			rect.height = ratio; // Set the height to the ratio
			rect.x = 0; rect.y = (1-ratio)/2; // Align the rectangle to the center
			cam.rect = rect;
		}
		
		else // Otherwise - repeat the above for a narrower rectangle
		{
			// We're revering the ratio (1/ratio)
			float ratioInverted = 1/ratio;
			Rect rect = cam.rect;
			rect.width = ratioInverted;
			rect.height = 1;
			rect.x = (1 - ratioInverted)/2; rect.y = 0;
			cam.rect = rect;
		}

	Resources.UnloadUnusedAssets ();
	}
	
	void Update ()
	{
		if (Input.GetKey(KeyCode.Home))
		{
			Application.Quit();
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(GameObject.Find("BoutonSortie") != null)
			{
				Application.Quit();
			}
			
			
			if(GameObject.Find("BoutonRetour") != null)
			{
				string NomScene = string.Empty;
				if(GameObject.Find("BoutonRetour").GetComponent<StartScene>() != null)
				{
					NomScene = GameObject.Find("BoutonRetour").GetComponent<StartScene>().NomScene;
				}
				if(GameObject.Find("BoutonRetour").GetComponent<StartSceneNGUI>() != null)
				{
					NomScene = GameObject.Find("BoutonRetour").GetComponent<StartSceneNGUI>().NomScene;
				}
				
				if(Ambiance.instance !=null && NomScene == "SceneChoixDifficulty")
				{
					Ambiance.instance.ChangeScene("Accueil");
				}
				else if(Ambiance.instance !=null && NomScene == "SceneChoixLevel")
				{
					Ambiance.instance.ChangeScene(NomScene + PlayerPrefs.GetString("Mode"));
				}
				
				
				if(NomScene != string.Empty)
				{
					Application.LoadLevel(NomScene);
				}
			}
		}
	}
}
