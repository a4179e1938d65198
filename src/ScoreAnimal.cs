/*
 * Drives a floating score popup and the shared current-score text. A clone named +10 or +50 adds
 * that amount, and any other name subtracts 10. The new total is written to the ScoreCurrent
 * GUIText at once. After one second the popup fades, and it is destroyed three seconds after
 * Start. The static flags isCouleurChange and isModif are shared by all popups: FctFondu raises
 * the first, then Update tints the text green or red and afterwards eases it back to white, or
 * leaves it red when the total is zero or below.
 */
using UnityEngine;
using System.Collections;

public class ScoreAnimal : MonoBehaviour
{
    public float speed = 1.5f;

    private float timer;
    private SpriteRenderer sprite;
    private Vector3 vTemp;
    private Vector3 desiredPosition;
    private Vector3 CenterPosition;

    private GameObject CurrentScore;
    private GUIText TextCurrentScore;
    private int Value;
    private static bool isModif = false;
    private static bool isCouleurChange = false;

    void Awake()
    {
        CurrentScore = GameObject.Find("ScoreCurrent");
        // Awake caches the score text so it is ready before Start launches FctFondu, which reads
        // it immediately.
        TextCurrentScore = CurrentScore.GetComponent<GUIText>();
    }

    void Start()
    {
        if (gameObject.name == "+10(Clone)")
            Value = 10;
        else if (gameObject.name == "+50(Clone)")
            Value = 50;
        else
            Value = -10;
        sprite = gameObject.GetComponent<SpriteRenderer>();//Texture dans le sprite
        // Penalty popups start hidden and appear only after Delay's half-second wait.
        if (gameObject.name == "+10(Clone)" || gameObject.name == "+50(Clone)")
            sprite.enabled = true;
        else
        {
            sprite.enabled = false;
            StartCoroutine(Delay());
        }
        vTemp = new Vector3(0.02f, 0.02f, 0.02f);
        desiredPosition = new Vector3(-6.4f, 4.4f, 0);
        CenterPosition = new Vector3(0, 0, 0);
        StartCoroutine(FctFondu());
        // This lifetime is fixed at Start, so the fade and tint coroutines end with the object
        // whatever state they have reached.
        Destroy(gameObject, 3);
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);
        sprite.enabled = true;
    }

    IEnumerator FctFondu()
    {
        isCouleurChange = true;
        // The total is parsed from the displayed text, so that text must hold a plain integer.
        // Example: text 120 with a +50 popup becomes 170.
        Value = int.Parse(TextCurrentScore.text);
        if (gameObject.name == "+10(Clone)")
            Value += 10;
        else if (gameObject.name == "+50(Clone)")
            Value += 50;
        else
            Value -= 10;

        TextCurrentScore.text = Value.ToString();
        yield return new WaitForSeconds(1);
        timer = 0;
        // Alpha is 1 minus 8 times the summed frame deltas, so it reaches zero once those deltas
        // total 0.125 s. Each step adds only the current frame's delta, not the 0.02 s wait.
        while (sprite.color.a > 0)
        {
            timer += Time.deltaTime;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, (1 - (timer * 8)));
            yield return new WaitForSeconds(0.02f);
        }
    }

    IEnumerator FctScale()
    {
        while (gameObject.transform.localScale.x < vTemp.x * 35f)
        {
            gameObject.transform.localScale += vTemp * 1.5f;
            yield return new WaitForSeconds(0.01f);
        }
    }
    IEnumerator FctTranslate()
    {
        while (sprite.color.a > 0)
        {
            if (gameObject.name == "+10(Clone)" || gameObject.name == "+50(Clone)")
                transform.position = Vector3.Lerp(transform.position, CenterPosition, speed * Time.deltaTime);//Translate
            else
                transform.position = Vector3.Lerp(transform.position, desiredPosition, speed * Time.deltaTime);//Translate
            yield return null;
        }
    }

    IEnumerator GrossitCurrentScore()
    {
        if (gameObject.name == "+10(Clone)" || gameObject.name == "+50(Clone)")
        {
            while (TextCurrentScore.color != Color.green)
            {
                TextCurrentScore.color = Color.Lerp(TextCurrentScore.color, Color.green, Time.deltaTime * 5);
                yield return new WaitForSeconds(0.05f);
            }
        }
        else
        {
            while (TextCurrentScore.color.g > 0.1f)
            {
                TextCurrentScore.color = Color.Lerp(TextCurrentScore.color, Color.red, Time.deltaTime * 5);
                yield return new WaitForSeconds(0.05f);
            }
        }
        while (TextCurrentScore.color.b < 0.9f)
        {
            TextCurrentScore.color = Color.Lerp(TextCurrentScore.color, Color.white, Time.deltaTime * 5);
            yield return new WaitForSeconds(0.05f);
        }
    }

    void Update()
    {
        // Every popup runs this block on the same static flags, so whichever instance meets the
        // threshold first ends the tint phase for all of them.
        if (isCouleurChange)
        {
            isModif = false;
            // Green counts as reached once red and blue both drop under 0.1. Red counts as reached
            // once green and blue drop under 0.1, or the colour equals red exactly.
            if (gameObject.name == "+10(Clone)" || gameObject.name == "+50(Clone)")
            {
                TextCurrentScore.color = Color.Lerp(TextCurrentScore.color, Color.green, Time.deltaTime * 5);
                if (TextCurrentScore.color.b < 0.1f && TextCurrentScore.color.r < 0.1f)
                {
                    isCouleurChange = false;
                    isModif = true;
                }
            }
            else
            {
                TextCurrentScore.color = Color.Lerp(TextCurrentScore.color, Color.red, Time.deltaTime * 5);
                if (TextCurrentScore.color.b < 0.1f && TextCurrentScore.color.g < 0.1f || TextCurrentScore.color == Color.red)
                {
                    isCouleurChange = false;
                    isModif = true;
                }
            }
        }
        else if (isModif)
        {
            // A positive total eases back to white and snaps to it once every channel exceeds 0.8.
            // A total of zero or less keeps the text red.
            if (int.Parse(TextCurrentScore.text) > 0)
            {
                TextCurrentScore.color = Color.Lerp(TextCurrentScore.color, Color.white, Time.deltaTime * 5);
                if (TextCurrentScore.color.b > 0.8f && TextCurrentScore.color.g > 0.8f && TextCurrentScore.color.r > 0.8f && isModif)
                {
                    TextCurrentScore.color = Color.white;
                    isModif = false;
                    Destroy(gameObject, 2);
                }
            }
            else
            {
                TextCurrentScore.color = Color.red;
                Destroy(gameObject, 2);
                isModif = false;
            }
        }
    }
}
