/*
 * Displays and stores best scores in PlayerPrefs. Start and Refresh show the value stored under
 * Monde plus the saved mode and Speed, for example ScoreMondeFun1, or 0 when nothing positive is
 * stored. SaveScore keeps a positive score only when it ties or beats the stored one, and returns
 * whether it did.
 */
using UnityEngine;

public class WorldScoreGlobal : MonoBehaviour
{
    public static WorldScoreGlobal instance;

    public string Monde = "ScoreMonde";
    static int iScoreGlobal = 0;
    int zero = 0;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        if (PlayerPrefs.GetInt(Monde + PlayerPrefs.GetString("Mode") + PlayerPrefs.GetInt("Speed")) > 0)
            gameObject.GetComponent<TextMesh>().text = PlayerPrefs.GetInt(Monde + PlayerPrefs.GetString("Mode") + PlayerPrefs.GetInt("Speed")).ToString();
        else
            gameObject.GetComponent<TextMesh>().text = zero.ToString();

    }
    public void Refresh()
    {
        if (PlayerPrefs.GetInt(Monde + PlayerPrefs.GetString("Mode") + PlayerPrefs.GetInt("Speed")) > 0)
            gameObject.GetComponent<TextMesh>().text = PlayerPrefs.GetInt(Monde + PlayerPrefs.GetString("Mode") + PlayerPrefs.GetInt("Speed")).ToString();
        else
            gameObject.GetComponent<TextMesh>().text = zero.ToString();
    }

    public bool SaveScore(int _Score, string _Monde)
    {
        // Missing keys read as 0, so the first positive score is always saved and a score of 0
        // never is.
        if (_Score >= PlayerPrefs.GetInt(_Monde) && _Score > 0)
        {
            PlayerPrefs.SetInt(_Monde, _Score);
            return true;
        }
        return false;
    }

    public int GetScores(string _Monde)
    {
        return PlayerPrefs.GetInt(_Monde);
    }
}
