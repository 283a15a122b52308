/*
 * Holds the player's health, takes damage from enemy rockets that enter its trigger, and shows the
 * hit flash, blood and heartbeat effects. It moves the player with a NavMeshAgent to a waypoint,
 * then opens the tutorial or the store through HudScript. After the store closes,
 * updatePlayerDetails restores health, restarts the stored spawner and slides the guns back in.
 * The end of the timed shield and death are reported through the static OnShieldDisaled and
 * OnGameOver events, which HudScript handles.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using SyvoFen;

public class PlayerScript : MonoBehaviour
{
	//constants
	const float SHIELD_OFFSET_TIME = 1f;
	const float SHIELD_TWEEN_TIME = 2f;
	const float MAX_HEALTH = 100f;
	public HudScript hudScript;	
	public bool immortal;
	public GameObject guns;
	public MouseLook controlScript;	
	public GameObject shield;
	public GameObject HUDItems;		
	public float dirNum;
	public bool isHit;
	public AudioSource completeSound;
	
	public static event Action OnShieldDisaled;
	public static event Action OnGameOver;

	private Bullet hitBullet;
	private float health;
	private float shieldTime = 5f;
	private float offsetForShake = -1f;
	private float hitTweenTime = 0.12f;
	private bool isDead;	
	public Transform movTransform;
	private Vector3 startLocalPos;
	private NavMeshAgent self;

	private bool isShieldEnabled;
	public GameObject BloodSplat;
	public GameObject TotalUnitsDialogue;
	public tk2dSprite hitSprite;
	
	private bool isHitSpriteAnimating;
	public AudioSource deathSound;
	public AudioSource heartBeatSound;
	
	void Start()
	{	
		updateStartingHealth();
		self = GetComponent<NavMeshAgent>();
	}

	private EnemySpawnManager tempSpawner;

	void OnEnable()
	{	
	}

	void OnDisable()
	{		
	}

	void updateStartingHealth()
	{
		health = PreferenceManager.getPlayeHealth();
		hudScript.updateHealthBar(health);
	} 

	public void onMovementComplete()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		// Alternates a 1E-06 nudge along local X, plus then minus on successive frames, so the
		// position returns after every pair of frames yet still changes each frame.
		offsetForShake *= -1f;
		transform.Translate(1E-06f * offsetForShake,0,0);
	}
		
	public void CalculateEnemyDirection(Transform target)
	{
		// Uses no part of target; it only shows the blood overlay and sets Constants.isGotHit.
		BloodSplat.SetActive(true);
		Constants.isGotHit = true;
	}

	private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		// Returns the side of targetDir around up: with up (0,1,0) and forward (0,0,1), a target
		// at (1,0,0) gives a cross of (0,1,0) and returns 1, while a target straight ahead returns
		// 0.
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		
		if (dir > 0.0f)
		{
			return 1.0f;
		}
		else if (dir < 0.0f)
		{
			return -1.0f;
		}
		else
		{
			return 0.0f;
		}
	}
	
	void gameoverFunctionality()
	{
		isDead = true;
		if(OnGameOver!=null)
		{
			OnGameOver();
		}
	}	
	
	void loadLoadingScene()
	{
		Application.LoadLevel("LoadingScene");
	}

	void OnTriggerEnter( Collider collider )
	{
		EnemyRocketScript rocket = collider.GetComponent<EnemyRocketScript>();
		if(rocket != null)
		{
			CalculateEnemyDirection(collider.transform);
			setDamage(rocket.getDamage());
		}
	}

	public void setDamage(float pDamage)
	{	
		// Damage applies only when the shield is off and the tutorial has been shown, but the bar
		// refreshes either way. Example: health 35 and damage 10 leave 25, which is below 30, so
		// blood and heartbeat start; at 0 or less the death sound plays and, unless immortal,
		// OnGameOver is raised.
		if( !isShieldEnabled && PreferenceManager.getGameTutorialShowin())
		{
			health -= pDamage;
			animateHitEffect();
		}
		hudScript.updateHealthBar(health);
		
		if(health <= 0)
		{
			BloodSplat.gameObject.SetActive(false);
			Methods.stopSound(heartBeatSound);
			Methods.playSound(deathSound);
			if(!immortal)
			{			
				gameoverFunctionality();
			}
		}
		else if(health<30)
		{
			BloodSplat.SetActive(true);
			Methods.playSound(heartBeatSound);
		}
	}

	void animateHitEffect()
	{
		// A new hit while the flash runs stops and restarts it, so the sprite stays up for
		// hitTweenTime after the latest hit; the string form is used because StopCoroutine by name
		// only stops coroutines started by name.
		if(!isHitSpriteAnimating)
		{
			onHitStart();
		}

		else
		{
			StopCoroutine("hitEffectRoutine");
			hitSprite.gameObject.SetActive(false);
			onHitStart();
		}
	}

	void onHitStart()
	{
		isHitSpriteAnimating = true;
		hitSprite.gameObject.SetActive(true);
		StartCoroutine("hitEffectRoutine");
	}

	IEnumerator hitEffectRoutine()
	{
		yield return new WaitForSeconds(hitTweenTime);
		hitSprite.gameObject.SetActive(false);
		isHitSpriteAnimating = false;
	}

	public bool isPlayerDead()
	{
		return isDead;
	}

	public void moveplayer(Transform moveTransForm,EnemySpawnManager spawn)
	{
		moveTransForm.gameObject.SetActive(true);
		StartCoroutine(moveToNewPosition(moveTransForm,spawn));
	}

	IEnumerator moveToNewPosition(Transform targetTransform , EnemySpawnManager spawner)
	{
		// Resets the agent destination each frame until within 3 units, so a moving target is
		// followed. tempSpawner is stored at the end, and updatePlayerDetails relies on it, so
		// that method must not run before this coroutine finishes.
		while( Vector3.Distance(targetTransform.position, transform.position) > 3)
		{
			yield return new WaitForEndOfFrame();
			self.destination=targetTransform.position;
			yield return Methods._sync(this);
		}
		
		Methods.stopSound(completeSound);
		if( !PreferenceManager.getGameTutorialShowin())
		{
			AdManager.GA_GameplayTutorial_String="GameplayTutorialStart";
			AdManager.LogGAEvent(AdManager.GA_GameplayTutorial_String);
			controlScript.isMovementDisabled=true;
			hudScript.TutorialPanel.SetActive(true);
			Invoke("setAngleForTutorial",0.75f);
		}
		else
		{
			hudScript.showStore();
		}

		tempSpawner= spawner;
	}

	void setAngleForTutorial()
	{
		transform.localEulerAngles= new Vector3(0,337f,0);
	}

	public void updatePlayerDetails()
	{
		// Called from HudScript.onStoreClosed; showGuns finishes by calling HudScript.updateHUD.
		updateStartingHealth();
		controlScript.updateGunAndRate();
		tempSpawner.gameObject.SetActive(true);
		tempSpawner.startSpawning();
		showGuns();
	}

	public void hideGuns()
	{
		// Firing is cut after 1 second, while the guns take 2 seconds to slide down.
		HUDItems.SetActive(false);
		Invoke("disableFire",1f);
		LeanTween.moveLocalZ(guns, -2.13f, 2f);
	}

	void disableFire()
	{
		controlScript.disableFireControl();
	}

	public void showGuns()
	{
		LeanTween.moveLocalZ(guns, -0.028f, 2f).setOnComplete(onShowGunComplete);
		hudScript.aim.SetActive(true);
	}

	public void onShowGunComplete()
	{
		hudScript.updateHUD();
		hudScript.disableEnableHudCamera();
		HUDItems.SetActive(true);
		controlScript.enableFireControl();

		// The total-units dialogue shows only for levels below 6 once the tutorial has been shown.
		if(PreferenceManager.getLevelNumber() <6 && PreferenceManager.getGameTutorialShowin())
		{
			TotalUnitsDialogue.SetActive(true);
		}
	}	
	
	public void enableShield()
	{
		// The flag blocks overlapping shields; disableShield then waits for the invisibility level
		// plus one second, for example 3 seconds at level 2.
		if( !isShieldEnabled )
		{
			isShieldEnabled = true;
			LeanTween.scale(shield,Vector3.one,SHIELD_TWEEN_TIME);
			StartCoroutine("disableShield");
			StartCoroutine("spinShield");
		}
	}

	IEnumerator spinShield()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			// Turns 10 degrees per second about Y, independent of frame rate.
			shield.transform.Rotate(0,10*Time.deltaTime,0);
			yield return Methods._sync(this);
		}
	}

	IEnumerator disableShield()
	{
		// spinShield was started by name, so StopCoroutine by name can end its loop; raising
		// OnShieldDisaled lets HudScript allow another shield.
		yield return new WaitForSeconds( PreferenceManager.getInvisiabilityLevel() + 1f);
		isShieldEnabled = false;
		LeanTween.scale(shield,Vector3.zero,SHIELD_TWEEN_TIME);
		StopCoroutine("spinShield");
		if(OnShieldDisaled!=null)
		{
			OnShieldDisaled();
		}
	}

	public void setHealth(float pValue)
	{
		health = pValue;
	}
	
	public float getHealth()
	{
		return health;
	}
}
