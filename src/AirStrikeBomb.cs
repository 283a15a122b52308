using UnityEngine;
using System.Collections;

public class AirStrikeBomb : MonoBehaviour {
	
	private const float RECYCLE_TIME = 1.5f;
	
	public ParticleEmitter particles;	
	
	private float playerY ;
	private float diff ;
	private float speed = 30.0f;
	
	// Use this for initialization
	void Start ()
	{
	
	}

	//UPDATE
	void Update() 
	{
	}
	
	/// <summary>
	/// Pooled bombs are reused, so this undoes the hidden renderer and active particles left by the
	/// previous explosion.
	/// </summary>
	private void onSpawn(){
		renderer.enabled = true;
		particles.emit = false;
		particles.collider.enabled = false;
	}
	
	public void dropBomb(float pY){
		onSpawn();
		playerY = pY;
		StartCoroutine("drop");
	}
	
	IEnumerator drop() {
		while (true) {
			yield return new WaitForEndOfFrame();
			
			// The bomb explodes once it is within 0.5 units above the player's height, or below it,
			// so a long frame cannot carry it past. At speed 30 and 60 frames per second, one frame
			// moves it 0.5 units.
			diff = transform.position.y - playerY;
			
			transform.Translate(0, -(speed*Time.deltaTime), 0);
			
			if(diff <= 0.5f) {
				StopCoroutine("drop");
				playExplosion();	
			}
			yield return Methods._sync(this);
		}
	}
	
	private void  KillEnemies(){
		GameObject[] EnemyArray = GameObject.FindGameObjectsWithTag(Constants.T_ENEMY);		
		int count = EnemyArray.Length;
		Debug.Log("SIZE::::::::::::::" + count);
		for(int i=0;i<count;i++)
		{
			EnemyScript ES = EnemyArray[i].GetComponent<EnemyScript>();
			// Invulnerable is cleared first so the 1000 damage always lands.
			ES.Invulnerable = false;
			ES.setDamage(1000);
			
		}
	}
	
	private void playExplosion() {
		// Enemies are wiped only outside the tutorial; the tutorial still shows the explosion.
		if(!PreferenceManager.getGameTutorialShowin()){
			KillEnemies();
		}
		Methods.playSound(audio);
		renderer.enabled = false;
		particles.collider.enabled = true;
		particles.emit = true;		
		StartCoroutine("recycleBomb");
	}
	
	/// <summary>
	/// The wait lets the particles play before the bomb goes back to the pool.
	/// </summary>
	private IEnumerator recycleBomb(){
		yield return new WaitForSeconds(RECYCLE_TIME);
		this.Recycle<AirStrikeBomb>();
	}
}
