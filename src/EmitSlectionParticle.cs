/*
 * Lazy singleton for a particle-and-sound burst. Instance finds a scene object on first use, Start
 * claims the slot for each new instance, and EmitTheParticles runs the emitter and audio for 2 s.
 */
using UnityEngine;

public class EmitSlectionParticle : MonoBehaviour {

	private static EmitSlectionParticle instance;
	
	public static EmitSlectionParticle Instance
	{
		get
		{
			if(instance == null)
			{
				instance = GameObject.FindObjectOfType<EmitSlectionParticle>();
			}
			return instance;
		}
		set
		{
			instance = value;
		}
	}
	
	
	void Start()
	{
		// Any instance that starts later replaces the cached one.
		instance = this;
	}
	
	public void EmitTheParticles()
	{
		GetComponent<ParticleEmitter>().emit = true;
		GetComponent<AudioSource>().Play();
		Invoke("StopEmittingParticles",2f);
	}
	void StopEmittingParticles()
	{
		GetComponent<AudioSource>().Stop();
		GetComponent<ParticleEmitter>().emit = false;
	}
}
