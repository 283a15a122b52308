/*
 * Runs a boss enemy that swaps its model for a blast object and particles on death and then ends
 * the level five seconds later through lvlComplete. Spawning resets those visuals. The first shot
 * it fires sets a stored flag, so the new-unit notice shows only once.
 */
using UnityEngine;

public class EnemyBossScript : EnemyScript
{
    const float animZ = 1;

    const float speed = 200;

    public ParticleSystem particles;

    public GameObject blastAnimObject;

    public GameObject model;

    public AudioSource fireSound;


    public void onBossSpawn(float pHealth, float pStopDistace)
    {
        onSpawn(pHealth, pStopDistace);
        Methods.playParticles(particles, false);
        blastAnimObject.SetActive(false);
        model.SetActive(true);

    }

    public override void OnGunFired()
    {
        base.OnGunFired();
        if (!PreferenceManager.IsEnemey7)
        {
            PreferenceManager.IsEnemey7 = true;
            Debug.Log("For 1st Time" + gameObject.name);
            HudScript hud = Methods.getHud();
            Constants.NEW_UNIT_NAME = "Enemy Boss Tank";
            hud.onNewUnitSpawn();
        }
    }

    /// <summary>
    /// Uses the inherited hud field, which EnemyScript.onSpawn fills, so the boss must have been
    /// spawned through onBossSpawn first.
    /// </summary>
    void lvlComplete()
    {
        hud.player.hideGuns();
        hud.resetPowers();
        hud.lvlComplete();
    }

    public override void OnStartingFire()
    {
    }

    public override void playDeathAnimation()
    {
        base.playDeathAnimation();
        Methods.playParticles(particles, true);
        model.SetActive(false);
        blastAnimObject.SetActive(true);
        // The bonus range here is the literal 26 to 29 rather than a STATCONSTANTS pair.
        Constants.killBonus += Methods.getRandomNumber(26, 29);
        GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber() + ":BossKiled");
        // lvlComplete is invoked by its name string, so renaming that method stops the level from
        // ending. The delay leaves the blast showing before the level-complete screen.
        Invoke("lvlComplete", 5f);
    }
}
