/*
 * Keeps game-wide state in static fields that any class reads and writes directly: the current and
 * previous scenes, economy and kill counters, upgrade preference keys, power damage values and tag
 * names. It also provides lookups by tag for the store, menu and HUD scripts. AirStrikeScript, for
 * example, writes AIRSTRIKE_DAMAGE from the saved air strike level. reset zeroes the game-over
 * flag, the kill and total counters, cash, coins and bonuses.
 */
using UnityEngine;

public class Constants 
{
	//Choose Current scene
	public enum Android_Scene
	{		
		/// <summary>
		/// SPLASH is 0 and each later value counts up by one, so GAMEPLAY is 5 and NULL is 9.
		/// </summary>
		SPLASH = 0,
		MENU,	
		LOADING,
		STORE,
		LEVELSELECT,
		GAMEPLAY,
		LEVELFAILCOMPLETE,
		ONETIMEOFFER,
		CASHCOINPANEL,
		NULL
	}
	
	//Bullet Pattern
	public enum Bullet_Pattern {
		STRAIGHT,
		FOLLOW
	}
	
	public static  Android_Scene prevScene;
	public static Android_Scene beforePlusScene;
	public static bool isFromCashBought;
	public static bool fromLevelComplete;
		
	//Package Name
	public const string PACKAGE_NAME = "com.example.militarystrike3d";
	
	
	public static string EventStringStore = string.Empty;
	public static string EventStringIAPStore = string.Empty;
	
	public static bool isShowingLeadbolt;
	public static bool soundBool;
	
	public static Android_Scene Current_Scene;
	public static bool StoreFromMenu;
	
	//GAMEOPLAY CONSTANTS
	
	//Power values
	public const int AIR_STRIKE_BASE_DAMAGE = 30;	
	/// <summary>
	/// Stays zero until AirStrikeScript.setPowerDetails sets it to the base damage plus the level
	/// times SPECIAL_POWER_DAMAGE_UPGRADE.
	/// </summary>
	public static float AIRSTRIKE_DAMAGE = 0.0f;
	
	public static float MINE_DAMAGE = 0.0f; 
	public static float LASER_DAMAGE = 0.0f;
	
	//Level Management
	public static int totalSpawn;
	public static int totalEnemies;
	
	//IAP
	public static bool isGameOver = false;
	public static bool CashSelected;
	public static bool isoneTimeOffer;
	public static bool isGotHit;
	public static bool isAmazonBuild;

	//Scene Name
	public static class SceneName{
		
		public const string Gameplay = "Zombies Driving 01";
		public const string Loading = "LoadingScene";
		public const string Menu = "Menus";
		
	}
	
	//Power Level Conditions
	public static int LV_AIRSTRIKE_1 = 1;
	/// <summary>
	/// These are the minimum levels for the bomb tiers in AirStrikeScript: levels 6 to 11 drop 14
	/// bombs, and levels 12 and above drop 18.
	/// </summary>
	public static int LV_AIRSTRIKE_2 = 6;
	public static int LV_AIRSTRIKE_3 = 12;
	//
	
	//Gun Attack
	public static int BASE_HEADSHOT_DAMAGE = 10;

	//GunID LOADOUT
	public const int GUN_ID = 3;
	public const int TOTAL_GUNS = 8;
	
	//Weapon Damage
	public static class WeaponDamage
	{
		public const float DEFAULT = 5f;
	}
	
	//Mines Upgrade
	public const int LASER_ATTACK_BASE_DAMAGE = 100;
	public const int SPECIAL_POWER_DAMAGE_UPGRADE = 5;
	
	//Refill Cost
	public const int REFILL_COST_GEM = 10;
	
	public static int currentCash;
	public static int currentCoin;
	public static int stageBonus;
	public static int killBonus;
	public static bool isEnergyBarTweening;
	
	public static int CurrentGun=GUN_ID;
	
	//Weapon Upgrades
	public static  string GunAttack1 = "AirGunAttack1";
	public static  string GunAttack2 = "AirGunAttack2";
	public static  string GunAttack3 = "AirGunAttack3";
	public static  string GunAttack4 = "AirGunAttack4";
	/// <summary>
	/// Canon passes this preference key to PreferenceManager.getAirGunAttack to read the damage of
	/// player bullets.
	/// </summary>
	public static string currentSelectedGunAttack = GunAttack1;
	
	public static string GunRate1 = "AirGunRate1";
	public static string GunRate2 = "AirGunRate2";
	public static string GunRate3 = "AirGunRate3";
	public static string GunRate4 = "AirGunRate4";
	public static string currentSelectedGunRate = "AirGunRate1";
	public static bool IsFirstTime=true;
	public static bool LevelSwitchFromMenu=true;
	
	public static void reset()
	{
		isGameOver = false;
		kill_count_plane = kill_count_rocketjeep = kill_count_mgJeep = kill_count_copter = kill_count_rocket = kill_count_soldier = kill_count_tank = 0;
		total_count_plane = total_count_Jeep = total_count_copter =total_count_soldier = total_count_tank = 0;
		currentCash = currentCoin = 0;
		stageBonus = killBonus = 0;
	}
	public static float getAngle(Vector2 destVect, Vector2 startVect)
	{
		// Returns radians from Atan2, between -π and π. With start (0,0), destination (0,1) gives
		// π/2 and destination (-1,0) gives π.
		float dx = destVect.x - startVect.x;
		float dy = destVect.y - startVect.y;
		return Mathf.Atan2(dy, dx);
	}
	
	public static bool isLevelUp;
	
	public static string NEW_UNIT_NAME = string.Empty;
	
	public static bool isKillShot;
	public static int kill_count_soldier,kill_count_rocket,kill_count_mgJeep,kill_count_rocketjeep,kill_count_tank,kill_count_copter,kill_count_plane;
	public static int total_count_soldier,total_count_Jeep,total_count_tank,total_count_copter,total_count_plane;
		
	//TAGS
	public const string T_PLAYER = "Player";
	/// <summary>
	/// Tag strings must exactly match the tags set on scene objects, because FindGameObjectWithTag
	/// looks them up by name.
	/// </summary>
	public const string T_ENEMY = "enemy";
	public const string T_SPAWNMANAGER = "SpawnManager";
	public const string T_STORE = "Store";
	public const string T_MENU = "Menu";
	public const string T_HUD = "Hud";
	
	//EFFECTS
	public const string N_A_EXPLOSION = "A_Explosion";
	public const string L_M_EXPLOSION = "P_Explosion";
	public const string N_MINE = "Mine";
	
	//BASE STORE OBJECT
	private static StoreScript store;
	/// <summary>
	/// Searches by tag while the cached field is null, so an object tagged Store must be in the
	/// scene, or the GetComponent call on the null result throws.
	/// </summary>
	public static StoreScript getStore(){
		if(store == null)
			return GameObject.FindGameObjectWithTag(Constants.T_STORE).GetComponent<StoreScript>();
		else
			return store;
	}
	
	//BASE MENU OBJECT
	private static MainMenu menu;
	/// <summary>
	/// Uses the same tag lookup as getStore to find the MainMenu on the object tagged Menu.
	/// </summary>
	public static MainMenu getMenu(){
		if(menu == null)
			return GameObject.FindGameObjectWithTag(Constants.T_MENU).GetComponent<MainMenu>();
		else
			return menu;
	}
	
	//BASE HUD OBJECT
	private static HudScript hud;
	public static HudScript getHud(){
		if(hud == null)
			return GameObject.FindGameObjectWithTag(Constants.T_HUD).GetComponent<HudScript>();
		else
			return hud;
	}
	
	//Rate Us
	public static int RATEUS_COUNTER;
	public static int SHOW_RATEUS_VALUE = 3;
}
