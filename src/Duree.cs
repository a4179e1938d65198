/*
 * Each time Duration seconds pass, it sets AnimalToucher on the MultiAnim component, and it
 * destroys its object at the second lapse.
 */
using UnityEngine;

public class Duree : MonoBehaviour
{
	public float Duration;
	private float TimeFix;
	MultiAnim Anim;
    int nbrTour;
	void Start()
	{
        nbrTour = 0;
		TimeFix = Time.fixedTime;
		Anim = gameObject.GetComponent<MultiAnim>();
	}
	
	void Update()
	{
        if (Time.fixedTime > TimeFix + Duration)
        {
            nbrTour++;
            Anim.AnimalToucher = true;
            // Resetting the start time makes each lapse a fresh interval; e.g. with Duration 3 it
            // fires at about 3 s and 6 s.
            TimeFix = Time.fixedTime;
            if(nbrTour == 2)
            {
                Destroy(gameObject);
            }
        }
    }
}
