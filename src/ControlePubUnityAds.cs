/*
 * Initializes Unity Ads once on an object that survives scene loads. Each StartPub call shows a
 * video ad if its interval has passed; otherwise it shows a picture ad if the picture interval has
 * passed. Both kinds pause the game while shown and log the result.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ControlePubUnityAds : MonoBehaviour {

	/// <summary>
	/// Minimum seconds between video ads. With 900 and the timestamp starting at 0, the first video
	/// can show only after 900 seconds since launch.
	/// </summary>
	public float TempsAffichageVideo = 900;
	public float TempsAffichageImage = 300;
	public float tempsEcouleVideo;
	public float tempsEcouleImage;
	public bool TestMode;

	void Awake(){
		DontDestroyOnLoad(gameObject);

		if(Advertisement.isSupported)
		{
			//mettre a true pour que les pubs soit pré-charger. Cela consomme un peu de batterie mais s'affichera instament lors de l'appel
			Advertisement.allowPrecache = true; 
			
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",TestMode);
		}
	}

// Use this for initialization
	public void Start(){
	}

	public void StartPub(){
		// realtimeSinceStartup keeps counting while the game is paused, so intervals measure real
		// time since launch.
		float TempsActu = Time.realtimeSinceStartup;

		if(Advertisement.isReady("defaultVideoAndPictureZone") && (TempsActu - tempsEcouleVideo >= TempsAffichageVideo))
		{
			tempsEcouleVideo = TempsActu;
			Advertisement.Show("defaultVideoAndPictureZone", new ShowOptions {pause = true, resultCallback = result => {
					Debug.Log(result.ToString());}});
			
		}
		else if (Advertisement.isReady("pictureZone") && (TempsActu - tempsEcouleImage >= TempsAffichageImage))
		{
			// Only the shown ad's timestamp resets. Because the video check runs first, a ready
			// video wins when both are due.
			tempsEcouleImage = TempsActu;
			Advertisement.Show("pictureZone", new ShowOptions {pause = true, resultCallback = result => {
					Debug.Log(result.ToString());}});
		}
	}


}
