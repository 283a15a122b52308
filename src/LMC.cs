/*
 * Holds level tuning constants and enemy type IDs, plus one mutable count of enemy units
 * remaining. The tiers are declared in the order 1, 4, 3, 2, and their base health rises in that
 * order from 10 to 20, 60 and 100. The boss has 400.
 */
using UnityEngine;

public class LMC
{
	public const float TIME_INTERVAL_CONSTANT = 0.01f;
	public const float LEVEL_TOTAL_TIME = 60.0f;
	public const int ENEMY_INTERVAL_MIN = 300;
	public const int ENEMY_INTERVAL_MAX = 550;
	public const float LEVEL_COMPLETION_DELAY = 0.5f;
	
	public static int g_enemyUnitsRemaining;
	
	//TIER 1
	public const int BASE_ENEMY_UNITS_T1 = 13;
	public const float BASE_HEALTH_ENEMY_T1 = 10.0f;
	public const int SQUAD_BASE_SIZE_T1 = 5;
	
	//TIER 4
	public const int BASE_ENEMY_UNITS_T4 = 3;
	public const float BASE_HEALTH_ENEMY_T4 = 20.0f;
	public const int SQUAD_BASE_SIZE_T4 = 1;
	/// <summary>
	/// Tier 1 has no base level constant, while tiers 4, 3 and 2 start at levels 2, 4 and 7.
	/// </summary>
	public const int BASE_LEVEL_ENEMY_T4 = 2;
	//TIER 3
	public const int BASE_ENEMY_UNITS_T3 = 1;
	public const float BASE_HEALTH_ENEMY_T3 = 60.0f;
	public const int SQUAD_BASE_SIZE_T3 = 1;
	public const int BASE_LEVEL_ENEMY_T3 = 4;
	//TIER 2
	public const int BASE_ENEMY_UNITS_T2 = 1;
	public const float BASE_HEALTH_ENEMY_T2 = 100.0f;
	public const int SQUAD_BASE_SIZE_T2 = 1;
	public const int BASE_LEVEL_ENEMY_T2 = 7;

	public const int ENEMY_UNIT_ROTATION = 4;
	public const int ENEMY_COMPLETE_CYCLE = 100;
	public const int ENEMY_SQUAD_CYCLE = 20;
	public const float RANDOM_SPACE = 1000.0f;

	public const float BASE_HEALTH_ENEMY_BOSS = 400.0f;
	
	
	//Enemy Types : 
	
	public const int SOLDIER = 0;
	public const int ROCKET = 1;
	public const int MG_JEEP = 2;
	public const int ROCKET_JEEP = 3;
	
	public const int COPTER = 4;
	public const int TANK = 5;
	public const int PLANE = 6;
	
	//Enemy SQUAD types
	public const int BOSS = 7;
	
	/// <summary>
	/// Unit type IDs run from 0 to 6 and BOSS is 7, so SQUAD at -1 lies outside that range.
	/// </summary>
	public const int SQUAD = -1;

}
