/*
 * Drives a machine-gun jeep. Spawning shows the model and hides both the blast object and the
 * particle object. Death reverses that, adds a kill bonus, counts the kill and logs an analytics
 * event. Its first shot shows the new-unit notice once.
 */
using UnityEngine;

public class EnemyMGJeepScript : EnemyScript
{
    const float animZ = 1;

    const float speed = 200;

    public ParticleSystem particles;

    public GameObject model;

    public GameObject blastAnimObject;

    public AudioSource fireSound;

    public void onMgJeepSpawn(float pHealth, float pStopDistace)
    {
        onSpawn(pHealth, pStopDistace);

        model.SetActive(true);
        blastAnimObject.SetActive(false);
        Methods.playParticles(particles, false);
        // The particle object is deactivated as well as stopped, and playDeathAnimation
        // reactivates it before playing it, so those two steps must stay paired.
        particles.gameObject.SetActive(false);
    }

    public override void OnGunFired()
    {
        base.OnGunFired();
        if (!PreferenceManager.IsEnemey2)
        {
            PreferenceManager.IsEnemey2 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy MG Jeep";
            hud.onNewUnitSpawn();
        }
    }

    public override void OnStartingFire()
    {
    }


    public override void playDeathAnimation()
    {
        // The base call comes first, so the death sound and achievement unlock happen before the
        // model is swapped for the blast.
        base.playDeathAnimation();
        particles.gameObject.SetActive(true);
        Methods.playParticles(particles, true);
        model.SetActive(false);
        blastAnimObject.SetActive(true);
        Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_MGJEEP_MIN, STATCONSTANTS.BONUS_MGJEEP_MAX);
        Constants.kill_count_mgJeep++;
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber() + ":MgJeepKilled" + Constants.kill_count_mgJeep);
    }
}
