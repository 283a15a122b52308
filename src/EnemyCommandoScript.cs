/*
 * Drives a rocket soldier. It tweens its model into a firing pose when it starts shooting,
 * launches a pooled enemy rocket on each shot and gives the gun a squash-and-return recoil. The
 * Fire and IDle coroutines step the animation state after each shot, and death stops both and sets
 * the death state. The first start of fire shows the new-unit notice once.
 */
using UnityEngine;
using System.Collections;

public class EnemyCommandoScript : EnemyScript
{
    const float speed = 200;
    public SoldierAnimScript anim;
    public GameObject gunObject;
    public GameObject model;
    private Vector3 baseGunScale;

    EnemyRocketScript rocket;

    /// <summary>
    /// This overload takes no arguments and does not call the base onSpawn(float, float), so it
    /// only sets the walking pose and the step sound.
    /// </summary>
    public void onSpawn()
    {
        LeanTween.rotateLocal(model, new Vector3(0, 10, 0), 0.1f).setUseEstimatedTime(true);
        Methods.playSound(stepsSound);
    }
    public override void OnStartingFire()
    {
        LeanTween.rotateLocal(model, new Vector3(0, 40, 0), 0.1f).setUseEstimatedTime(true);
        Methods.stopSound(stepsSound);
        // startFiring calls this before the fire loop starts, so the resting gun scale is recorded
        // before OnGunFired first squashes the gun.
        baseGunScale = gunObject.transform.localScale;
        anim.setAnimState(1);

        if (!PreferenceManager.IsEnemey1)
        {
            PreferenceManager.IsEnemey1 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Rocket Enemy";
            hud.onNewUnitSpawn();
        }


    }

    public override void OnGunFired()
    {
        base.OnGunFired();
        rocket = PoolHandler.Instance.getEnemyRocket(firePosition.position);
        rocket.followFire(fireDamage);
        // Recoil turns a 1×1 gun scale into 0.7×1.3, and the next line tweens it back to
        // baseGunScale over 0.3 seconds.
        gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, baseGunScale.y * 1.3f, baseGunScale.z);
        LeanTween.scale(gunObject, baseGunScale, 0.3f);
        // Fire waits 0.2 s and sets state 1, then IDle waits 0.5 s more and sets state 4. Both are
        // started by name so playDeathAnimation can stop them by the same strings.
        StartCoroutine("Fire");
    }

    public override void playDeathAnimation()
    {
        // This override does not call base.playDeathAnimation, so the base death sound and
        // achievement unlock are not made for this unit.
        Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_COMANDER_MIN, STATCONSTANTS.BONUS_COMANDER_MAX);
        Constants.kill_count_rocket++;
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber() + ":RocketSoldierKilled" + Constants.kill_count_rocket);
        StopCoroutine("Fire");
        StopCoroutine("IDle");
        anim.setAnimState(2);
        Methods.stopSound(stepsSound);
    }

    IEnumerator Fire()
    {
        yield return new WaitForSeconds(0.2f);
        Debug.Log("Fire");
        anim.setAnimState(1);
        StartCoroutine("IDle");
    }

    IEnumerator IDle()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log("DeFire");
        anim.setAnimState(4);
    }

    IEnumerator moveHead()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            Quaternion q = Quaternion.LookRotation(getTarget().transform.position - transform.position);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, q, speed * Time.deltaTime);
            yield return Methods._sync(this);
        }
    }

}
