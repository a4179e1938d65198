/*
 * Every frame, plays the animator with Speed 1 and emits particles while the object's y lies
 * within distanceAvantZoom of zero, and otherwise sets Speed -1 with no emission.
 */
using UnityEngine;

public class LauchAnimation : MonoBehaviour {
	
	public float distanceAvantZoom = 3.5f;
	Animator Anim;
	ParticleSystem Particles;
	Transform MyTransforme;

	void Awake () 
	{
		Anim = this.gameObject.GetComponent<Animator>();
		Particles = this.gameObject.GetComponentInChildren<ParticleSystem>();
		MyTransforme = this.transform;
	}

	void Update () 
	{
		// Both bounds are exclusive: with the default 3.5, y = 3.5 counts as outside.
		if(MyTransforme.position.y > -distanceAvantZoom && MyTransforme.position.y < distanceAvantZoom) 
		{
			Anim.SetInteger("Speed",1);
			Particles.enableEmission = true;

		}
		else
		{
			Anim.SetInteger("Speed",-1);
			Particles.enableEmission = false;
		}
	}
}
