/*
 * Moves the object up and down between fixed heights while the round manager reports no stop, fail
 * or explosion. Its speed is re-rolled every 3 to 7 whole seconds. Awake caches the manager and
 * publishes this as the static instance, so if several exist, the last one to wake is the one
 * referenced.
 */
using UnityEngine;
using System.Collections;

public class OscilleVertical : MonoBehaviour
{
    private static AnimeFinMonde EndRound;
    public static OscilleVertical instance;
    public float speed = 2f;
    public bool bEnclosDroit = false;  
    private int direction = 1;   
    private Transform trans;

    void Awake()
    {
        EndRound = GameObject.Find("ManagerAnimation").GetComponent<AnimeFinMonde>();
        instance = this;
    }

    void Start()
    {
        trans = transform;//pour gagner en puissance        
        StartCoroutine(ChangeSpeed());
    }

    void Update() 
    {
        if (!EndRound.flagstop && !EndRound.flagFail && !EndRound.flagExplose)
        {
            Bouge();
            // Translate moves along down times direction, so a direction of 1 goes down and -1
            // goes up.
            gameObject.transform.Translate(Vector3.down * direction * Time.deltaTime * speed);
        }
    }

    //Oscillation verticale
    void Bouge() 
    {
        // The default pen turns around at y 0 and 3, and bEnclosDroit uses 0 and -4.5 instead. For
        // example, dropping below 0 in the default pen sets -1, so the object climbs.
        if (!bEnclosDroit)
        {
            if (trans.position.y < 0)
            {
                direction = -1;
            }
            else if (trans.position.y > 3)
            {
                direction = 1;
            }
        }
        else
        {
            if (trans.position.y > 0)
            {
                direction = 1;
            }
            else if (trans.position.y < -4.5)
            {
                direction = -1;
            }
        }
    }

    IEnumerator ChangeSpeed()
    {
        float fRandTimer = Random.Range(3, 8);
        yield return new WaitForSeconds(fRandTimer);
        speed = Random.Range(1f, 3f);
        StartCoroutine(ChangeSpeed());
    }
}
