/*
 * Shows the sprite for the chosen difficulty, mapping Speed 1 to the first entry of TabSprite. It
 * reads the stored Speed at Start, and ChangeSprite sets it directly.
 */
using UnityEngine;

public class SpriteMode : MonoBehaviour
{
    public static SpriteMode instance;
    
    public Sprite[] TabSprite;


    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        // 1-based: a stored Speed of 3 shows TabSprite[2].
        gameObject.GetComponent<SpriteRenderer>().sprite = TabSprite[PlayerPrefs.GetInt("Speed") - 1];
    }
    public void ChangeSprite(int _speed)
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = TabSprite[_speed - 1];
    }
}
