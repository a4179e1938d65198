/*
 * At startup, optionally wipes all saved preferences. It then writes the bronze, silver and gold
 * medal thresholds for three Classic slots and one Fun slot, zeroes SceneHistoirePosY, and picks a
 * quality level from the platform and memory size. The thresholds are written on every start, so
 * the Inspector values replace whatever was saved before.
 */
using UnityEngine;

public class ResetScore : MonoBehaviour
{
    public bool Reset = false;
    public int MedailleBronzeClassic = 500;
    public int MedailleArgentClassic = 1000;
    public int MedailleOrClassic = 2000;
    public int MedailleBronzeFun = 500;
    public int MedailleArgentFun = 1000;
    public int MedailleOrFun = 2000;

    void Start()
    {
        if (Reset)
        {
            // The wipe happens before the writes below, so even after a reset, the medal keys and
            // SceneHistoirePosY are present again.
            PlayerPrefs.DeleteAll();
        }
        PlayerPrefs.SetInt("ValueMedailleBronzeClassic1", MedailleBronzeClassic);
        PlayerPrefs.SetInt("ValueMedailleBronzeClassic2", MedailleBronzeClassic);
        PlayerPrefs.SetInt("ValueMedailleBronzeClassic3", MedailleBronzeClassic);
        PlayerPrefs.SetInt("ValueMedailleBronzeFun1", MedailleBronzeFun);

        PlayerPrefs.SetInt("ValueMedailleArgentClassic1", MedailleArgentClassic);
        PlayerPrefs.SetInt("ValueMedailleArgentClassic2", MedailleArgentClassic);
        PlayerPrefs.SetInt("ValueMedailleArgentClassic3", MedailleArgentClassic);
        PlayerPrefs.SetInt("ValueMedailleArgentFun1", MedailleArgentFun);

        PlayerPrefs.SetInt("ValueMedailleOrClassic1", MedailleOrClassic);
        PlayerPrefs.SetInt("ValueMedailleOrClassic2", MedailleOrClassic);
        PlayerPrefs.SetInt("ValueMedailleOrClassic3", MedailleOrClassic);
        PlayerPrefs.SetInt("ValueMedailleOrFun1", MedailleOrFun);

        PlayerPrefs.SetFloat("SceneHistoirePosY", 0);

        Opti();
    }

    /// <summary>
    /// Optimisation du jeu en fonction du support.
    /// </summary>
    void Opti()
    {
        // systemMemorySize is in megabytes. An Android device with 1024 MB falls in the 800 band
        // and gets quality index 2, while 1600 MB or more gets index 4.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (SystemInfo.systemMemorySize >= 1600)
            {
                QualitySettings.SetQualityLevel(4);
            }
            else if (SystemInfo.systemMemorySize >= 800)
            {
                QualitySettings.SetQualityLevel(2);
            }
            else
            {
                QualitySettings.SetQualityLevel(1);
            }

        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The iPhone bands are 600 MB and 300 MB, and anything below 300 MB gets index 1.
            if (SystemInfo.systemMemorySize >= 600)
            {
                QualitySettings.SetQualityLevel(4);
            }
            else if (SystemInfo.systemMemorySize >= 300)
            {
                QualitySettings.SetQualityLevel(4);
            }
            else
            {
                QualitySettings.SetQualityLevel(1);
            }
        }
        else //PC
        {
            // Any platform that is neither Android nor iPhone lands here, including the editor.
            // 1400 MB or more selects index 3, and less selects index 1.
            if (SystemInfo.systemMemorySize >= 1400)
            {
                QualitySettings.SetQualityLevel(3);
            }
            else
            {
                QualitySettings.SetQualityLevel(1);
            }
        }
    }
}
