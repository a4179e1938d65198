/*
 * Plays the attached AudioSource at start, but only in scenes whose name begins with World and
 * when BoutonSons is not 0.
 */
using UnityEngine;

public class SoundGo : MonoBehaviour
{
    void Start()
    {
        if (Application.loadedLevelName.Length > 5 && Application.loadedLevelName.Substring(0,5) == "World" && PlayerPrefs.GetInt("BoutonSons") != 0)
        {
            GetComponent<AudioSource>().Play();
        }    
    }
}
