/*
 * Pooled homing missile for the laser power. fire resets the visuals, writes the level-based laser
 * damage into Constants and picks an enemy; with no active enemy it explodes at once. fireRoutine
 * steers toward the target each frame, picks a new target when the current one goes inactive, and
 * explodes within two units. explodeRoutine enables the collider for blastTime seconds and then
 * recycles the object.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using P31.ObjectPool;

public class LaserMissile : MonoBehaviour {

	protected GameObject target;
	
	public float rotationSpeed;
	public float movementSpeed;
	public float blastTime;
	public MeshRenderer meshRenderer;
	public BoxCollider collider;
	public GameObject cam;
	public ParticleSystem blast;
	public ParticleSystem Thrust;

	private int mLaserLevel;
	private EnemyScript enemyScript;
	private float tempBlastTime;

	void OnEnable()
	{
		blast.Stop();
		Thrust.Play ();
	}

	public void fire()
	{
		blast.Stop ();
		tempBlastTime = blastTime;
		Thrust.Play ();
		cam.SetActive(false);
		meshRenderer.enabled = true;
		setValueDetails ();
		target = getTarget ();
		// Only an active target starts the homing routine; with none the missile explodes at once,
		// as it does in flight when no target remains.
		if (target != null && target.activeSelf) 
		{
			enemyScript = target.GetComponent<EnemyScript> ();
			StartCoroutine ("fireRoutine");
		}
		else
		{
			explode ();
		}
	}

	private GameObject getTarget()
	{
		// Sorting by name makes the indexes below follow enemy names rather than the order the tag
		// search returns.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("enemy").OrderBy (go => go.name).ToArray ();
		for(int i=enemies.Length,j=0;j<i;j++)
		{
			Debug.Log("Name:::"+enemies[j].name);
		}
		if(enemies.Length == 0)
		{
			return null;
		}
		else 
		{
			// Example with enemies sorted A, B, C: when this flag is set, the scan from the end
			// returns C if visible, else B, else A. When it is not set, A is chosen if visible,
			// otherwise B whether or not B is visible.
			if(PreferenceManager.getGameTutorialShowin())
			{
				return getTargetVisible(enemies);
			}
			else {
				if(enemies[0].GetComponent<HealthScript>().renderObject.renderer.isVisible)
				{
					return enemies[0];
					
				}
				else
				{
					return enemies.Length > 1 ? enemies[1] : enemies[0];
				}
				
			}
		}
	}

	private GameObject getTargetVisible(GameObject[] enemies)
	{
		for(int i=enemies.Length-1;i>-1;i--)
		{
			if(enemies[i].GetComponent<HealthScript>().renderObject.renderer.isVisible)
			{
				return enemies[i];
			}
		}
		return enemies [0];
	}
	
	//Sets the details according to the weapon level
	void setValueDetails()
	{
		mLaserLevel = PreferenceManager.getLaserLevel();
		// Example: level 2 gives base + 2 × upgrade step. The result goes into the shared
		// Constants field, not into a field of this missile.
		Constants.LASER_DAMAGE = Constants.LASER_ATTACK_BASE_DAMAGE+(mLaserLevel * Constants.SPECIAL_POWER_DAMAGE_UPGRADE);
		Debug.Log("LASER_DAMAGE"+Constants.LASER_DAMAGE);
	}


//	Laser Explode Event on Enemys
	private IEnumerator explodeRoutine ()
	{
		Methods.playSound (audio);
		StopCoroutine ("fireRoutine");
		meshRenderer.enabled = false;
		// The collider is enabled only during the blast window, so hits on enemies are limited to
		// blastTime seconds after the explosion starts.
		collider.enabled = true;
		Thrust.Stop();
		blast.Play();
		yield return new WaitForSeconds (blastTime);
		collider.enabled = false;
		Time.timeScale = 1;
		blastTime = tempBlastTime;
		cam.SetActive(false);
		this.Recycle ();
	}
	
	public void explode ()
	{
		StartCoroutine ("explodeRoutine");
	}
	
	private IEnumerator fireRoutine ()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame ();
			if (target == null)
			{
				explode();
				yield break;
			}
			// An inactive target is replaced by a fresh getTarget pick. If none remains, the
			// missile explodes where it is.
			if(!target.activeSelf)
			{
				target = getTarget ();
				if(target == null)
				{
					explode();
					yield break;
				}
			}
			Vector3 targetPos = target.transform.position;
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
