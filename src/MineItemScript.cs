using UnityEngine;
using System.Collections;
using P31.ObjectPool;

/// <summary>
/// One pooled mine. Its trigger collider is found by name (Constants.N_MINE) by the enemy that
/// walks onto it; the enemy takes Damage and calls onRecycle, which blows the mine up.
/// </summary>
public class MineItemScript : MonoBehaviour
{
	public float blastTime = 1.0f;
	public ParticleSystem blast;

	private float damage;
	private bool isBlown;
	private PowerMineScript owner;

	public float Damage
	{
		get
		{
			return damage;
		}
	}

	/// <summary>
	/// Readies a freshly spawned mine: named for the enemies' trigger check, armed and visible.
	/// </summary>
	public void onSpawn(float pDamage, PowerMineScript pOwner)
	{
		gameObject.name = Constants.N_MINE;
		damage = pDamage;
		owner = pOwner;
		isBlown = false;
		if (collider != null)
		{
			collider.enabled = true;
		}
		if (renderer != null)
		{
			renderer.enabled = true;
		}
		Methods.playParticles(blast, false);
	}

	/// <summary>
	/// Blows the mine up once: the collider goes off at once so no other enemy sets it off, the
	/// blast plays, then the mine goes back to the pool.
	/// </summary>
	public void onRecycle()
	{
		if (isBlown)
		{
			return;
		}
		isBlown = true;
		if (collider != null)
		{
			collider.enabled = false;
		}
		if (renderer != null)
		{
			renderer.enabled = false;
		}
		Methods.playParticles(blast, true);
		Methods.playSound(audio);
		StartCoroutine("blastRoutine");
	}

	IEnumerator blastRoutine()
	{
		yield return new WaitForSeconds(blastTime);
		Methods.playParticles(blast, false);
		returnToPool();
	}

	/// <summary>
	/// Takes the mine back without a blast.
	/// </summary>
	public void returnToPool()
	{
		if (owner != null)
		{
			owner.onMineRemoved(this);
			owner = null;
		}
		if (gameObject.activeSelf)
		{
			this.Recycle();
		}
	}
}
