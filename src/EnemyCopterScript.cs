/*
 * Drives a helicopter enemy that circles the player once it comes within range. On death it stops
 * circling, spins three full turns while sinking over three seconds, and starts its death sound
 * and particles two seconds in. The first start of fire shows the new-unit notice once.
 */
using UnityEngine;
using System.Collections;

public class EnemyCopterScript : EnemyScript
{
    const float speed = 5;
    public ParticleEmitter particles;
    public override void playDeathAnimation()
    {
        PlayServicesManager.UnlockAchievement("YOUR_CHOPPER_KILLED_ACHIEVEMENT_ID");
        Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_COPTER_MIN, STATCONSTANTS.BONUS_COPTER_MAX);
        Constants.kill_count_copter++;
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber() + ":CopterKilled" + Constants.kill_count_copter);

        StopCoroutine("rotateAroundPlayer");
        // 1080 degrees in 3 seconds is three turns, ending together with the 3-second sink to y =
        // -10.
        LeanTween.rotateY(gameObject, 1080, 3f);
        LeanTween.moveY(gameObject, -10, 3f);
        StartCoroutine("showParticles");
        Invoke("crashSound", 2f);
    }

    IEnumerator showParticles()
    {
        yield return new WaitForSeconds(2f);
        Methods.playSound(deathSound);
        particles.emit = true;
    }


    public override void OnStartingFire()
    {
        StartCoroutine("rotateAroundPlayer");
        if (!PreferenceManager.IsEnemey4)
        {
            PreferenceManager.IsEnemey4 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy Heli copter";
            hud.onNewUnitSpawn();
        }
    }

    IEnumerator rotateAroundPlayer()
    {

        while (true)
        {
            // speed is 5 degrees per second about the world up axis through the player, so one
            // full circle takes 72 seconds.
            transform.RotateAround(getTarget().transform.position, Vector3.up, speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }


    public void onCopterSpawn(float pHealth, float pStopDistace)
    {
        onSpawn(pHealth, pStopDistace);
        // Emission is switched off on spawn because the death sequence leaves it on.
        particles.emit = false;
    }


}
