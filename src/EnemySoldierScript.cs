/*
 * Drives a machine-gun soldier. onSpawn sets the walking pose and step sound and can show an arrow
 * marker, and OnStartingFire switches to the firing pose. Each shot plays the fire sound, kicks
 * the gun and steps the animation through Fire and IDle, while the damage itself comes from
 * EnemyScript's fire loop. Death stops those coroutines and sounds, hides the head area and arrow,
 * and adds a kill bonus.
 */
using UnityEngine;
using System.Collections;

public class EnemySoldierScript : EnemyScript
{
    public SoldierAnimScript anim;
    private AnimationClip clip;
    public GameObject gunObject;
    private Vector3 baseGunScale;

    public AudioSource fireSound;

    public GameObject HeadArea;

    public GameObject arrow;

    public GameObject model;

    /// <summary>
    /// This overload does not call the base onSpawn(float, float). The arrow is only switched on
    /// here, and playDeathAnimation is what hides it.
    /// </summary>
    public void onSpawn(bool pShowArrow)
    {
        fireSound.Stop();
        HeadArea.SetActive(true);
        Methods.playSound(stepsSound);
        LeanTween.rotateLocal(model, new Vector3(0, 10, 0), 0.1f).setUseEstimatedTime(true);
        if (pShowArrow)
        {
            arrow.SetActive(true);
        }
    }

    public override void OnStartingFire()
    {
        // Recorded before the first shot, because startFiring calls this ahead of the fire loop.
        // The recoil in OnGunFired returns the gun to this scale.
        baseGunScale = gunObject.transform.localScale;
        Methods.stopSound(stepsSound);
        LeanTween.rotateLocal(model, new Vector3(0, 40, 0), 0.1f).setUseEstimatedTime(true);
        anim.setAnimState(1);

    }

    public override void OnGunFired()
    {
        base.OnGunFired();
        Methods.playSound(fireSound);
        // The gun is squashed to 0.7 width and 1.3 height, then tweened back over 0.3 s.
        gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, baseGunScale.y * 1.3f, baseGunScale.z);
        LeanTween.scale(gunObject, baseGunScale, 0.3f);
        StartCoroutine("Fire");

    }

    IEnumerator Fire()
    {
        // With a fireRate of 0.5, a shot at time t sets state 1 at t + 0.5, when the next shot
        // lands, and IDle sets state 4 at t + 0.7.
        yield return new WaitForSeconds(fireRate);
        Debug.Log("Fire");
        anim.setAnimState(1);
        StartCoroutine("IDle");
    }

    IEnumerator IDle()
    {
        yield return new WaitForSeconds(0.2f);
        Debug.Log("DeFire");
        anim.setAnimState(4);
    }

    /// <summary>
    /// The fire poses, animation and sounds stop before base plays the death sound, so the
    /// footsteps and shots do not overlap it.
    /// </summary>
    public override void playDeathAnimation()
    {
        StopCoroutine("Fire");
        StopCoroutine("IDle");
        anim.setAnimState(2);
        arrow.SetActive(false);
        Methods.stopSound(stepsSound);
        fireSound.Stop();
        base.playDeathAnimation();
        HeadArea.SetActive(false);
        Constants.killBonus += Methods.getRandomNumber(STATCONSTANTS.BONUS_SOLDIER_MIN, STATCONSTANTS.BONUS_SOLDIER_MAX);
        Constants.kill_count_soldier++;

        // Unlike the other enemy types, the analytics event is sent only when
        // getGameTutorialShowin returns true.
        if (PreferenceManager.getGameTutorialShowin())
        {
            GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber() + ":MgSoldierKilled" + Constants.kill_count_soldier);
        }
    }
}
