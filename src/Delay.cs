/*
 * Holds back this object's MultiAnim animation. It turns the component off at Start and back on
 * after TimeDelay seconds, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Delay : MonoBehaviour
{
    public float TimeDelay = 0f;
    void Start()
    {


      
        // Needs a MultiAnim on the same object.
        gameObject.GetComponent<MultiAnim>().enabled = false;


        StartCoroutine(StartWithDelay(TimeDelay));
    }
    private IEnumerator StartWithDelay(float fDelay)
    {
        yield return new WaitForSeconds(fDelay);
        
        gameObject.GetComponent<MultiAnim>().enabled = true;
    }
}
