/*
 * Schedules KillObject timeOut seconds after Start (0.5 by default). KillObject stops any child
 * legacy particle emitter and sets its animator to autodestruct.
 */
using UnityEngine;

public class SmokeScript : MonoBehaviour {
	public float timeOut = 0.5f;

	void Start() {
		Invoke("KillObject", timeOut);
	}
	
	public void KillObject () 
	{
		ParticleEmitter emttr = gameObject.GetComponentInChildren<ParticleEmitter>();
		if (emttr != null) emttr.emit = false;
		
		ParticleAnimator panim = gameObject.GetComponentInChildren<ParticleAnimator>();
		if (panim != null) panim.autodestruct = true;
		
	}
}
