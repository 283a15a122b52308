using UnityEngine;
using System.Collections;
using P31.ObjectPool;

/// <summary>
/// Pooled muzzle fire effect: faces the way the gun looks, plays once and goes back to the pool.
/// </summary>
public class FireEffectParticleScript : MonoBehaviour
{
	private const float RECYCLE_TIME = 0.3f;

	public ParticleSystem particles;

	/// <summary>
	/// Every gun uses the same effect, so materialId does not change it.
	/// </summary>
	public void fire(Vector3 eulerAngles, int materialId)
	{
		transform.eulerAngles = eulerAngles;
		Methods.playParticles(particles, true);
		StopCoroutine("recycleSelf");
		StartCoroutine("recycleSelf");
	}

	IEnumerator recycleSelf()
	{
		yield return new WaitForSeconds(RECYCLE_TIME);
		Methods.playParticles(particles, false);
		this.Recycle();
	}
}
