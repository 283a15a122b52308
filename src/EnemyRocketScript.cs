/*
 * Pooled enemy rocket fired at the player, either on a fixed heading or homing. Each fire method
 * stores the damage, restores the visuals, caches the player once and starts a flight coroutine by
 * name, so that explodeRoutine can stop it by name. Both flights schedule explode after
 * RECYCLE_TIME seconds. explode plays the blast for blastTime and then returns the object to the
 * pool through Recycle.
 */
using UnityEngine;
using System.Collections;
using P31.ObjectPool;

public class EnemyRocketScript : MonoBehaviour
{
	#region Private Constants
	private const float RECYCLE_TIME = 10.0f;
	#endregion

	#region Protected Attributes
	protected GameObject player;
	#endregion

	#region Public Attributes
	public float rotationSpeed;
	public float movementSpeed;
	public float blastTime;
	public MeshRenderer meshRenderer;
	public ParticleSystem blast;
	public ParticleSystem thrust;
	#endregion
	
	#region Private Attributes
	private float damage;
	#endregion
	
	/// <summary>
	/// Undoes what explodeRoutine changed (hidden mesh, active blast object). A reused pool
	/// instance would otherwise launch in that state.
	/// </summary>
	private void reset ()
	{
		thrust.Play ();
		blast.Stop ();
		meshRenderer.enabled = true;
		blast.gameObject.SetActive(false);
	}
	
    public float getDamage()
	{
		return damage;
	}


	public void followFire (float pDamage)
	{
		this.damage = pDamage;
		reset ();
		if (player == null)
		{
			player = Methods.getPlayer ();
		}
		StartCoroutine ("followFireRoutine");
	}
	
	public void straightFire (float pDamage)
	{
		this.damage = pDamage;
		reset ();
		if (player == null)
		{
			player = Methods.getPlayer ();
		}
		StartCoroutine ("straightFireRoutine");
	}
	
	private IEnumerator explodeRoutine ()
	{
		StopCoroutine ("followFireRoutine");
		StopCoroutine ("straightFireRoutine");
		meshRenderer.enabled = false;
		blast.gameObject.SetActive(true);
		blast.Play ();
		thrust.Stop ();
		yield return new WaitForSeconds (blastTime);
		blast.Stop ();
		// Drops the timed explode when an earlier call, such as the homing proximity check,
		// started this blast, so the timer cannot fire on the recycled instance.
		CancelInvoke ("explode");
		this.Recycle ();
	}
	
	public void explode ()
	{
		Methods.playSound (audio);
		StartCoroutine ("explodeRoutine");
	}
	
	private IEnumerator straightFireRoutine ()
	{
		
		
		// Aims once at the player's position at launch. The heading is not updated during flight.
		transform.LookAt (player.transform.position);
		Invoke ("explode", RECYCLE_TIME);
		while (true)
		{
			yield return new WaitForEndOfFrame ();
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			yield return Methods._sync (this);
		}
	}


	private void recycleSelf()
	{
		this.Recycle ();
	}

	private IEnumerator followFireRoutine ()
	{
		Invoke ("explode", RECYCLE_TIME);
		while (true)
		{
			yield return new WaitForEndOfFrame ();
			Vector3 targetPos = player.transform.position;
			Vector3 newRotation = Quaternion.LookRotation (targetPos - transform.position).eulerAngles;
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (newRotation), (rotationSpeed * Time.deltaTime));
			transform.position += transform.forward * movementSpeed * Time.deltaTime;
			if (Vector3.Distance (transform.position, targetPos) <= 2.0f)
			{
				explode ();
			}
			yield return Methods._sync (this);
		}
	}
}
