/*
 * Handles an OnClick that leads to another scene. For any target other than SceneChoixDifficulty,
 * it shows the loading page with the Go sprite hidden. ChargeScene then re-enables Go, sets the
 * ambience, hides the TransparentFX layer, and waits for a mouse press before loading. For
 * SceneChoixDifficulty, it switches the ambience to Accueil and loads at once.
 */
using UnityEngine;
using System.Collections;

public class StartSceneNGUI : MonoBehaviour 
{
	public string NomScene;
    private Camera MainCamera;

    private AsyncOperation Asyncro;

    SpriteRenderer SpriteGo;
    GameObject Go;

    void Awake()
    {
        MainCamera = GameObject.Find("Main Camera").camera;
    }

    void OnClick()
    {
        if(GameObject.Find("Chargement") && NomScene != "SceneChoixDifficulty")
        {
            GameObject.Find("Chargement").GetComponent<PageChargement>().LoadPageChargement(NomScene + PlayerPrefs.GetString("Mode")); 
            GameObject.Find("Chargement").GetComponent<SpriteRenderer>().enabled = true;
            Go = GameObject.Find("Go");
            SpriteGo = Go.GetComponent<SpriteRenderer>();
            // SpriteGo stays null unless this block finds the loading page, and ChargeScene checks
            // for that before enabling it.
            SpriteGo.enabled = false;
        }

        if(NomScene != "SceneChoixDifficulty")
            StartCoroutine(ChargeScene());
        else
        {
            if (Ambiance.instance)
            {
                if (NomScene == "SceneChoixDifficulty")
                {
                    Ambiance.instance.ChangeScene("Accueil");
                }
                else if (PlayerPrefs.GetString("Mode") == "Warrior")
                {
                    Ambiance.instance.ChangeScene(NomScene + "Warrior");
                }
                else
                {
                    Ambiance.instance.ChangeScene(NomScene);
                }
            }
            Application.LoadLevel(NomScene);  
        } 
    }
    
    IEnumerator ChargeScene()
    {
            // StartCoroutine runs this body up to its first yield within the same click, so Go is
            // re-enabled in that same call.
            if (SpriteGo)
                SpriteGo.enabled = true;
            if (Ambiance.instance)
            {
                if (NomScene == "SceneChoixDifficulty")
                {
                    Ambiance.instance.ChangeScene("Accueil");
                }
                else if (PlayerPrefs.GetString("Mode") == "Warrior")
                {
                    Ambiance.instance.ChangeScene(NomScene + "Warrior");
                }
                else
                {
                    Ambiance.instance.ChangeScene(NomScene);
                }
            }

            if (MainCamera)
                MainCamera.cullingMask = MainCamera.cullingMask & ~(1 << LayerMask.NameToLayer("TransparentFX"));
            bool bBoucle = true;
            while (bBoucle)
            {
                if (Input.GetMouseButton(0))
                    bBoucle = false;
                yield return null;
            }
            // The TransparentFX bit is turned back on just before the load.
            if (MainCamera)
                MainCamera.cullingMask = MainCamera.cullingMask | (1 << LayerMask.NameToLayer("TransparentFX"));
            Application.LoadLevel(NomScene);
    }
}
