/*
 * Bullet that removes itself three seconds after Start or on its first collision, where it spawns
 * explosionParticle at the first contact point.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
	public float damage = 1;
	public GameObject explosionParticle;
	float timeOut = 3f;
	
	void Start() {
		Invoke("KillObject", timeOut);
	}
	
	
	void OnCollisionEnter (Collision target) 
	{
		ContactPoint contact = target.contacts[0];
		// Turns the effect so its up axis lies along the surface normal at the hit point.
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);

		Instantiate(explosionParticle, contact.point, rotation);
		KillObject();
	}
	
	void KillObject () 
	{
		ParticleEmitter emttr = gameObject.GetComponentInChildren<ParticleEmitter>();
		if (emttr != null) emttr.emit = false;
		
		ParticleAnimator panim = gameObject.GetComponentInChildren<ParticleAnimator>();
		if (panim != null) panim.autodestruct = true;
		
		Destroy(gameObject);
	}
}
