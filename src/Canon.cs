/*
 * Spawns pooled bullets from a stored transform, either flying straight or homing on a target.
 * setFire must be called first, because it stores the spawn transform that getBullet reads. Player
 * cannons then fire one shot after startDelay. CPU cannons start a repeating coroutine, which
 * stopCPUFire ends by name. Player cannons take their damage from the saved attack value of the
 * selected gun.
 */
using UnityEngine;
using System.Collections;

public class Canon : MonoBehaviour
{
	
	public Bullet bulletPrefab;
	public Constants.Bullet_Pattern mBulletPattern;
	public bool isFiredByPlayer = true;
	public bool isTriggerOn;
	public float rateOfFire = 0.25f;
	public float angleOfFire = 90.0f;
	public int numberOfBullets = 2;
	public float bulletSpeed = 10.0f;
	public float startDelay = 1.0f;
	public float followShotTolerance = 2.0f;
	public bool isPlayerBullet = true;
	
	private Transform BulletTransform;
	public float mBulletDamage = 0.0f;
	
	private bool isFiring;	
	
	// Use this for initialization
	void  Start ()
	{
		if(isFiredByPlayer)
		{
			setBulletDmaage();
		}
		if(!isFiredByPlayer)
		{
			
		}
		if(isTriggerOn)
		{
			triggerOn();
		}
		ObjectPool.CreatePool<Bullet>(bulletPrefab);
	}
	
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void triggerOn(){
		isTriggerOn = true;
		if(!isFiring){
			isFiring = true;
		}
	}
	
	public void triggerOff(){
		isTriggerOn = false;
	}
	
	public void setFire(Transform posTransform){
		BulletTransform = posTransform;
		if(isFiredByPlayer) {
			Invoke("Fire", startDelay);
		}
		else {
			// The coroutine is started by name so stopCPUFire can stop it with the same string.
			StartCoroutine("continuousFire", startDelay);
		}
	}
	
	public void stopCPUFire(){
		StopCoroutine("continuousFire");
	}
	
	private void Fire()
	{
		// Skips the shot while the cannon's object is inactive, so a pending Invoke spawns nothing
		// for a hidden cannon.
		if(!gameObject.activeSelf)
		{
			return;
		}
		switch(mBulletPattern)
		{
		case Constants.Bullet_Pattern.STRAIGHT:straightFire();break;
		case Constants.Bullet_Pattern.FOLLOW: followFire();break;
		}
		if(isTriggerOn) {
		}
		else {
			isFiring = false;
		}
	}
	
	/// <summary>
	/// After the start delay, one shot every rateOfFire seconds; 0.25 gives four shots a second.
	/// </summary>
	private IEnumerator continuousFire(float delay){
		yield return new WaitForSeconds(delay);
		while(true){
			Fire();
			yield return new WaitForSeconds(rateOfFire);
		}
	}
	
	private void straightFire()
	{
		Bullet itemInstance = getBullet();
		itemInstance.shootSpeed = bulletSpeed;
		itemInstance.fire();
	}
	
	private void followFire()
	{
		GameObject item;
		if(isFiredByPlayer) {
			item = GameObject.FindGameObjectWithTag(Constants.T_ENEMY);
			// If no object in the scene is tagged as an enemy, a player cannon fires nothing.
			if(item == null) return;
		} else {
			item = GameObject.FindGameObjectWithTag(Constants.T_PLAYER).gameObject;
		}
		
		Bullet itemInstance = getBullet();
		itemInstance.shootSpeed = bulletSpeed;
		itemInstance.startFollowShot(item, bulletSpeed, followShotTolerance);
	}
	
	private Bullet getBullet() {
		
		Bullet bulletInstance = ObjectPoolExtensions.Spawn<Bullet>(bulletPrefab, BulletTransform.position, BulletTransform.rotation);
		// CPU cannons pass whatever mBulletDamage holds, which is zero unless it is set in the
		// inspector.
		bulletInstance.onSpawn(isPlayerBullet, mBulletDamage);
		
		return bulletInstance;
	}
	
	private void setBulletDmaage()
	{
		mBulletDamage =  PreferenceManager.getAirGunAttack(Constants.currentSelectedGunAttack);
	}
}
