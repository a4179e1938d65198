/*
 * Gives the Animator a new random playback speed every 4.5 to 12 seconds and ramps toward it.
 * DeplacementNuages waits and then starts ChangeSpeed, which at once schedules the next
 * DeplacementNuages, so the pair keeps looping. ChangeSpeed draws a target whose magnitude exceeds
 * fVitesseMini, then steps the speed by fVitesseTransition every 0.05 s until it passes that
 * target.
 */
using UnityEngine;
using System.Collections;

public class NuagesWarrior : MonoBehaviour
{
    private Animator Anim;
    public float fVitesseMini = 0.8f;
    public float fVitesseMaxi = 2.5f;
    public float fVitesseTransition = 0.2f;

    // Use this for initialization
    void Start()
    {
        Anim = transform.GetComponent<Animator>();
        StartCoroutine(DeplacementNuages());
    }

    IEnumerator DeplacementNuages()
    {
        float fRandomTime = Random.Range(4.5f, 12);
        yield return new WaitForSeconds(fRandomTime);
        StartCoroutine(ChangeSpeed());
    }

    IEnumerator ChangeSpeed()
    {
        StartCoroutine(DeplacementNuages());

        float fRandomVitesse = Random.Range(-fVitesseMaxi, fVitesseMaxi);
        bool bGoodValue = false;
        while (!bGoodValue)
        {
            // Draws within plus or minus fVitesseMini are redrawn. With the defaults, 0.5 is
            // rejected and -1.7 is kept, so the target can be negative.
            if (fRandomVitesse >= -fVitesseMini && fRandomVitesse <= fVitesseMini)
            {
                fRandomVitesse = Random.Range(-fVitesseMaxi, fVitesseMaxi);
            }
            else
            {
                bGoodValue = true;
            }
            yield return new WaitForSeconds(0.05f);
        }

        // Example: speed 1.0 toward 1.7 with step 0.2 rises through 1.2, 1.4, 1.6 and 1.8, then
        // stops just past the target.
        if (Anim.speed >= fRandomVitesse)//si y fonce on passe en deccél
        {
            while (Anim.speed >= fRandomVitesse)
            {
                Anim.speed -= fVitesseTransition;
                yield return new WaitForSeconds(0.05f);
            }
        }
        else//et vice versa
        {
            while (Anim.speed <= fRandomVitesse)
            {
                Anim.speed += fVitesseTransition;
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
}
