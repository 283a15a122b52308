/*
 * Drives a tank enemy whose turret tracks the player once firing starts. Each shot plays a sound,
 * kicks the barrel and pushes the whole tank back, then tweens both back. Spawning shows the body
 * and turret and hides the blast object. Death swaps them for the blast and particles, unlocks an
 * achievement, adds a bonus and logs the kill, and the first start of fire shows the new-unit
 * notice once.
 */
using UnityEngine;
using System.Collections;

public class EnemyTankScript : EnemyScript
{
    const float animZ = 1;

    const float speed = 200;

    public GameObject tankBarrel;
    public GameObject tankTop;
    public GameObject body;
    public ParticleSystem particles;
    private Vector3 barrelBaseScale;
    private Vector3 basePosition;

    public GameObject blastAnimObject;

    public AudioSource fireSound;

    public void onTankSpawn(float pHealth, float pStopDistace)
    {
        onSpawn(pHealth, pStopDistace);
        Methods.playParticles(particles, false);
        body.SetActive(true);
        tankTop.SetActive(true);
        blastAnimObject.SetActive(false);
    }

    public override void OnGunFired()
    {
        base.OnGunFired();
        Methods.playSound(fireSound);

        barrelBaseScale = tankBarrel.transform.localScale;
        basePosition = transform.position;
        // A (1, 1, 1) barrel becomes (2, 0.5, 1) and tweens back over 0.3 s, while the tank is
        // pushed 0.5 units backward and moved back over 1 s.
        tankBarrel.transform.localScale = new Vector3(barrelBaseScale.x * 2, barrelBaseScale.y / 2, 1);
        transform.position = basePosition - transform.forward * 0.5f;

        LeanTween.scale(tankBarrel, barrelBaseScale, 0.3f);
        LeanTween.move(transform.gameObject, basePosition, 1f);
    }

    public override void OnStartingFire()
    {
        // Turret tracking begins only when firing starts, so the turret holds still while the tank
        // approaches.
        StartCoroutine("moveTankHead");
        if (!PreferenceManager.IsEnemey5)
        {
            PreferenceManager.IsEnemey5 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy Tank";
            hud.onNewUnitSpawn();
        }
    }

    IEnumerator moveTankHead()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            // The turret turns toward the player at up to 200 degrees per second, about 4 degrees
            // in a 0.02-second frame, so it lags behind rapid changes instead of snapping.
            Quaternion q = Quaternion.LookRotation(getTarget().transform.position - tankTop.transform.position);
            tankTop.transform.rotation = Quaternion.RotateTowards(tankTop.transform.rotation, q, speed * Time.deltaTime);
            yield return Methods._sync(this);
        }
    }

    public override void playDeathAnimation()
    {
        // The base call runs first, so the death sound plays before the body and turret are
        // hidden.
        base.playDeathAnimation();
        Methods.playParticles(particles, true);
        body.SetActive(false);
        tankTop.SetActive(false);
        blastAnimObject.SetActive(true);
        PlayServicesManager.UnlockAchievement("YOUR_TANK_KILLED_ACHIEVEMENT_ID");
        Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_TANK_MIN, STATCONSTANTS.BONUS_TANK_MAX);
        Constants.kill_count_tank++;
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber() + ":TankKilled" + Constants.kill_count_tank);
    }
}
