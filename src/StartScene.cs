/*
 * Turns a clicked object into a scene-change button. A click first resets the global music when
 * time is stopped or the object is the end-of-game button. It then stores the object's name as the
 * mode when ChoixMode is set, optionally resets Speed to 1, and asks Ambiance for a matching
 * ambience. Finally it either loads NomScene directly or, for a next button, waits for NextLevel
 * to supply a scene name, shows the loading page, and waits for a mouse press before loading. The
 * static instance refers to the last one awake.
 */
using UnityEngine;
using System.Collections;

public class StartScene : MonoBehaviour 
{
	public string NomScene;
    public bool ChoixMode;
    private Camera MainCamera;

    public bool isNextButton;

    private AsyncOperation Asyncro;

    public static StartScene instance;

    SpriteRenderer SpriteGo;
    GameObject Go;
    public bool bHistoire = false;
    public bool ResetSpeed = false;

    void Awake()
    {
        instance = this;
        MainCamera = GameObject.Find("Main Camera").camera;
    }

    void OnMouseUpAsButton()
    {
        if(Time.timeScale == 0 || gameObject.name == "BoutonFindePartie_0")
        {
            if(GameObject.Find("MusicGlobal"))
            {
                Music ScriptMusic = GameObject.Find("MusicGlobal").GetComponent<Music>();
                ScriptMusic.isInGame = false;
                ScriptMusic.reboot = true;
                // Music is unpaused here only when BoutonSons holds 2.
                if (PlayerPrefs.GetInt("BoutonSons") == 2)
                    ScriptMusic.pause = false;
            }
        }

        if (ChoixMode)
        {
            PlayerPrefs.SetString("Mode",gameObject.name);
        }

        if(ResetSpeed)
        {
            PlayerPrefs.SetInt("Speed",1);
        }
        if (Ambiance.instance)
        {
            // A mode button other than Classic requests NomScene plus its own name, so a button
            // named Fun with NomScene SceneChoixLevel asks for SceneChoixLevelFun. The Classic
            // button falls through to the checks below.
            if (ChoixMode && gameObject.name != "Classic")
            {
                Ambiance.instance.ChangeScene(NomScene + gameObject.name);
            }
            else if (NomScene == "SceneChoixDifficulty")
            {
                Ambiance.instance.ChangeScene("Accueil");
            }
            else if (NomScene == "SceneChoixLevel")
            {
                // Mode is read after the SetString above, so a Classic mode button already sees
                // its own name here.
                Ambiance.instance.ChangeScene(NomScene + PlayerPrefs.GetString("Mode"));            
            }
        }

        if (isNextButton == false)
            StartCoroutine(ChargeScene());
        else
            StartCoroutine(ChargeSceneWithChargement());
    }
    
    IEnumerator ChargeScene()
    {	
        if (Application.CanStreamedLevelBeLoaded(NomScene))
        {
            if (MainCamera)
                MainCamera.cullingMask = MainCamera.cullingMask | (1 << LayerMask.NameToLayer("TransparentFX"));
            // In Fun mode, a button with bHistoire set that targets SceneChoixLevel goes to
            // SceneHistoire instead.
            if (PlayerPrefs.GetString("Mode") == "Fun" && bHistoire == true && NomScene == "SceneChoixLevel")
                Application.LoadLevel("SceneHistoire");
            else
                Application.LoadLevel(NomScene);       
        }

        if (MainCamera)
            MainCamera.cullingMask = MainCamera.cullingMask & ~(1 << LayerMask.NameToLayer("TransparentFX"));

        yield return null;
    }

    IEnumerator ChargeSceneWithChargement()
    {
        NomScene = NextLevel.instance.NomScene;
        // Polls once per frame until NextLevel holds a non-empty scene name.
        while (NomScene == string.Empty)
        {
            NomScene = NextLevel.instance.NomScene;
            yield return null;
        }

        StartCoroutine(SceneCharge());
    }

    IEnumerator SceneCharge()
    {
        if (GameObject.Find("Chargement"))
        {
            // The loading page is keyed by NomScene followed by the saved mode string.
            GameObject.Find("Chargement").GetComponent<PageChargement>().LoadPageChargement(NomScene + PlayerPrefs.GetString("Mode"));
            GameObject.Find("Chargement").GetComponent<SpriteRenderer>().enabled = true;
            Go = GameObject.Find("Go");
            SpriteGo = Go.GetComponent<SpriteRenderer>();
            SpriteGo.enabled = true;
        }
        if (MainCamera)
            MainCamera.cullingMask = MainCamera.cullingMask & ~(1 << LayerMask.NameToLayer("TransparentFX"));
        bool bBoucle = true;
        // Waits frame by frame until the left mouse button is held, then turns TransparentFX back
        // on and loads.
        while (bBoucle)
        {
            if (Input.GetMouseButton(0))
                bBoucle = false;
            yield return null;
        }
        if (MainCamera)
            MainCamera.cullingMask = MainCamera.cullingMask | (1 << LayerMask.NameToLayer("TransparentFX"));
        Application.LoadLevel(NomScene);
    }
}
