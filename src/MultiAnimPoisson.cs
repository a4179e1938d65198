/*
 * Every frame, switches between the parent's sprite and animator and this child's own pair. By
 * default the parent pair shows. While the parent animal is picked and its base layer is not in
 * Clignote, the child pair takes over. When the round manager's flagstop is set, the parent pair
 * is restored and StopMove is called. That check runs last, so it overrides the picked case.
 */
using UnityEngine;

public class MultiAnimPoisson : MonoBehaviour
{
    private SpriteRenderer SpriteParent;
    private SpriteRenderer SpriteEnfant;
    private Animator AnimParent;
    private Animator Anim;
    private ControlAnimal ControlAnimalParent;
    private AnimeFinMonde FinMonde;

    // Use this for initialization
    void Start()
    {
        FinMonde = GameObject.Find("ManagerAnimation").GetComponent<AnimeFinMonde>();
        ControlAnimalParent = gameObject.transform.parent.GetComponent<ControlAnimal>();
        SpriteParent = gameObject.transform.parent.GetComponent<SpriteRenderer>();
        SpriteEnfant = gameObject.GetComponent<SpriteRenderer>();
        AnimParent = gameObject.transform.parent.GetComponent<Animator>();
        Anim = gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        // All four are reset to the parent-visible state first, so nothing set on the previous
        // frame carries over.
        SpriteParent.enabled = true;
        AnimParent.enabled = true;
        Anim.enabled = false;
        SpriteEnfant.enabled = false;

        if (ControlAnimalParent.Picked)
        {
            if (!AnimParent.GetCurrentAnimatorStateInfo(0).IsName("Clignote"))
            {
                AnimParent.enabled = false;
                SpriteParent.enabled = false;
                SpriteEnfant.enabled = true;
                Anim.enabled = true;
            }
        }

        if (FinMonde.flagstop == true)
        {
            SpriteParent.enabled = true;
            AnimParent.enabled = true;
            Anim.enabled = false;
            SpriteEnfant.enabled = false;
            FinMonde.StopMove();
        }
        
    }
}
