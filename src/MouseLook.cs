/*
 * Aims and fires an on-screen gun. Drag gestures turn the object: pitch is clamped and yaw is not.
 * While the fire button or the Z key is held, Update calls OnTap every frame. OnTap casts a ray
 * along transform.forward and damages any EnemyScript it hits. The canFire flag limits how often
 * shots happen: OnTap clears it, and the enableFire coroutine sets it again after FIRE_RATE
 * seconds and plays the muzzle flash. updateGun picks the active gun model, its animators, its
 * muzzle flashes, its damage and its fire rate from the saved gun selection. A long-range killing
 * shot instead slows time while a bullet object tweens to the hit point, and the damage is applied
 * when that tween finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	/// <summary>
	/// Seconds the blood splat stays visible before disableBloodSplat hides it.
	/// </summary>
	private const float BLOODSPLAT_DISABLE_TIME = 0.2f;

	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}

	public MouseLook.RotationAxes axes;

	public float sensitivity = 250f;

	public float minimumX = -360f;

	public float maximumX = 360f;

	public float minimumY = -60f;

	public float maximumY = 60f;

	public float smoothing = 3f;

	/// <summary>
	/// Accumulated pitch in degrees, clamped to minimumY..maximumY on every drag.
	/// </summary>
	private float rotationY;

	public Bullet bulletPrefab;

	private bool isDown;

	/// <summary>
	/// Starts false, so OnTap does nothing until enableFireControl is called. After that, each shot
	/// clears it and enableFire sets it again.
	/// </summary>
	private bool canFire;

	public GameObject Player;

	public Canon Gun;

	/// <summary>
	/// Seconds between shots, derived from the gun's saved rate in setGunsFiringRate.
	/// </summary>
	private float FIRE_RATE;

	private int mGrenadeLauncherReLoadingTime;

	private int mGrenadeLauncherTotalDelay;

	private FingerGestures.SwipeDirection direction;

	private float rotationX;

	private float tempX;

	private float tempY;

	private Animator Left;

	private Animator Right;

	public GameObject Gun1;

	public GameObject Gun2;

	public GameObject Gun3;

	public GameObject Gun4;

	public GameObject Gun5;

	public GameObject Gun6;

	public GameObject Gun7;

	public GameObject Gun8;

	public Animator Gun1Left;

	public Animator Gun1Right;

	public Animator Gun2Left;

	public Animator Gun3Left;

	public Animator Gun3Right;

	public Animator Gun4Left;

	public Animator Gun4Right;

	public Animator Gun5Anim;

	public Animator Gun6anim;

	public Animator Gun7anim;

	public Animator Gun8anim;

	private RaycastHit hit;

	public Transform bulletCastPoint;

	private float mBulletDamage;

	private GameObject MuzzleFlashLeft;

	private GameObject MuzzleFlashRight;

	public GameObject Gun1MuzzleLeft;

	public GameObject Gun1MuzzleRight;

	public GameObject Gun2MuzzleLeft;

	public GameObject Gun2MuzzleRight;

	public GameObject Gun3MuzzleLeft;

	public GameObject Gun3MuzzleRight;

	public GameObject Gun4MuzzleLeft;

	public GameObject Gun4MuzzleRight;

	public GameObject Gun5Muzzle;

	public GameObject Gun6Muzzle;

	public GameObject Gun7Muzzle;

	public GameObject Gun8Muzzle;

	/// <summary>
	/// Set true on release and false by OnDrag. enableFire moves the animators to state 2 only
	/// while it is false.
	/// </summary>
	private bool isTouchOver = true;

	/// <summary>
	/// Switches between the right and left muzzle flash on each shot.
	/// </summary>
	private bool SwitchMuzzle = true;

	public GameObject BloodSplat;

	public DragRecognizer drag;

	/// <summary>
	/// Full scale of the active gun's flash. It is restored before each flash because the flash
	/// tween shrinks it to zero. MuzzleScale1 to MuzzleScale8 cache each gun's scale from Start.
	/// </summary>
	private Vector3 MuzzleScale;

	private Vector3 MuzzleScale1;

	private Vector3 MuzzleScale2;

	private Vector3 MuzzleScale3;

	private Vector3 MuzzleScale4;

	private Vector3 MuzzleScale5;

	private Vector3 MuzzleScale6;

	private Vector3 MuzzleScale7;

	private Vector3 MuzzleScale8;

	public bool isEnabled;

	public bool isMovementDisabled;

	public AudioSource g1Sound;

	public AudioSource g2Sound;

	public AudioSource shellSound;

	/// <summary>
	/// Gun id from 1 to 8. It selects a case in updateGun and indexes gunAttack as CurrentGun - 1.
	/// </summary>
	private int CurrentGun = 1;

	private HudScript hud;

	/// <summary>
	/// True while the fire button is held. Update calls OnTap every frame while it is set.
	/// </summary>
	private bool isPressed;

	public tk2dSprite FireButton;

	public Transform[] firePoints;

	/// <summary>
	/// Keeps counting up, and modulo 2 makes shots switch between firePoints[0] and firePoints[1].
	/// </summary>
	private int firePtIndex;

	private int fireMaterialId;

	public GameObject killShotBullet;

	public GameObject flare;

	public BlurEffect blur;

	/// <summary>
	/// killShot waits while this is true, and killShotAnimFinish clears it.
	/// </summary>
	private bool waiting = true;

	private List<float> rotArrayX = new List<float>();

	private List<float> rotArrayY = new List<float>();

	public float frameCounter = 20f;

	/// <summary>
	/// Stored together with enemy so that killShotAnimFinish can apply the deferred damage after
	/// the tween.
	/// </summary>
	private float shotDamage;

	private EnemyScript enemy;

	/// <summary>
	/// Start position of the kill-shot bullet, put back once the shot ends.
	/// </summary>
	private Vector3 origPos;

	private float rotAverageX;

	private float rotAverageY;

	private Quaternion originalRotation;

	public void OnTap()
	{
		if (this.canFire)
		{
			this.isDown = true;
			this.canFire = false;
			// The animators are not set back to state 1 when they are already in state 2.
			if (this.Left.GetInteger("State") != 2)
			{
				if (Constants.IsFirstTime)
				{
					Constants.IsFirstTime = false;
				}
				this.Left.SetInteger("State", 1);
				this.Right.SetInteger("State", 1);
			}
			this.StartCoroutine("enableFire");
			// Only colliders on the ray from bulletCastPoint count as hits. A miss still uses up
			// the shot, because canFire is already cleared.
			if (Physics.Raycast(this.bulletCastPoint.position, base.transform.forward, out this.hit))
			{
				// A collider named Head adds BASE_HEADSHOT_DAMAGE to the gun's damage.
				if (this.hit.collider.gameObject.name.Equals("Head"))
				{
					this.enemy = this.hit.transform.GetComponent<EnemyScript>();
					this.showFireEffect();
					this.shotDamage = this.mBulletDamage + Constants.BASE_HEADSHOT_DAMAGE;
					// The kill shot needs the flag to be set, a shot that would take the enemy
					// below zero, and a level that is not a multiple of 5. For example, level 10
					// always takes the normal damage path.
					if (Constants.isKillShot && this.enemy.health < this.shotDamage && PreferenceManager.getLevelNumber() % 5 != 0)
					{
						float distance = Vector3.Distance(this.enemy.gameObject.transform.position, base.transform.position);
						// Beyond 5 units the cinematic plays and the damage waits for
						// killShotAnimFinish. At 5 units or closer, the damage is applied at once.
						if (distance > 5f)
						{
							this.enemy.healthScript.enabled = false;
							this.PlayKillShot(this.hit);
							Methods.stopSound(this.enemy.stepsSound);
						}
						else
						{
							this.enemy.setDamage(this.shotDamage);
							// The head-shot banner shows only when the enemy still has positive
							// health that this shot exceeds, and only for objects whose name
							// contains Soldier.
							if (this.enemy.health < this.shotDamage && this.enemy.health > 0f && this.enemy.gameObject.name.Contains("Soldier"))
							{
								this.hud.ShowHeadShot();
							}
							if (this.enemy.gameObject.name.Contains("Soldier") && !Constants.isKillShot)
							{
								this.animateBloodSplat(this.hit.point);
							}
						}
					}
					else
					{
						this.enemy.setDamage(this.shotDamage);
						if (this.enemy.health < this.shotDamage && this.enemy.health > 0f && this.enemy.gameObject.name.Contains("Soldier"))
						{
							this.hud.ShowHeadShot();
						}
						if (this.enemy.gameObject.name.Contains("Soldier") && !Constants.isKillShot)
						{
							this.animateBloodSplat(this.hit.point);
						}
					}
				}
				// Checked apart from the Head test, using the tag of the hit transform. A body hit
				// deals only mBulletDamage.
				if (this.hit.transform.tag.Equals("enemy"))
				{
					this.enemy = this.hit.transform.GetComponent<EnemyScript>();
					this.showFireEffect();
					this.shotDamage = this.mBulletDamage;
					if (Constants.isKillShot && this.enemy.health < this.shotDamage && PreferenceManager.getLevelNumber() % 5 != 0)
					{
						float distance = Vector3.Distance(this.enemy.gameObject.transform.position, base.transform.position);
						if (distance > 5f)
						{
							this.enemy.healthScript.enabled = false;
							this.PlayKillShot(this.hit);
							Methods.stopSound(this.enemy.stepsSound);
						}
						else
						{
							this.enemy.setDamage(this.shotDamage);
							if (this.enemy.gameObject.name.Contains("Soldier") && !Constants.isKillShot)
							{
								this.animateBloodSplat(this.hit.point);
							}
						}
					}
					else
					{
						this.enemy.setDamage(this.shotDamage);
						if (this.enemy.gameObject.name.Contains("Soldier") && !Constants.isKillShot)
						{
							this.animateBloodSplat(this.hit.point);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Spawns four pooled fire effects 0.1 s apart, switching between the first two fire points and
	/// using the current aim angles.
	/// </summary>
	private IEnumerator showFireEffectRoutine()
	{
		int i = 0;
		while (i < 4)
		{
			FireEffectParticleScript fireEffect = PoolHandler.Instance.getFireEffect(this.firePoints[this.firePtIndex++ % 2].position);
			fireEffect.fire(base.transform.eulerAngles, this.fireMaterialId);
			i++;
			yield return new WaitForSeconds(0.1f);
		}
		yield break;
	}

	public void PlayKillShot(RaycastHit pos)
	{
		// Hides the aim and every object tagged Rocket, and blocks movement and firing until
		// killShot has restored time.
		this.waiting = true;
		this.hud.aim.SetActive(false);
		GameObject[] rockets = GameObject.FindGameObjectsWithTag("Rocket");
		this.isMovementDisabled = true;
		for (int count = rockets.Length, index = 0; index < count; index++)
		{
			rockets[index].SetActive(false);
		}
		base.StartCoroutine(this.killShot(pos));
	}

	/// <summary>
	/// Called by LeanTween when the bullet reaches the hit point. It applies the stored damage if
	/// the enemy still exists, and clearing waiting lets killShot begin to restore time.
	/// </summary>
	private void killShotAnimFinish()
	{
		if (this.enemy != null)
		{
			this.enemy.setDamage(this.shotDamage);
			if (this.enemy.gameObject.name.Contains("Soldier"))
			{
				this.animateBloodSplat(this.hit.point);
			}
		}
		this.waiting = false;
		this.killShotBullet.transform.position = this.origPos;
		this.killShotBullet.SetActive(false);
		Constants.isKillShot = false;
	}

	private void settflareOff()
	{
		this.flare.gameObject.SetActive(false);
	}

	private void settBlurOff()
	{
		this.blur.enabled = false;
	}

	private IEnumerator killShot(RaycastHit hit)
	{
		this.hud.hudItems.SetActive(false);
		Vector3 target = hit.point;
		this.flare.gameObject.SetActive(true);
		this.origPos = this.killShotBullet.transform.position;
		this.killShotBullet.SetActive(true);
		// Invoke delays use scaled time, so at a scale of 0.01 the 0.01 s and 0.04 s delays below
		// last about 1 s and 4 s of real time.
		Time.timeScale = 0.01f;
		LeanTween.move(this.killShotBullet, target, 0.07f).setOnComplete(new Action(this.killShotAnimFinish));
		base.Invoke("settflareOff", 0.01f);
		base.Invoke("settBlurOff", 0.04f);
		while (this.waiting)
		{
			yield return null;
		}
		// Time.deltaTime is scaled, so the increase starts small and grows. At 60 fps with a scale
		// of 0.01, the first step adds about 0.01/60 × 5 ≈ 0.0008.
		while (Time.timeScale < 1f)
		{
			Time.timeScale += Time.deltaTime * 5f;
			yield return null;
		}
		// The last step can overshoot, so the scale is set to exactly 1.
		Time.timeScale = 1f;
		this.isMovementDisabled = false;
		yield break;
	}

	public void onDown()
	{
		// The guard only applies while the button is already held. A first press is always
		// accepted.
		if (this.isPressed && (Methods.isPaused() || this.isMovementDisabled))
		{
			return;
		}
		this.isPressed = true;
		this.FireButton.SetSprite(15);
	}

	public void onUp()
	{
		// Winds the animators down after release: state 1 after 0.8 s, then state 0 after 2 s.
		base.StartCoroutine(this.SlowBarrel());
		base.StartCoroutine(this.StopBarrel());
		this.FireButton.SetSprite(16);
		this.isTouchOver = true;
		this.isPressed = false;
	}

	private void setGunsFiringRate()
	{
		// For a rate below 90, FIRE_RATE = 1 − rate/100. For example, rate 40 gives 0.6 s, rate 89
		// gives 0.11 s, and rate 90 or more gives 0.1 s. An unknown gun id returns −1, which gives
		// 1.01 s.
		float airgunRate = this.getAirgunRate(this.CurrentGun);
		if (airgunRate < 90f)
		{
			this.FIRE_RATE = 1f - (float)(airgunRate * 0.01);
		}
		else
		{
			this.FIRE_RATE = 0.1f;
		}
	}

	private void Start()
	{
		this.hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
		// The pools are created before any shot can take bullets or explosions from them.
		this.bulletPrefab.CreatePool<Bullet>();
		this.bulletPrefab.explosionPrefab.CreatePool<Explosion>();
		this.setGunsFiringRate();
		if (base.rigidbody)
		{
			// Stops physics from turning the object, so only OnDrag sets its rotation.
			base.rigidbody.freezeRotation = true;
		}
		this.originalRotation = base.transform.localRotation;
		this.Left = this.Gun1Left;
		this.Right = this.Gun1Right;
		this.MuzzleFlashLeft = this.Gun1MuzzleLeft;
		this.MuzzleFlashRight = this.Gun1MuzzleRight;
		// All per-gun scales are cached here before updateGun, which copies one of them into
		// MuzzleScale.
		this.MuzzleScale = this.MuzzleFlashLeft.transform.localScale;
		this.MuzzleScale1 = this.Gun1MuzzleLeft.transform.localScale;
		this.MuzzleScale2 = this.Gun2MuzzleLeft.transform.localScale;
		this.MuzzleScale3 = this.Gun3MuzzleLeft.transform.localScale;
		this.MuzzleScale4 = this.Gun4MuzzleLeft.transform.localScale;
		this.MuzzleScale5 = this.Gun5Muzzle.transform.localScale;
		this.MuzzleScale6 = this.Gun6Muzzle.transform.localScale;
		this.MuzzleScale7 = this.Gun7Muzzle.transform.localScale;
		this.MuzzleScale8 = this.Gun8Muzzle.transform.localScale;
		this.updateGun();
	}

	private void updateGun()
	{
		this.CurrentGun = PreferenceManager.getSelectedGun();
		this.fireMaterialId = 1;
		// The pitch floor is reset here and then raised for guns 5 to 7 (−30) and gun 8 (−40).
		this.minimumY = -60f;
		switch (this.CurrentGun)
		{
		case 1:
			this.setAllGunsFalse();
			this.Gun1.SetActive(true);
			this.Left = this.Gun1Left;
			this.Right = this.Gun1Right;
			this.MuzzleFlashLeft = this.Gun1MuzzleLeft;
			this.MuzzleFlashRight = this.Gun1MuzzleRight;
			this.MuzzleScale = this.MuzzleScale1;
			break;
		case 2:
			this.setAllGunsFalse();
			this.Gun2.SetActive(true);
			this.Left = this.Gun2Left;
			this.MuzzleFlashLeft = this.Gun2MuzzleLeft;
			this.MuzzleFlashRight = this.Gun2MuzzleRight;
			this.MuzzleScale = this.MuzzleScale2;
			break;
		case 3:
			this.setAllGunsFalse();
			this.Gun3.SetActive(true);
			this.Left = this.Gun3Left;
			this.Right = this.Gun3Right;
			this.MuzzleFlashLeft = this.Gun3MuzzleLeft;
			this.MuzzleFlashRight = this.Gun3MuzzleRight;
			this.MuzzleScale = this.MuzzleScale3;
			break;
		case 4:
			this.setAllGunsFalse();
			this.Gun4.SetActive(true);
			this.Left = this.Gun4Left;
			this.Right = this.Gun4Right;
			this.MuzzleFlashLeft = this.Gun4MuzzleLeft;
			this.MuzzleFlashRight = this.Gun4MuzzleRight;
			this.MuzzleScale = this.MuzzleScale4;
			break;
		case 5:
			this.minimumY = -30f;
			this.setAllGunsFalse();
			this.Gun5.SetActive(true);
			this.Left = this.Gun5Anim;
			// Guns 5 to 8 each have a single animator and flash. The Gun4 right-side animator and
			// flash fill the Right slots so the shared code has targets.
			this.Right = this.Gun4Right;
			this.MuzzleFlashLeft = this.Gun5Muzzle;
			this.MuzzleFlashRight = this.Gun4MuzzleRight;
			this.MuzzleScale = this.MuzzleScale5;
			break;
		case 6:
			this.minimumY = -30f;
			this.setAllGunsFalse();
			this.Gun6.SetActive(true);
			this.Left = this.Gun6anim;
			this.Right = this.Gun4Right;
			this.MuzzleFlashLeft = this.Gun6Muzzle;
			this.MuzzleFlashRight = this.Gun4MuzzleRight;
			this.MuzzleScale = this.MuzzleScale6;
			break;
		case 7:
			this.minimumY = -30f;
			this.setAllGunsFalse();
			this.Gun7.SetActive(true);
			this.Left = this.Gun7anim;
			this.Right = this.Gun4Right;
			this.MuzzleFlashLeft = this.Gun7Muzzle;
			this.MuzzleFlashRight = this.Gun4MuzzleRight;
			this.MuzzleScale = this.MuzzleScale7;
			break;
		case 8:
			this.minimumY = -40f;
			this.setAllGunsFalse();
			this.Gun8.SetActive(true);
			this.Left = this.Gun8anim;
			this.Right = this.Gun4Right;
			this.MuzzleFlashLeft = this.Gun8Muzzle;
			this.MuzzleFlashRight = this.Gun4MuzzleRight;
			this.MuzzleScale = this.MuzzleScale8;
			break;
		}
		// When the id matches no case, the gun objects and animators already in use stay as they
		// are.
		this.mBulletDamage = STATCONSTANTS.gunAttack[this.CurrentGun - 1];
		this.setGunsFiringRate();
	}

	private void setAllGunsFalse()
	{
		this.Gun1.SetActive(false);
		this.Gun2.SetActive(false);
		this.Gun3.SetActive(false);
		this.Gun4.SetActive(false);
		this.Gun5.SetActive(false);
		this.Gun6.SetActive(false);
		this.Gun7.SetActive(false);
		this.Gun8.SetActive(false);
	}

	public void updateGunAndRate()
	{
		this.updateGun();
	}

	private void OnEnable()
	{
		// Subscribed in OnEnable and removed in OnDisable, so each enable adds exactly one
		// handler.
		drag.OnGesture += this.OnDrag;
	}

	private void OnDisable()
	{
		drag.OnGesture -= this.OnDrag;
	}

	private void Update()
	{
		if (this.isPressed && (Methods.isPaused() || this.isMovementDisabled))
		{
			return;
		}
		// OnTap runs every frame while the button is held, but canFire limits real shots to one
		// per FIRE_RATE.
		if (this.isPressed)
		{
			this.OnTap();
		}
        // The Z key does the same as pressing and releasing the on-screen fire button.
        if(Input.GetKeyDown(KeyCode.Z))
        {
            this.onDown();
        }
        if(Input.GetKeyUp(KeyCode.Z))
        {
            this.onUp();
        }
	}

	private void showFireEffect()
	{
		// Stopping the routine by name before restarting it means a new shot restarts the burst
		// instead of running a second one.
		base.StopCoroutine("showFireEffectRoutine");
		base.StartCoroutine("showFireEffectRoutine");
	}

	private IEnumerator enableFire()
	{
		// Fire is re-armed and the muzzle flash plays only after the delay, so the flash and sound
		// follow the shot by FIRE_RATE.
		yield return new WaitForSeconds(this.FIRE_RATE);
		this.canFire = true;
		this.animateMuzzle();
		if (!this.isTouchOver)
		{
			this.Left.SetInteger("State", 2);
			this.Right.SetInteger("State", 2);
		}
		yield break;
	}

	private void animateMuzzle()
	{
		Methods.playSound(this.shellSound);
		if (this.SwitchMuzzle)
		{
			this.MuzzleFlashRight.SetActive(true);
			this.MuzzleFlashRight.transform.localScale = this.MuzzleScale;
			// The flash is scaled from full size down to zero over 0.3 s, and the right and left
			// sides alternate with separate sounds.
			LeanTween.scale(this.MuzzleFlashRight, Vector3.zero, 0.3f).setOnComplete(new Action(this.onMuzzleComplete));
			this.SwitchMuzzle = false;
			Methods.playSound(this.g1Sound);
		}
		else
		{
			this.MuzzleFlashLeft.SetActive(true);
			this.MuzzleFlashLeft.transform.localScale = this.MuzzleScale;
			LeanTween.scale(this.MuzzleFlashLeft, Vector3.zero, 0.3f).setOnComplete(new Action(this.onMuzzleComplete));
			this.SwitchMuzzle = true;
			Methods.playSound(this.g2Sound);
		}
	}

	private void onMuzzleComplete()
	{
		// Runs when a flash tween finishes. It reads SwitchMuzzle as it stands then, after
		// animateMuzzle has already flipped it.
		if (this.SwitchMuzzle)
		{
			this.MuzzleFlashRight.SetActive(false);
			this.MuzzleFlashLeft.transform.localScale = Vector3.zero;
		}
		else
		{
			this.MuzzleFlashLeft.SetActive(false);
			this.MuzzleFlashLeft.transform.localScale = Vector3.zero;
		}
	}

	private void animateBloodSplat(Vector3 pos)
	{
		// A single splat object is moved to the hit point and shown again for each hit.
		this.BloodSplat.transform.position = pos;
		this.BloodSplat.SetActive(true);
		base.StartCoroutine("disableBloodSplat");
	}

	private IEnumerator disableBloodSplat()
	{
		yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
		this.BloodSplat.SetActive(false);
		yield break;
	}

	private IEnumerator StopBarrel()
	{
		yield return new WaitForSeconds(2f);
		this.Left.SetInteger("State", 0);
		this.Right.SetInteger("State", 0);
		yield break;
	}

	private IEnumerator SlowBarrel()
	{
		yield return new WaitForSeconds(0.8f);
		this.Left.SetInteger("State", 1);
		this.Right.SetInteger("State", 1);
		yield break;
	}

	private void OnDrag(DragGesture gesture)
	{
		if (Methods.isPaused() || this.isMovementDisabled)
		{
			return;
		}
		this.isTouchOver = false;
		if (this.axes == MouseLook.RotationAxes.MouseXAndY)
		{
			// Turn = drag delta × deltaTime × sensitivity. For example, a 10-pixel drag at 0.016 s
			// and 250 gives 40 degrees.
			this.tempX = gesture.DeltaMove.x * (Time.deltaTime * this.sensitivity);
			this.tempY = gesture.DeltaMove.y * (Time.deltaTime * this.sensitivity);
			this.rotationX += this.tempX;
			this.rotationY += this.tempY;
			this.rotationY = Mathf.Clamp(this.rotationY, this.minimumY, this.maximumY);
			// Pitch is negated because a positive X rotation tilts the view down, so dragging up
			// raises the aim.
			Vector3 localEulerAngles = new Vector3(-this.rotationY, this.rotationX, 0f);
			base.transform.localEulerAngles = localEulerAngles;
		}
	}

	public void disableFireControl()
	{
		this.canFire = false;
	}

	public void enableFireControl()
	{
		this.canFire = true;
	}

	public int getAirgunRate(int id)
	{
		// Returns the saved rate for guns 1 to 8, or −1 for any other id.
		if (id == 1)
		{
			return PreferenceManager.getAirGunRate1();
		}
		if (id == 2)
		{
			return PreferenceManager.getAirGunRate2();
		}
		if (id == 3)
		{
			return PreferenceManager.getAirGunRate3();
		}
		if (id == 4)
		{
			return PreferenceManager.getAirGunRate4();
		}
		if (id == 5)
		{
			return PreferenceManager.getAirGunRate5();
		}
		if (id == 6)
		{
			return PreferenceManager.getAirGunRate6();
		}
		if (id == 7)
		{
			return PreferenceManager.getAirGunRate7();
		}
		if (id == 8)
		{
			return PreferenceManager.getAirGunRate8();
		}
		return -1;
	}
}
