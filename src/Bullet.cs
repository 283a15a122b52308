using UnityEngine;
using System.Collections;
using P31.ObjectPool;

/// <summary>
/// Pooled bullet. It flies straight along its forward as soon as it is spawned; fire and
/// startFollowShot restart the flight. A hit on something it can hurt damages it, spawns the
/// explosion and recycles the bullet; a bullet that hits nothing recycles itself after LIFE_TIME.
/// </summary>
public class Bullet : MonoBehaviour
{
	private const float LIFE_TIME = 3.0f;
	// Degrees per second of turning for each unit of follow tolerance.
	private const float TURN_RATE_PER_TOLERANCE = 90.0f;

	public Explosion explosionPrefab;
	public float shootSpeed = 20.0f;
	// Defaults for bullets spawned without onSpawn, such as the Turret's: player bullets that hurt
	// enemies.
	public float damage = Constants.WeaponDamage.DEFAULT;
	public bool isPlayerBullet = true;

	private GameObject followTarget;
	private float followTolerance;
	private float age;

	void OnEnable()
	{
		age = 0f;
		followTarget = null;
		StartCoroutine("straightRoutine");
	}

	public void onSpawn(bool pIsPlayerBullet, float pDamage)
	{
		isPlayerBullet = pIsPlayerBullet;
		damage = pDamage;
	}

	public void fire()
	{
		StopCoroutine("followRoutine");
		StopCoroutine("straightRoutine");
		StartCoroutine("straightRoutine");
	}

	public void startFollowShot(GameObject target, float speed, float tolerance)
	{
		shootSpeed = speed;
		followTarget = target;
		followTolerance = tolerance;
		StopCoroutine("straightRoutine");
		StopCoroutine("followRoutine");
		StartCoroutine("followRoutine");
	}

	IEnumerator straightRoutine()
	{
		while (true)
		{
			yield return null;
			if (tooOld())
			{
				yield break;
			}
			moveForward();
		}
	}

	IEnumerator followRoutine()
	{
		while (true)
		{
			yield return null;
			if (tooOld())
			{
				yield break;
			}
			// A target that is gone or inactive leaves the bullet flying straight on.
			if (followTarget != null && followTarget.activeInHierarchy)
			{
				Vector3 direction = followTarget.transform.position - transform.position;
				if (direction != Vector3.zero)
				{
					Quaternion look = Quaternion.LookRotation(direction);
					transform.rotation = Quaternion.RotateTowards(transform.rotation, look, followTolerance * TURN_RATE_PER_TOLERANCE * Time.deltaTime);
				}
			}
			moveForward();
		}
	}

	void moveForward()
	{
		transform.position += transform.forward * shootSpeed * Time.deltaTime;
	}

	bool tooOld()
	{
		age += Time.deltaTime;
		if (age < LIFE_TIME)
		{
			return false;
		}
		this.Recycle();
		return true;
	}

	void OnTriggerEnter(Collider other)
	{
		// A bullet already spent this frame hurts nothing more.
		if (!gameObject.activeSelf)
		{
			return;
		}
		if (isPlayerBullet)
		{
			EnemyScript enemy = findOn<EnemyScript>(other);
			if (enemy == null)
			{
				return;
			}
			enemy.setDamage(damage);
		}
		else
		{
			PlayerScript player = findOn<PlayerScript>(other);
			if (player == null)
			{
				return;
			}
			player.setDamage(damage);
		}
		explode();
	}

	/// <summary>
	/// The component on the hit object, or on the object of its rigidbody.
	/// </summary>
	T findOn<T>(Collider other) where T : Component
	{
		T found = other.GetComponent<T>();
		if (found == null && other.attachedRigidbody != null)
		{
			found = other.attachedRigidbody.GetComponent<T>();
		}
		return found;
	}

	void explode()
	{
		if (explosionPrefab != null)
		{
			explosionPrefab.Spawn(transform.position, Quaternion.identity);
		}
		this.Recycle();
	}
}
