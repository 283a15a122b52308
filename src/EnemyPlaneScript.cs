/*
 * Drives a plane enemy that spawns with its trail emitter off. Flight, firing and turning come
 * from EnemyScript's plane routine when the enemy has no NavMeshAgent and isPlane is set. On death
 * it tweens to local height 2 over one second, emits particles, adds a bonus and logs the kill.
 */
using UnityEngine;

public class EnemyPlaneScript : EnemyScript
{
    const float animZ = 1;

    const float speed = 200;

    public ParticleEmitter particles;

    EnemyRocketScript rocket;

    public AudioSource fireSound;

    public void onPlaneSpawn(float pHealth, float pStopDistace)
    {
        onSpawn(pHealth, pStopDistace);
        particles.emit = false;
    }

    public override void OnGunFired()
    {
        base.OnGunFired();

        if (!PreferenceManager.IsEnemey6)
        {
            PreferenceManager.IsEnemey6 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy F22 Plane";
            hud.onNewUnitSpawn();
        }

    }

    public override void OnStartingFire()
    {

    }

    public override void playDeathAnimation()
    {
        base.playDeathAnimation();
        // moveLocalY tweens to local y = 2, not up by 2.
        LeanTween.moveLocalY(gameObject, 2f, 1f);
        Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_PLANE_MIN, STATCONSTANTS.BONUS_PLANE_MAX);
        Constants.kill_count_plane++;
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber() + ":PlaneKilled" + Constants.kill_count_plane);
        particles.emit = true;
    }
}
