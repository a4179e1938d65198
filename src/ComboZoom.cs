/*
 * Makes a combo sprite pop. For TimeZoom seconds after Start it grows by VitesseScale each frame.
 * Then it shrinks back to its first x scale while fading, and destroys itself. Nothing runs unless
 * the time scale is exactly 1.
 */
using UnityEngine;

public class ComboZoom : MonoBehaviour
{
    public Vector3 VitesseScale = new Vector3(.1f, .1f, .1f);
    public float TimeZoom = 0.4f;
    private Vector3 ScaleInit;
    private float Timer;

    private SpriteRenderer SpriteCombo;

    private Color Alpha;


    void Start()
    {
        Alpha = new Color(0, 0, 0, 0.1f);
        SpriteCombo = gameObject.GetComponent<SpriteRenderer>();
        ScaleInit = gameObject.transform.localScale;
        Timer = Time.fixedTime;
    }
    // Update is called once per frame
    void Update()
    {
        // With a time scale of 0 or a slowed one, the effect freezes in place.
        if (Time.timeScale == 1f)
        {
            if (Time.fixedTime < Timer + TimeZoom)
            {

                // Growth is per frame, not per second, so the peak size depends on frame rate.
                gameObject.transform.localScale = gameObject.transform.localScale + VitesseScale;

            }
            else if (gameObject.transform.localScale.x > ScaleInit.x)
            {

                gameObject.transform.localScale -= VitesseScale;
                // Takes 0.1 alpha away each shrink frame, so the sprite is fully clear after ten
                // frames.
                SpriteCombo.color -= Alpha;
            }
            else
                Destroy(gameObject);

        }
    }
}
