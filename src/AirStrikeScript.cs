/*
 * Flies a jet from its start position toward the player and releases a batch of pooled bombs once
 * it is level with the player along the z axis. setPowerDetails sets the bomb count from the saved
 * air strike level and records the jet's start position, so it runs before the pool is built, and
 * launchStrike moves the jet back to that position for each strike. The moveJets coroutine moves
 * the jet and drops the bombs, and recycleSelf stops it five seconds later, raises
 * OnAirstrikeComplete and hides the jet.
 */
using UnityEngine;
using System.Collections;

public class AirStrikeScript : MonoBehaviour {
	
	private const float MAX_THROW_ANGLE = 15.0f;
	private const float DROP_BOMB_DISTANCE = 0.2f;
	private const float ROTATION_SPEED = 100.0f;
	
	public GameObject player;
	public GameObject jet;	
	public AirStrikeBomb bombPrefab;
	
	private float distance;
	
	private int mAirStrikeLevel = 0;
	private int mTotalBombs=0;
	private bool bombsDropped;
	private Vector3 startingPos;
	
	
	public static event System.Action OnAirstrikeComplete;
	
	public AudioSource jetSound;
	public AudioSource launchSound;
	
	public float SPEED=100.0f; 
	
	void Start()
	{
		setPowerDetails();
		// The pool size equals the bomb count, so one pool holds a full drop.
		ObjectPool.CreatePool<AirStrikeBomb>(bombPrefab, mTotalBombs);
	}
	
		
	public void launchStrike()
	{
		resetPowerSettings();		
		StartCoroutine("moveJets");
		Methods.playSound(jetSound);
		jet.SetActive(true);
	}
	
	public void resetPowerSettings(){
		bombsDropped = false;
		jet.transform.position = startingPos;
		jet.transform.LookAt(player.transform.position);
		// Zeroes the pitch after LookAt so the jet flies level toward the player and does not dive
		// toward it.
		jet.transform.eulerAngles = new Vector3(0,jet.transform.eulerAngles.y,jet.transform.eulerAngles.z);
		setPowerDetails();
	}
	
	IEnumerator moveJets() {
		while (true) {
			yield return new WaitForEndOfFrame();
			
			distance = jet.transform.position.z - player.transform.position.z;
			
			// bombsDropped limits the drop to once per strike. Without it, each frame spent inside
			// the 0.2 window would spawn another batch.
			if(Mathf.Abs(distance) < DROP_BOMB_DISTANCE && !bombsDropped) {
				Methods.playSound(launchSound);
				bombsDropped = true;
				for(int i=0; i < mTotalBombs; i++){
				      if(PreferenceManager.getGameTutorialShowin()){
                          // Random.Range with int arguments returns 0 to 99, so 51 to 99 gives -1,
                          // which is 49 cases in 100.
                          float lRandX = Random.Range(0, 100) > 50 ? -1 : 1;
                          float lRandZ = Random.Range(0, 100) > 50 ? -1 : 1;
                          AirStrikeBomb lBomb = ObjectPoolExtensions.Spawn<AirStrikeBomb>(bombPrefab, jet.transform.position,
				                                                                  Quaternion.Euler(lRandZ * Random.Range(0, MAX_THROW_ANGLE), 0, lRandX * Random.Range(0, MAX_THROW_ANGLE)));
				          lBomb.dropBomb(player.transform.position.y);
				      }
				      else{
				          float lRandX = -1 ;
                          float lRandZ = -1;
                          AirStrikeBomb lBomb = ObjectPoolExtensions.Spawn<AirStrikeBomb>(bombPrefab, jet.transform.position,
                                                                  Quaternion.Euler(lRandZ * Random.Range(0, MAX_THROW_ANGLE), 0, lRandX * 5));
                          lBomb.dropBomb(player.transform.position.y);
				      }
				}				
				StartCoroutine("recycleSelf");
			}
			
			jet.transform.position += jet.transform.forward * SPEED * Time.deltaTime;
			yield return Methods._sync(this);
		}
	}
	
	IEnumerator recycleSelf() {
		yield return new WaitForSeconds(5);
		StopCoroutine("moveJets");
		if(OnAirstrikeComplete != null) OnAirstrikeComplete();
		jet.SetActive(false);
	}
	
	public void setPowerDetails()
	{
		startingPos = jet.transform.position;
		mAirStrikeLevel = PreferenceManager.getAirStrikeLevel();
		if(mAirStrikeLevel >= Constants.LV_AIRSTRIKE_3)
		{
			mTotalBombs = 18;
		}
		else if(mAirStrikeLevel >= Constants.LV_AIRSTRIKE_2)
		{
			mTotalBombs = 14;
		}
		else
		{
			mTotalBombs = 10;
		}
		
		// For example, level 6 gives 30 + 6 × 5 = 60 damage, and the result is shared through
		// Constants.
		Constants.AIRSTRIKE_DAMAGE = Constants.AIR_STRIKE_BASE_DAMAGE + mAirStrikeLevel * Constants.SPECIAL_POWER_DAMAGE_UPGRADE;
		
	}
}
