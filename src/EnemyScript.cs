/*
 * Provides the behaviour shared by every enemy type. onSpawn resets health and state, finds the
 * HUD and the player, and starts one movement coroutine chosen by whether a NavMeshAgent exists
 * and by isPlane or isCopter. Movement stops at stopDistance and calls startFiring, whose
 * startFire loop calls the overridable OnGunFired and damages the player every fireRate seconds
 * until the player dies. setDamage lowers health; on the killing hit it raises OnEnemyKilled,
 * stops everything, plays the subclass death animation and recycles the enemy after recycleDelay.
 * Coroutines are started and stopped by name strings, so renaming them breaks stopping.
 */
using UnityEngine;
using System.Collections;
using System;


public class EnemyScript : MonoBehaviour
{
    /// <summary>
    /// Static, so one subscription hears every enemy's death; it is raised once per death because
    /// setDamage checks isAlive.
    /// </summary>
    public static event Action OnEnemyKilled;
    
    /// <summary>
    /// Set together with health on each spawn. setHealthBar divides by it, so 30 health of 120
    /// gives a bar fraction of 0.25.
    /// </summary>
    private float MAX_HEALTH = 0;

    public Canon gun;

    public float rotationSpeed;

    public float moveSpeed;

    private GameObject target;

    public float health;

    private float stopDistance;

    private Bullet hitBullet;

    private PlayerScript playerScript;

    private bool isFiring;

    private bool isAlive;

    private Transform targetTransform;

    NavMeshAgent self;

    float distance;

    public float fireRate;

    public float fireDamage;

    public float startDelay;

    RaycastHit hit;

    public Transform firePosition;

    public GameObject MuzzleFlash;

    public GameObject fireComponent;

    public GameObject Head;

    public float recycleDelay;

    private Vector3 MuzzleScale;

    public AudioSource deathSound;

	public AudioSource secondaryDeathSound;

    public HudScript hud;

    public bool isRocket;

    bool isInVul = false;

    public HealthScript healthScript;

    public bool Invulnerable 
    {
        get
        {
            return isInVul;
        }

        set
        {
            isInVul = value;
        }
    }

    void Start()
    {
		

    }



    public bool isPlane;

    public bool isCopter;

    public float planeFireDistance;

    public float planeReturnDistance;

    public float planeLookBackTime;

    public float movementSpeed;


    /// <summary>
    /// Flips between -1 and 1 each frame in the movement loops, so the tiny sideways nudge cancels
    /// out over every two frames.
    /// </summary>
    float offsetForShake = -1;

    public AudioSource stepsSound;

    public void onSpawn(float pHealth, float pStopDistamce)
    {
        Constants.totalSpawn++;
        if (Constants.totalEnemies < Constants.totalSpawn)
        {
        }


        healthScript = gameObject.GetComponent<HealthScript>();
        MAX_HEALTH = health = pHealth;
        stopDistance = pStopDistamce;
        isAlive = true;
        isFiring = false;
        gameObject.collider.enabled = true;
        if (Head != null)
        {
            Head.SetActive(true);
        }

        // Looked up on every spawn. FindGameObjectWithTag returns null when no object has the tag,
        // and the GetComponent call would then throw.
        hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();

        // These lookups run while self is null: once for enemies with an agent, and on every spawn
        // for enemies without one.
        if (self == null)
        {
            self = gameObject.GetComponent<NavMeshAgent>();
            target = GameObject.FindGameObjectWithTag("Player");
            targetTransform = target.transform;
            playerScript = target.GetComponent<PlayerScript>();
            if (MuzzleFlash != null)
            {
                MuzzleScale = MuzzleFlash.transform.localScale;
            }
        }


        // An agent means navmesh pathing. Otherwise isPlane takes precedence over isCopter, and
        // with neither set no movement starts.
        if (self != null)
        {
            self.enabled = true;
            self.stoppingDistance = stopDistance;
            StartCoroutine("moveToTargetNavMesh");
        }
        else
        {
            if (isPlane)
            {
                StartCoroutine("planeStraightRoutine");
            }
            else if (isCopter)
            {
                StartCoroutine("moveToTargetSimple");
            }
        }

        // The bar stays hidden until setHealthBar runs on the first damage.
        healthScript.enabled = false;

    }

    IEnumerator moveToTargetNavMesh()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

            offsetForShake *= -1;
            transform.Translate(0.000001f * offsetForShake, 0, 0);


            if (target != null)
            {
                if (!playerScript.isPlayerDead())
                {
                    distance = Vector3.Distance(targetTransform.position, transform.position);
                    // Beyond stopDistance, the agent's destination is refreshed to the player's
                    // position every frame. Within it, the enemy faces the player and starts
                    // firing once, because isFiring blocks repeat calls.
                    if (distance > stopDistance)
                    {
                        if (gameObject.activeSelf)
                        {
                            self.destination = targetTransform.position;
                        }
                    }
                    else
                    {
                        if (!isFiring)
                        {
                            transform.LookAt(targetTransform.position);
                            startFiring();
                        }
                    }
                }
                else
                {
                    // After the player dies only the fire loop stops; this movement loop keeps
                    // running.
                    if (isFiring)
                    {
                        stopFiring();
                    }
                }
            }
            yield return Methods._sync(this);
        }
    }

    IEnumerator moveToTargetSimple()
    {
        customLookAt();
        while (true)
        {
            yield return new WaitForEndOfFrame();
            offsetForShake *= -1;
            transform.Translate(0.000001f * offsetForShake, 0, 0);

            if (target != null)
            {
                if (!playerScript.isPlayerDead())
                {
                    distance = Vector3.Distance(targetTransform.position, transform.position);
                    if (distance > stopDistance)
                    {
                        // The Slerp factor is rotationSpeed times the frame time, so a speed of 2
                        // at 0.02 s covers 0.04 of the remaining turn per frame. Height is then
                        // pinned at 55.
                        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
                        transform.position += transform.forward * moveSpeed * Time.deltaTime;
                        transform.position = new Vector3(transform.position.x, 55, transform.position.z);
                    }
                    else
                    {
                        if (!isFiring)
                        {
                            startFiring();
                            // stopMovement ends this loop itself, so chasing does not resume after
                            // firing begins.
                            stopMovement();
                        }
                    }
                }
                else
                {
                    if (isFiring)
                    {
                        stopFiring();
                    }
                }
            }
            yield return Methods._sync(this);
        }
    }

    IEnumerator planeStraightRoutine()
    {
        customLookAt();
        Vector3 startPos = transform.position;
        float distance = Vector3.Distance(transform.position, target.transform.position);
        bool hasFired = false;

        while (true)
        {
            yield return null;
            transform.position += transform.forward * movementSpeed * Time.deltaTime;

            distance = Vector3.Distance(transform.position, target.transform.position);

            // hasFired latches the first time the plane comes within planeFireDistance. Once it is
            // beyond planeReturnDistance, a 180° turn is tweened and the latch cleared. Nothing
            // here resets isFiring, so startFire begins on the first pass only and then runs on
            // its own timer.
            if (!hasFired)
            {
                if (distance < planeFireDistance)
                {
                    hasFired = true;
                    if (!isFiring)
                    {
                        startFiring();
                    }
                }
            }
            else
            {
                if (distance > planeReturnDistance)
                {
                    // The turn targets the current heading plus 180, so 90° ends at 270°.
                    // OnRotationComplete then re-aims at the player.
                    LeanTween.rotateY(gameObject, transform.eulerAngles.y + 180, planeLookBackTime).setOnComplete(OnRotationComplete);
                    hasFired = false;
                }
            }
            yield return Methods._sync(this);
        }
    }

    public void OnRotationComplete()
    {
        Debug.Log("OnRotationComplete");
        customLookAt();
    }

    void customLookAt()
    {
        transform.LookAt(target.transform.position);
        // Pitch and roll are zeroed so only the heading follows the target.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }

    void stopFiring()
    {
        isFiring = false;
        StopCoroutine("startFire");
    }

    void startFiring()
    {
        isFiring = true;
        // OnStartingFire runs before the fire loop starts, so subclasses can cache scales and set
        // poses that OnGunFired relies on.
        OnStartingFire();
        StartCoroutine("startFire");
    }

    void OnTriggerEnter(Collider collider)
    {
        // Triggers are matched by the collider's object name. An airstrike clears Invulnerable
        // first whenever getGameTutorialShowin returns false.
        if (collider.name.Equals("A_Explosion"))
        {
            if (!PreferenceManager.getGameTutorialShowin())
            {
                Invulnerable = false;
            }
            this.setDamage(Constants.AIRSTRIKE_DAMAGE);
        }

        if (collider.name.Equals("Mine"))
        {
            MineItemScript mineItem = collider.GetComponent<MineItemScript>();
            if (mineItem != null)
            {
                this.setDamage(mineItem.Damage);
                // The mine is recycled after dealing its damage, so it hits once.
                mineItem.onRecycle();
            }
        }

        if (collider.name.Equals("P_Explosion"))
        {
            this.setDamage(Constants.LASER_DAMAGE);
        }
    }


    void setHealthBar()
    {
        // A dead enemy's bar is left as it was.
        if(!isAlive) return;

        // While the kill-shot flag is on, the bar is hidden for every enemy except those whose
        // object name contains "7".
        if (Constants.isKillShot && !gameObject.name.Contains("7"))
        {
            healthScript.enabled = false;
        }
        else {
            healthScript.enabled = true;
        }
        healthScript.setHealth(health / MAX_HEALTH);
    }

    public void setDamage(float damage)
    {

        // Invulnerable blocks only the health loss; the bar refresh and the death check still run.
        if (!Invulnerable)
        {
            health -= damage;
        }

        setHealthBar();

        // isAlive makes this block run once, even if more hits arrive before recycling.
        if (health <= 0 && isAlive)
        {
            LMC.g_enemyUnitsRemaining--;

            //Lastenemy
            if (LMC.g_enemyUnitsRemaining == 1)
            {
                // setkillShot checks the count again after 0.6 s, so the flag is set only if
                // exactly one unit is still counted then.
                StartCoroutine("setkillShot");
            }

            healthScript.enabled = false;
            if (Head != null)
            {
                Head.SetActive(false);
            }
            if (OnEnemyKilled != null)
            {
                OnEnemyKilled();
            }
            isAlive = false;
            // Disabling the collider stops further trigger hits. stopFiring and stopMovement then
            // end the coroutines by name.
            transform.collider.enabled = false;
            stopFiring();
            stopMovement();
            if (self != null)
            {
                self.enabled = false;
            }

            float dis = Vector3.Distance(playerScript.gameObject.transform.position, gameObject.transform.position);
            // Kills farther than 35 units from the player show the HUD's distance-shot message.
            if (dis > 35)
            {
                hud.ShowDistanceShot();
            }
            playDeathAnimation();
            // recycleSelf waits recycleDelay before calling Recycle, giving the death animation
            // time to play.
            StartCoroutine("recycleSelf");
        }
    }

    void stopMovement()
    {
        if (self != null)
        {
            StopCoroutine("moveToTargetNavMesh");
        }
        else
        {
            StopCoroutine("moveToTargetSimple");
            StopCoroutine("planeStraightRoutine");
        }
    }

    
    IEnumerator recycleSelf()
    {
        yield return new WaitForSeconds(recycleDelay);
        this.Recycle();
    }



    public virtual void playDeathAnimation()
    {
        // Soldier deaths alternate between the two sounds through the static soundBool, which is
        // shared by all soldiers.
        if (gameObject.name.Contains("Soldier"))
        {
            if (Constants.soundBool)
            {
                Methods.playSound(deathSound);
                Constants.soundBool = false;
            }
            else
            {
                Methods.playSound(secondaryDeathSound);
                Constants.soundBool = true;
            }
        }
        else
        {
            Methods.playSound(deathSound);
        }


        PlayServicesManager.UnlockAchievement("YOUR_ENEMY_KILLED_ACHIEVEMENT_ID"); 
    }

    IEnumerator setkillShot()
    {
        yield return new WaitForSeconds(0.6f);

        if (LMC.g_enemyUnitsRemaining == 1)
        {
            Constants.isKillShot = true;
        }
    }


    IEnumerator startFire()
    {

        yield return new WaitForSeconds(startDelay);
        // The first shot comes startDelay after firing starts, then one every fireRate: a
        // startDelay of 1 and fireRate of 2 fire at 1, 3 and 5 seconds. The player-dead check runs
        // only between shots.
        while (!playerScript.isPlayerDead())
        {
            Vector3 firePos = firePosition == null ? transform.position : firePosition.position;
            OnGunFired();
            // Enemies with isRocket set pass fireDamage to a pooled rocket instead of hitting the
            // player directly here.
            if (!isRocket)
            {
                playerScript.CalculateEnemyDirection(transform);
                playerScript.setDamage(fireDamage);
            }
            yield return new WaitForSeconds(fireRate);
        }

    }



    public virtual void OnGunFired()
    {
        Vector3 look = new Vector3(playerScript.transform.position.x, playerScript.transform.position.y, playerScript.transform.position.z);

        // Planes keep their flight heading; every other enemy snaps to face the player on each
        // shot.
        if (!isPlane)
        {
            transform.LookAt(look);
        }
        else
        {
        }

        if (MuzzleFlash != null)
        {
            animateMuzzle();
        }
    }

    public virtual void OnStartingFire()
    {

    }

    void animateMuzzle()
    {
        MuzzleFlash.SetActive(true);
        MuzzleFlash.transform.localScale = MuzzleScale;
        // The flash appears at its cached scale, shrinks to zero over 0.1 s, and onMuzzleComplete
        // then hides it.
        LeanTween.scale(MuzzleFlash, Vector3.zero, 0.1f).setOnComplete(onMuzzleComplete);
    }

    void onMuzzleComplete()
    {
        MuzzleFlash.SetActive(false);

    }



    /// <summary>
    /// Returns the Player-tagged object cached by onSpawn, or null before that lookup has run.
    /// </summary>
    public GameObject getTarget()
    {
        return target;
    }
}
