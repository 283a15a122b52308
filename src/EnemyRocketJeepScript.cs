/*
 * Drives a rocket jeep. Each shot takes a rocket from the pool at firePosition and hands it the
 * jeep's fireDamage. The base fire loop skips its own direct damage only if isRocket is set.
 * Spawning shows the model and hides the blast and particles; death reverses that, adds a bonus,
 * and counts and logs the kill.
 */
using UnityEngine;

public class EnemyRocketJeepScript : EnemyScript
{
    const float animZ = 1;

    const float speed = 200;

    public ParticleSystem particles;
    EnemyRocketScript rocket;
    public GameObject model;
    public GameObject blastAnimObject;
    public AudioSource fireSound;

    public void onRocketJeepSpawn(float pHealth, float pStopDistace)
    {
        onSpawn(pHealth, pStopDistace);

        blastAnimObject.SetActive(false);
        model.SetActive(true);
        Methods.playParticles(particles, false);
        particles.gameObject.SetActive(false);
    }

    public override void OnGunFired()
    {
        base.OnGunFired();
        // The rocket field holds only the latest rocket and is overwritten on every shot.
        rocket = PoolHandler.Instance.getEnemyRocket(firePosition.position);
        rocket.followFire(fireDamage);

        if (!PreferenceManager.IsEnemey3)
        {
            PreferenceManager.IsEnemey3 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy Rocket Jeep";
            hud.onNewUnitSpawn();
        }
    }

    public override void OnStartingFire()
    {
    }



    public override void playDeathAnimation()
    {
        base.playDeathAnimation();
        // The particle object is reactivated before it plays, because spawning deactivated it.
        particles.gameObject.SetActive(true);
        model.SetActive(false);
        Methods.playParticles(particles, true);
        blastAnimObject.SetActive(true);
        Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_ROCKETJEEP_MIN, STATCONSTANTS.BONUS_ROCKETJEEP_MAX);
        Constants.kill_count_rocketjeep++;
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber() + ":RocketJeepKilled" + Constants.kill_count_rocketjeep);

    }
}
