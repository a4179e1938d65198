/*
 * An ice block parented to an animal that breaks after three hits on the animal. Each left click
 * raycasts from the main camera, and a hit on the animal's rigidbody lowers the count and swaps
 * the sprite. The breaking hit frees the animal so that it is moving, pickable and no longer
 * frozen.
 */
using UnityEngine;

public class Touche : MonoBehaviour {

	public Sprite Sprite1;
	public Sprite Sprite2;
	public Sprite Sprite3;
	public Sprite Sprite4;

	private Sprite SpriteActu;
	private int NbrToucheAvantCasser = 4;
	private AudioSource Bruitage;

	private static int nbrGlacon = 0;


	private GameObject Animal;

	void Start()
	{
		SpriteActu = Sprite1;
		Animal = this.transform.parent.gameObject;
		Bruitage = this.gameObject.GetComponent<AudioSource>();
	}
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) {
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;			
			
			if (Physics.Raycast (ray, out hit)) {
				if (Animal != null) {
					if(Animal.GetComponent<SphereCollider>() != null)
					{
						// Compares rigidbodies, so a hit on any collider that shares the animal's
						// rigidbody counts.
						if(hit.rigidbody == Animal.GetComponent<SphereCollider>().rigidbody)
						{
							
							NbrToucheAvantCasser --;

							// Sound plays while the count stays positive; hits during the
							// one-second removal take it to 0 or below and stay silent.
							if(NbrToucheAvantCasser > 0 && PlayerPrefs.GetInt("BoutonSons") != 0)
							{
								Bruitage.Play();

							}

							// Trace: the count goes 4, then 3, 2 and 1 on successive hits, showing
							// Sprite2, Sprite3 and then Sprite4, and the block breaks on the third
							// hit.
							switch (NbrToucheAvantCasser)
							{
							case 1:
								SpriteActu = Sprite4;
								this.gameObject.GetComponentInChildren<ParticleSystem>().enableEmission = true;
								this.gameObject.GetComponentInChildren<ParticleSystem>().Play();

								ControlAnimal CA = Animal.GetComponent<ControlAnimal>();
								Animal.GetComponent<Animator>().SetTrigger ("Move");

								CA.IsMoving = true;
								CA.CanPick = true;
								CA.isGeler = false;
	
								// Reparenting to the camera detaches the block from the freed
								// animal, and disabling its box colliders keeps them out of later
								// raycasts.
								this.transform.parent = Camera.main.transform;
								foreach(BoxCollider b in this.gameObject.GetComponentsInChildren<BoxCollider>())
								{
									b.enabled = false;
								}
								Destroy (this.gameObject, 1f);
								break;
							case 2:
								SpriteActu = Sprite3;
								break;
							case 3:
								SpriteActu = Sprite2;
								break;
							default:
								break;
							}
							this.gameObject.GetComponent<SpriteRenderer>().sprite = SpriteActu;
						}
					}
				}
			}
		}
	}
}
