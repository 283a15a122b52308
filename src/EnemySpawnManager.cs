/*
 * Drives enemy spawning for a level on top of AsLevelManager. Awake creates a pool for every enemy
 * prefab and caches spawn points from four parent objects. startSpawning must run before any spawn
 * call, because it creates the level manager that spawnEnemy queries. In normal play spawnRoutine
 * pulls ids from the manager at random intervals until the shared remaining-units counter reaches
 * zero, then spawns a boss or raises OnLevelCompleted. The tutorial path uses its own routines and
 * fixed points. Every spawned enemy is added to enemyList, which recycleAllEnemies and refreshList
 * act on.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class EnemySpawnManager : MonoBehaviour {
	 
	/// <summary>
	/// Shared value of 50, used as the half-width of the square edge in the position helpers and as
	/// the second spawn value for planes and tutorial copters.
	/// </summary>
	const float COMMON_SPAWN_POINT = 50;

	/// <summary>
	/// Seconds both spawn routines wait before the first enemy.
	/// </summary>
	float mStartSpawnDelay = 3f; 

	public Transform[] tutorialPoints;

	/// <summary>
	/// Number of soldiers the tutorial routine spawns, and the value the remaining counter is set
	/// to in tutorial mode.
	/// </summary>
	const int TUTORIAL_ENEMIES = 7;

	float mGrenadeNextActiveTime = 0.05f;

	public GameObject SpawnPointParent;

	public GameObject TankSpawnPointParent;

	public GameObject CopterSpawnPointParent;

	public GameObject PlaneSpawnPointParent;

	public float levelCompleteOrBossShowDelay;
	
	public EnemySoldierScript simpleSoldierPrefab; // the prefab
	public EnemyCommandoScript commandoPrefab; // the prefab
	public EnemyTankScript tankPrefab; // the prefab 
	public EnemyCopterScript helicopterPrefab; // the prefab  

    public EnemyMGJeepScript enemyMgJeepPrefab;

    public EnemyRocketJeepScript enemyRocktJeepPrefab;

    public EnemyPlaneScript enemyPlanePrefab;

    public EnemyBossScript enemyBossPrefab;
	
	public GameObject LevelCompleteFailPrefab;

	
	float spawnTimer =1f;
	
	float mBulletsTimerFistStart;
	
	int mTanksDestroyed =0;
	int mCoptersDestroyed =0;
	int mSoldiersDestroyed =0;
	int mTotalKillBonus;
	int mEnemyCountTutorial =0;
	
	float mPlayerHealth;
	
	AsLevelManager levelManagerScript ;
     
    List<GameObject> spawnPointList ;
    
    List<GameObject> tankSpawnPointList ;
    
    List<GameObject> copterSpawnPointList; 
    
    List<GameObject> planeSpawnPointList ;

    /// <summary>
    /// Rises once for each unpaused tick of tutorialSpawnRoutine. It keeps counting past
    /// TUTORIAL_ENEMIES, but spawning stops at that count.
    /// </summary>
    int tutorialEnemyCounter;

    /// <summary>
    /// Holds every enemy spawned here, the boss included. Entries are removed only by refreshList,
    /// never by recycling.
    /// </summary>
    List<EnemyScript> enemyList;

    PlayerScript player;
	
	// Level completed Success/Fail

    public static event System.Action OnLevelCompleted;
     
	
    void Awake() {

        // Sets global gravity, which applies to every rigidbody in the scene.
        Physics.gravity = new Vector3(0,-9.8f,0);
        player = Methods.getPlayer().GetComponent<PlayerScript>();

        enemyList = new List<EnemyScript>();
        // One pool per prefab with the given sizes. The ObjectPool.Spawn calls below draw from
        // these pools by prefab.
        ObjectPool.CreatePool<EnemySoldierScript>(simpleSoldierPrefab, 6);
        ObjectPool.CreatePool<EnemyCommandoScript>(commandoPrefab, 6);
     
        ObjectPool.CreatePool<EnemyMGJeepScript>(enemyMgJeepPrefab, 6);
        ObjectPool.CreatePool<EnemyRocketJeepScript>(enemyRocktJeepPrefab, 6);
       
        ObjectPool.CreatePool<EnemyCopterScript>(helicopterPrefab, 6);
        ObjectPool.CreatePool<EnemyTankScript>(tankPrefab, 3);
        ObjectPool.CreatePool<EnemyPlaneScript>(enemyPlanePrefab, 2);
        ObjectPool.CreatePool<EnemyBossScript>(enemyBossPrefab, 1);


		// Each spawn-point parent needs at least one child, or the random pick in the getFixed
		// helpers throws.
		saveSpawnPoints();

	}


    /*For Spawn Management*/

    public void startSpawning()
    {
   

        // A new manager on each call reads the saved level, so the roster, shuffle and boss flag
        // are rebuilt every time.
        levelManagerScript = new AsLevelManager();

        // When the tutorial preference reads false, only the counter is set and no routine starts
        // here. Tutorial spawning is driven through onTutorialSpawning and tutorialSpawn instead.
        if (!PreferenceManager.getGameTutorialShowin())
        {
            LMC.g_enemyUnitsRemaining = TUTORIAL_ENEMIES;
        }
        else
        {
            LMC.g_enemyUnitsRemaining = levelManagerScript.getTotalEnemies();
            StartCoroutine("spawnRoutine");
        }

    }

    public void onTutorialSpawning()
    {
        StartCoroutine("tutorialSpawnRoutine");
    }

    IEnumerator tutorialSpawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);
        // The loop ends only when g_enemyUnitsRemaining reaches zero, and this routine never
        // lowers it.
        while (LMC.g_enemyUnitsRemaining > 0)
        {
            if (!Methods.isPaused())
            {
                if (tutorialEnemyCounter < TUTORIAL_ENEMIES)
                {
                    spawnEnemy(LMC.SOLDIER);
                    // Dividing by 100 turns the random value into seconds, so 150 gives a 1.5
                    // second gap.
                    spawnTimer = Methods.getRandomNumber(LMC.ENEMY_INTERVAL_MIN, LMC.ENEMY_INTERVAL_MAX) / 100f;
                }
                tutorialEnemyCounter++;
            }
            yield return new WaitForSeconds(spawnTimer);
        }

        yield return new WaitForSeconds(levelCompleteOrBossShowDelay);
        
        Debug.Log("IsBOSS=="+levelManagerScript.IsBossLevel());

        if (levelManagerScript.IsBossLevel())
        {
            spawnBoss();
        }
        else
        {
            if (OnLevelCompleted != null)
            {
                OnLevelCompleted();
            }
        }
    }

    public void spawnBoss()
    {
        // Adds the boss to the shared counter before the HUD refresh, so the displayed count
        // includes it.
        LMC.g_enemyUnitsRemaining += 1; // for boss count
        Methods.getHud().updateHUD();
        //Spawn Boss
        EnemyBossScript boss = ObjectPool.Spawn<EnemyBossScript>(enemyBossPrefab, getFixedTankSpawnPoint());
        // Health comes from the level manager's boss formula, for example 550 on level 10.
        boss.onBossSpawn(levelManagerScript.getBossHealth(), 20f);
        enemyList.Add(boss);
    }


    public void tutorialSpawn(float pDelay, int pUnitId, int pPos, bool pShowArrow, bool isInvul)
    {
        // Each call starts its own coroutine, so several tutorial spawns with different delays can
        // be pending at once.
        StartCoroutine(tutorialDelaySpawn(pDelay, pUnitId, pPos, pShowArrow, isInvul));
    }

    IEnumerator tutorialDelaySpawn(float pDelay, int pUnitId, int pPos, bool pShowArrow, bool isInvul)
    {
        yield return new WaitForSeconds(pDelay);
        Debug.Log("DelayRoutine");
        // pPos indexes tutorialPoints and must be within its range.
        spawnEnemy(pUnitId, tutorialPoints[pPos].position, pShowArrow, isInvul);
    }

    /// <summary>
    /// this is the main function for calling the level complete or boss death
    /// simply just need to call this function is enough
    /// </summary>
    public void callLevelComplete()
    {
        // Raises the event only when something is subscribed. It neither changes the counter nor
        // stops running spawn coroutines.
        if (OnLevelCompleted != null)
        {
            OnLevelCompleted();
        }
    }


    
    IEnumerator spawnRoutine()
    {
        yield return new WaitForSeconds(mStartSpawnDelay);
        
        while (LMC.g_enemyUnitsRemaining > 0)
        {
            
            // While paused or while the player is dead no id is consumed, and the wait reuses the
            // previous spawnTimer.
            if (!Methods.isPaused() && !player.isPlayerDead())
            {

                // Once the shuffled list is exhausted, generateEnemyId returns -1. That falls to
                // the default case, so extra passes spawn nothing until the counter reaches zero.
                spawnEnemy(levelManagerScript.generateEnemyId());
                spawnTimer = Methods.getRandomNumber(LMC.ENEMY_INTERVAL_MIN, LMC.ENEMY_INTERVAL_MAX) / 100f;
               
            }
		
			yield return new WaitForSeconds(spawnTimer);
		}
	
		// The delay applies both before the boss appears and before the completion event.
		yield return new WaitForSeconds(levelCompleteOrBossShowDelay);

        Debug.Log("IsBossLevel" + levelManagerScript.IsBossLevel());


        if (levelManagerScript.IsBossLevel())
        {
            spawnBoss();           
        }
        else
        {
            // Normal Level Completed
            if (OnLevelCompleted != null)
            {
                OnLevelCompleted();
            }
        }
        
	}
	
	void spawnEnemy(int pEnemyType){

        // Refreshes the shared total from the current manager on every call.
        Constants.totalEnemies = levelManagerScript.getTotalEnemies();

        // A spawn is refused only when totalSpawn already exceeds the level total. totalSpawn is
        // not changed in this method.
        if (Constants.totalSpawn > levelManagerScript.getTotalEnemies())
        {

            Debug.Log("TotalSpawnAre:::" + Constants.totalSpawn + "  TotalEnemiesinLevel" + Constants.totalEnemies);

            return;
        }

        Debug.Log("TotalSpawnAre:::" + Constants.totalSpawn + "  TotalEnemiesinLevel" + Constants.totalEnemies);


        Debug.Log("Type" + pEnemyType);

		switch (pEnemyType) {

            // Soldiers take two onSpawn calls: one with health and a second value, one with the
            // arrow flag, which is false here.
            case LMC.SOLDIER:
                EnemySoldierScript simpleSoldier = ObjectPool.Spawn<EnemySoldierScript>(simpleSoldierPrefab, getFixedSpawnPoint());
                simpleSoldier.onSpawn(levelManagerScript.getEnemyHealth(LMC.SOLDIER),10f);
                simpleSoldier.onSpawn(false);
                enemyList.Add(simpleSoldier);
                break;
            case LMC.ROCKET:
                EnemyCommandoScript commando = ObjectPool.Spawn<EnemyCommandoScript>(commandoPrefab, getFixedSpawnPoint());
                commando.onSpawn(levelManagerScript.getEnemyHealth(LMC.ROCKET),11f);
                // Commandos get 11 as their second value on this path, plus a parameterless
                // onSpawn call.
                commando.onSpawn();
                enemyList.Add(commando);
                break;
            case LMC.MG_JEEP:
                EnemyMGJeepScript enemyjeep = ObjectPool.Spawn<EnemyMGJeepScript>(enemyMgJeepPrefab, getFixedTankSpawnPoint());
                enemyjeep.onMgJeepSpawn(levelManagerScript.getEnemyHealth(LMC.MG_JEEP), 20f);
                enemyList.Add(enemyjeep);
                break;
            case LMC.ROCKET_JEEP:
                EnemyRocketJeepScript rocketJeep = ObjectPool.Spawn<EnemyRocketJeepScript>(enemyRocktJeepPrefab, getFixedTankSpawnPoint());
                rocketJeep.onRocketJeepSpawn(levelManagerScript.getEnemyHealth(LMC.ROCKET_JEEP), 20f);
                enemyList.Add(rocketJeep);
                break;
            case LMC.TANK:
                EnemyTankScript tank = ObjectPool.Spawn<EnemyTankScript>(tankPrefab, getFixedTankSpawnPoint());
                tank.onTankSpawn(levelManagerScript.getEnemyHealth(LMC.TANK), 20f);
                enemyList.Add(tank);
                break;
            case LMC.COPTER:
                EnemyCopterScript copter = ObjectPool.Spawn<EnemyCopterScript>(helicopterPrefab, getFixedCopterSpawnPoint());
                copter.onCopterSpawn(levelManagerScript.getEnemyHealth(LMC.COPTER), 70f);
                enemyList.Add(copter);
                break;
            case LMC.PLANE:
                EnemyPlaneScript plane = ObjectPool.Spawn<EnemyPlaneScript>(enemyPlanePrefab, getFixedPlaneSpawnPoint());
                // Planes receive COMMON_SPAWN_POINT, which is 50, as their second spawn value.
                plane.onPlaneSpawn(levelManagerScript.getEnemyHealth(LMC.PLANE), COMMON_SPAWN_POINT);
                enemyList.Add(plane);
                break;
            default:
                break;
        }

	}

    /// <summary>
    /// OverLoaded Function used for when tutorial is doing spawn
    /// </summary>
    /// <param name="pEnemyType"></param>
    /// <param name="pPos"></param>
    void spawnEnemy(int pEnemyType, Vector3 pPos, bool pShowArrow, bool isInvul)
    {

        // Handles only soldier, rocket, tank and copter, and other ids do nothing. Unlike the
        // random-point version, it skips the totalSpawn check.
        Debug.Log("TYPE" + pEnemyType);
   
        switch (pEnemyType)
        {
            case LMC.SOLDIER:
                Debug.Log("Soldier");
                EnemySoldierScript simpleSoldier = ObjectPool.Spawn<EnemySoldierScript>(simpleSoldierPrefab, pPos);
                // Only the soldier uses isInvul and pShowArrow. The other types ignore both.
                simpleSoldier.Invulnerable = isInvul;
                simpleSoldier.onSpawn(levelManagerScript.getEnemyHealth(LMC.SOLDIER), 10f);
                simpleSoldier.onSpawn(pShowArrow);                
                enemyList.Add(simpleSoldier);
                break;
            case LMC.ROCKET:
                EnemyCommandoScript commando = ObjectPool.Spawn<EnemyCommandoScript>(commandoPrefab, pPos);
                // The commando gets 15 here instead of 11 and no second onSpawn call.
                commando.onSpawn(levelManagerScript.getEnemyHealth(LMC.ROCKET),15f);
                enemyList.Add(commando);
                break;            
            case LMC.TANK:
                EnemyTankScript tank = ObjectPool.Spawn<EnemyTankScript>(tankPrefab, pPos);
                tank.onTankSpawn(levelManagerScript.getEnemyHealth(LMC.TANK), 20f);
                enemyList.Add(tank);
                break;
            case LMC.COPTER:
                EnemyCopterScript copter = ObjectPool.Spawn<EnemyCopterScript>(helicopterPrefab, pPos);
                copter.onCopterSpawn(levelManagerScript.getEnemyHealth(LMC.COPTER), COMMON_SPAWN_POINT);
                enemyList.Add(copter);
                break;            
            default:
                break;
        }
    }

    public void tutorialSpawn()
    {
        // Adds five to the counter before spawning. Each of the five soldiers still passes the
        // totalSpawn check and can be refused.
        LMC.g_enemyUnitsRemaining += 5;
        for (int i = 0; i < 5; i++)
        {
            spawnEnemy(LMC.SOLDIER);
        }
    }

	
	#region spawnPosition

    Vector3 getFixedSpawnPoint() {

        // The int overload of Random.Range excludes its upper bound, so the index lies in
        // 0..Count-1. An empty list makes this throw.
        return (spawnPointList[UnityEngine.Random.Range(0, spawnPointList.Count)]).transform.position;

    }

    Vector3 getFixedTankSpawnPoint()
    {
       return (tankSpawnPointList[UnityEngine.Random.Range(0, tankSpawnPointList.Count)]).transform.position;
    }

    Vector3 getFixedCopterSpawnPoint()
    {
        return (copterSpawnPointList[UnityEngine.Random.Range(0, copterSpawnPointList.Count)]).transform.position;
    }

    Vector3 getFixedPlaneSpawnPoint()
    {
        return (planeSpawnPointList[UnityEngine.Random.Range(0, planeSpawnPointList.Count)]).transform.position;
    }

	Vector3 getSpawnPosition(){
		
		// The integer Range(0,10) yields 0..9, so sideChance < 5 and the > 4 test on order are
		// each even odds.
		float sideChance = UnityEngine.Random.Range(0,10);
		
		float order = -404;
		
		Vector3 pos = Vector3.zero;
		
		//select the direction of the spawn
		
		if ( sideChance < 5){
			
			
			// Fixes z at ±50 and draws x from -50..50 using the float overload, which includes
			// both ends. This gives a point on the front or back edge of a 100-unit square at
			// height -1.2; for example, order -1 gives z = -50.
			order = (UnityEngine.Random.Range(0, 10) > 4)?-1: 1;

			//select the spawn position of the enemy
			//x value is Constant
			
			pos = new Vector3(UnityEngine.Random.Range(-50 , COMMON_SPAWN_POINT  ), -1.2f,  COMMON_SPAWN_POINT*order);
	
			
			
		}
		else {
			
			// Here x is fixed at ±50 and z is random, covering the left and right edges instead.
			order = (UnityEngine.Random.Range(0, 10) > 4)?-1: 1;
			//y value constant
			pos = new Vector3(COMMON_SPAWN_POINT * order, -1.2f, UnityEngine.Random.Range(-50, COMMON_SPAWN_POINT ));
		}
		return pos;
	}

   
    Vector3 getCopterSpawnPosition() {

        // Uses the same edge selection as getSpawnPosition, but at height 10.
        float sideChance = UnityEngine.Random.Range(0,10);
		
		float order = -404;
		
		Vector3 pos = Vector3.zero;
		
		//select the direction of the spawn
		
		if ( sideChance < 5){
			
			
			order = (UnityEngine.Random.Range(0, 10) > 4)?-1: 1;
			
			//select the spawn position of the enemy
			//x value is Constant
			
			pos = new Vector3(UnityEngine.Random.Range(-50 , COMMON_SPAWN_POINT  ), 10,  COMMON_SPAWN_POINT*order);
			
			
			
		}
		else {
			
			order = (UnityEngine.Random.Range(0, 10) > 4)?-1: 1;
			//y value constant
			pos = new Vector3(COMMON_SPAWN_POINT * order, 10, UnityEngine.Random.Range(-50, COMMON_SPAWN_POINT  ));
		}
		return pos;

    }
	#endregion
	

	int calculateStageCompletionCash(){
		// One coin per kill of the three tracked types, plus 1.5 per point of player health,
		// truncated. Example: 13 kills and 80 health give 13 + 120 = 133.
		int totalCoins =  (mCoptersDestroyed + mTanksDestroyed + mSoldiersDestroyed + (int)(mPlayerHealth*1.5f));
		if(levelManagerScript.IsBossLevel()){
			// Boss levels add whatever getEnemyHealth returns for the BOSS id.
			totalCoins+= (int)levelManagerScript.getEnemyHealth(LMC.BOSS);
		}
		return totalCoins;
	}

    

    void saveSpawnPoints()
    {

        spawnPointList = new List<GameObject>();

        // Collects only direct children, in hierarchy order.
        foreach (Transform child in SpawnPointParent.transform)
        {
            spawnPointList.Add(child.gameObject);
        }

        tankSpawnPointList = new List<GameObject>();

        foreach (Transform child in TankSpawnPointParent.transform)
        {
            tankSpawnPointList.Add(child.gameObject);
        }

        copterSpawnPointList = new List<GameObject>();

        foreach (Transform child in CopterSpawnPointParent.transform)
        {
            copterSpawnPointList.Add(child.gameObject);
        }

        planeSpawnPointList = new List<GameObject>();

        foreach (Transform child in PlaneSpawnPointParent.transform)
        {
            planeSpawnPointList.Add(child.gameObject);
        }

    }



    public void refreshList()
    {
        // Clears tracking without recycling anything. Call recycleAllEnemies first if the enemies
        // should go back to their pools.
        enemyList.Clear();
    }

    public List<EnemyScript> getEnemyList()
    {
        // Returns the live list, so callers see and can change the same instance.
        return enemyList;
    }

    public void recycleAllEnemies()
    { 
        for (int i = 0; i < enemyList.Count; i++)
        {
             // Inactive entries are skipped, so enemies already recycled are not recycled again.
             // The list itself is left unchanged.
             if (enemyList[i].gameObject.activeSelf){
                ObjectPool.Recycle(enemyList[i]);
            }
        }
    }

    public void killSpawning()
    {
        
    }
    public AsLevelManager getLevelManager(){
		
		// Null until startSpawning has run.
		return levelManagerScript;

    }
}
