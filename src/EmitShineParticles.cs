/*
 * Starts its object's particle emitter and sound, and stops both two seconds later through Invoke.
 * Instance finds the script in the scene when none is held.
 */
using UnityEngine;

public class EmitShineParticles : MonoBehaviour {

	private static EmitShineParticles instance;

	public static EmitShineParticles Instance
	{
		get
		{
			if(instance == null)
			{
				instance = GameObject.FindObjectOfType<EmitShineParticles>();
			}
			return instance;
		}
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
