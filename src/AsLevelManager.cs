/*
 * Works out one level's enemy roster, spawn order, per-type health and end-of-stage rewards. Each
 * constructor runs calculateStrategy first, which fills the per-type counts, the running total and
 * the boss flag. shuffleEnemyList then expands those counts into a shuffled list of type ids, and
 * calculateHealth runs last because it needs the level and the boss flag. Callers pull ids one at
 * a time with generateEnemyId until it returns -1, and query health, counts and rewards along the
 * way.
 */
using UnityEngine; 

public class AsLevelManager 
{
	 
	int currentLevel ;
	
	int totalEnemies;
	const int MINIMUM_ENEMIES = 15;
	const int MAXIMUM_ENEMIES = 150;

	const int TOTAL_ENEMIES = 7;

	const int BOSS_SHOW_LEVEL = 5;
	const float BOSS_BASE_HEALTH =   300f;
	const float BOSS_HEALTH_STEP =   50f;


	int[] enemySpawnId;
	bool isBossLvl;

	float currentBossHealth ;

	int spawnIdCounter ;    
	float[] currentHealthArray ;
	
	int[] unitIds = {0,1,2,3,4,5,6};
	
	/// <summary>
	/// Per-type tables indexed by enemy id. calculateHealth reads only the first seven entries of
	/// the health tables, and calculateStrategy only the first seven of the count tables.
	/// </summary>
	float[] baseHealthArray =  {25,35,50,70,80,90,115,130,150};
	
	float[] healthOffsetArray = {0.2f,0.3f,0.3f,0.3f,0.4f,0.5f,0.6f,0.6f,0.2f};
	
	int[] unitUnlockLevelArray = {1,3,5,7,9,11,13,15,-1};
	
	int[] unitStartingCountArray = {3,2,1,1,1,1,1,1};

	/// <summary>
	/// An increment of -1 fixes an unlocked type at one unit. Any other value is how many levels it
	/// takes to add one more unit.
	/// </summary>
	int[] unitIncrementCountArray = {2,3,3,3,3,3,-1,7,-1};

	int[] unitMaxCountArray = {5,5,5,5,5,5,-1,5,1};
	
	int[] individualEnemyCount = new int[7];
	bool lvlHasParatrooper = false;
	
	public AsLevelManager(int pLevel){

		currentLevel = pLevel;
		 
		calculateStrategy();

		shuffleEnemyList();

		calculateHealth();

	}
	
	public AsLevelManager(){

		// Reads the level from preferences and, unlike the other constructor, also publishes the
		// total to Constants.
		currentLevel = PreferenceManager.getLevelNumber();

		calculateStrategy();

		shuffleEnemyList();

		calculateHealth();

		Constants.totalEnemies = totalEnemies;

	}


	// build the spawn order from the enemy counts
	public void shuffleEnemyList(){

		// The summed per-type counts must not exceed totalEnemies or the fill runs past the array.
		// Any slots left unfilled keep id 0.
		enemySpawnId = new int[totalEnemies];

		int index = 0;

		for(int i=0;i<TOTAL_ENEMIES;i++){

			for(int j=0;j<individualEnemyCount[i];j++){

				enemySpawnId[index] = i;

				index++;
			}
		}

		Methods.Shuffle(enemySpawnId);
	}


	public int generateEnemyId(){

		// Returns -1 once every queued id has been handed out. The counter is never reset, so a
		// new run needs a new instance.
		if(spawnIdCounter == enemySpawnId.Length)
			return -1;

		return enemySpawnId[spawnIdCounter++];
	}


	public bool isLastEnemy(){

		return spawnIdCounter == enemySpawnId.Length;
	}


	public int getTotalEnemies(){

		return totalEnemies;
	}


	public float getEnemyHealth(int id){

		// While the tutorial preference reads false, every type gets a flat 30 health.
		if(!PreferenceManager.getGameTutorialShowin())
			return 30f;

		return currentHealthArray[id];
	}


	public int getEnemyCount(int id){

		int count = individualEnemyCount[id];

		// A count of zero is reported as -1.
		return count == 0 ? -1 : count;
	}
	
	
	//calculate which enemies come and how many
	void  calculateStrategy(){

		for(int i=0;i<TOTAL_ENEMIES;i++){
			
			// unit not unlocked ?
			
			if(isEnemyUnlocked(i)){
				
				if(unitIncrementCountArray[i]==-1){
					
					//only 1 count
					
					individualEnemyCount[i]  = 1;

					// if count is max, default count to max count
				}else{
					
					
					// Example: unit 0 at level 10 gives 3 + 10/2 = 8 by integer division, which is
					// then capped at 5 below.
					individualEnemyCount[i] = unitStartingCountArray[i] + currentLevel / unitIncrementCountArray[i];
												
					
					if(individualEnemyCount[i]>= unitMaxCountArray[i])

						individualEnemyCount[i] = unitMaxCountArray[i];

				}
				
				// adding count for each spawned enemy
				totalEnemies+=individualEnemyCount[i];

			}

		}


		Debug.Log("CurrentLevel::::::::::::::::::"+currentLevel);

			// Levels 1 to 5 overwrite the named counts and recompute totalEnemies from only those
			// entries, replacing the sum built by the loop.
			if(currentLevel==1){		

				individualEnemyCount[LMC.SOLDIER]=7;
				
				totalEnemies = individualEnemyCount[LMC.SOLDIER];

			}else if(currentLevel==2){

				individualEnemyCount[LMC.SOLDIER]=6;
				
				totalEnemies = individualEnemyCount[LMC.SOLDIER];

			}else if(currentLevel==3){
				
				individualEnemyCount[LMC.SOLDIER]=6;
				
				individualEnemyCount[LMC.ROCKET]=2;
				
				totalEnemies = individualEnemyCount[LMC.SOLDIER]+individualEnemyCount[LMC.ROCKET] ;
				
			}else if(currentLevel==4){
				
				individualEnemyCount[LMC.SOLDIER]=6;
				
				individualEnemyCount[LMC.ROCKET]=4;
				
				totalEnemies = individualEnemyCount[LMC.SOLDIER]+individualEnemyCount[LMC.ROCKET];
				
			}else if(currentLevel==5){
				
				individualEnemyCount[LMC.SOLDIER]=9;
				
				individualEnemyCount[LMC.ROCKET]=6;
				
				individualEnemyCount[LMC.MG_JEEP]=3;
				
				totalEnemies = individualEnemyCount[LMC.SOLDIER]+individualEnemyCount[LMC.ROCKET]+individualEnemyCount[LMC.MG_JEEP];
				
			}

		Debug.Log("UNIT0"+individualEnemyCount[0]);
		
		Debug.Log("UNIT1"+individualEnemyCount[1]);

		Debug.Log("UNIT2"+individualEnemyCount[2]);

		setLevelEnemiesDetails();
		
		// Every fifth level (5, 10, 15 and so on) is a boss level.
		if(currentLevel%BOSS_SHOW_LEVEL ==0){
			
			isBossLvl =true;
		}

	}

	void  setLevelEnemiesDetails(){

		Constants.total_count_soldier = individualEnemyCount[LMC.SOLDIER] + individualEnemyCount[LMC.ROCKET];
		
		Constants.total_count_Jeep = individualEnemyCount[LMC.MG_JEEP] + individualEnemyCount[LMC.ROCKET_JEEP];
		
		Constants.total_count_copter = individualEnemyCount[LMC.COPTER];
		
		Constants.total_count_tank =   individualEnemyCount[LMC.TANK];
		
		Constants.total_count_plane =  individualEnemyCount[LMC.PLANE];

	}


	//calculate health of the enemies
	void  calculateHealth(){

		currentHealthArray = new float[TOTAL_ENEMIES ];

		 
		for(int i=0;i<currentHealthArray.Length;i++){
			// The subtraction is an int, but dividing it by a float gives a fractional term.
			// Example: slot 0 at level 10 gives 2*(25 + 9/25 + 0.2) = 51.12.
			currentHealthArray[i] = 2*(baseHealthArray[i]+(currentLevel - unitUnlockLevelArray[i]) /baseHealthArray[i]+ healthOffsetArray[i]);
		}
		
		if(isBossLvl){
			
				// Example: level 10 gives 300 + 5*50 = 550.
				currentBossHealth = BOSS_BASE_HEALTH +(currentLevel-BOSS_SHOW_LEVEL)*BOSS_HEALTH_STEP;
		
		}



	}
	
	
	bool isEnemyUnlocked(int enemyId){
		
		return currentLevel>=unitUnlockLevelArray[enemyId];
	}

	
	public bool IsBossLevel(){
		
		return isBossLvl;
	}

	
	public int calculateStagebonus(float healthPercent){
		
		// Every stage pays the completion bonus. Health of 70 or more and a boss level each add
		// their own bonus on top.
		int bonus = STATCONSTANTS.BONUS_LEVEL_COMPLETION;
		
		
		// Full health bonus (Coins)
		if(healthPercent>= 70)
			bonus+=STATCONSTANTS.BONUS_GOOD_HEALTH;
		
		// Boss bonus (Coins)
		if(IsBossLevel())
			bonus+=STATCONSTANTS.BONUS_BOSS_LEVEL;
		
		
		return bonus;
		
	}
	
	
	public int calculateStageCompletionCash(){

		// bonusRatio scales the kill cash by a random factor set by the STATCONSTANTS limits and
		// divider. Example: 5 soldiers and 1 copter give 50 + 60 = 110 before scaling.
		float bonusRatio = Methods.getRandomNumber(STATCONSTANTS.MIN_LIMIT, STATCONSTANTS.MAX_LIMIT) / STATCONSTANTS.DIVIDER;
		
		// check how much money given for each kill
		float cashFromSoldiers = 	Constants.kill_count_soldier*10f;
		float cashFromCopters = 	Constants.kill_count_copter* 60f;

		float cashFromTanks = 		Constants.kill_count_tank* 3f;
		
		float totalCash = cashFromSoldiers 	+ cashFromCopters + cashFromTanks;
		
		
		int earnedMoney = (int)(bonusRatio*totalCash);

		if(IsBossLevel()){
            // Boss levels add the boss health truncated to an int, so a level-10 boss adds 550.
            earnedMoney += (int)getBossHealth();
		}


		return earnedMoney;
	}
	
	
	public float getBossHealth(){
		
		
		return currentBossHealth;
	}
	
	public bool hasParatrooper(){
	
		Debug.Log("Paratroopers : "+ lvlHasParatrooper);

		return lvlHasParatrooper;
	}

}
