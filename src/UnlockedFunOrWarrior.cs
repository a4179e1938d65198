/*
 * Shows an unlock notice. The object named FUN appears when the saved mode is Classic, and WARRIOR
 * appears when it is Fun. While the notice is shown, the ScoreTotal text is hidden. A click,
 * through either the mouse handler or OnClick, hides the notice again and restores ScoreTotal.
 */
using UnityEngine;

public class UnlockedFunOrWarrior : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if ((PlayerPrefs.GetString("Mode") == "Classic" && gameObject.name == "FUN") || (PlayerPrefs.GetString("Mode") == "Fun" && gameObject.name == "WARRIOR"))
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
            // The collider is toggled together with the sprite, because mouse events need it, so a
            // hidden notice receives no clicks.
            gameObject.GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("ScoreTotal").guiText.enabled = false;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    void OnMouseUpAsButton()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        GameObject.Find("ScoreTotal").guiText.enabled = true;

    }

    void OnClick()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<BoxCollider>().enabled = false;
        GameObject.Find("ScoreTotal").guiText.enabled = true;    
    }
}
