/*
 * Keeps a child sprite in step with its parent every frame. The child is fully opaque while the
 * parent's ControlAnimal is picked and uses the alpha field otherwise. It is shown only while the
 * parent sprite is enabled and copies the parent's sorting order. Its Animator's Clignote bool
 * mirrors whether the parent's base layer is in the Clignote state. Start must run first to cache
 * the parent's components and its own.
 */
using UnityEngine;

public class GereTransparence : MonoBehaviour
{
    public float alpha;
    private ControlAnimal ControlAnimalScriptparent;
    private Color AlphaColor;
    private Color NormalColor;
    private SpriteRenderer SpriteParent;
    private SpriteRenderer SpriteQueue;
    private Animator AnimQueue;
    private Animator AnimParent;

	// Use this for initialization
	void Start () 
    {
        AnimParent = gameObject.transform.parent.GetComponent<Animator>();
        AnimQueue = gameObject.GetComponent<Animator>();

        SpriteParent = gameObject.transform.parent.GetComponent<SpriteRenderer>();
        SpriteQueue = gameObject.GetComponent<SpriteRenderer>();

        ControlAnimalScriptparent = gameObject.transform.parent.GetComponent<ControlAnimal>();
        // The alpha field is read only here, so changing it after Start has no effect on the
        // colour.
        AlphaColor = new Color(1f, 1f, 1f, alpha);
        NormalColor = new Color(1f, 1f, 1f, 1f);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (ControlAnimalScriptparent.Picked == true)
        {
            SpriteQueue.color = NormalColor;
        }
        else
        {
            SpriteQueue.color = AlphaColor;
        }

        /*desactive le sprite si le sprite parent est desactive*/
        if (SpriteParent.enabled == false)
            SpriteQueue.enabled = false;
        else
            SpriteQueue.enabled = true;

        SpriteQueue.renderer.sortingOrder = SpriteParent.renderer.sortingOrder;

        if (AnimParent.GetCurrentAnimatorStateInfo(0).IsName("Clignote"))
            AnimQueue.SetBool("Clignote", true);
        else
            AnimQueue.SetBool("Clignote", false);
    }
}
