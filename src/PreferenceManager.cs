/*
 * Keeps the game's saved state in PlayerPrefs, one key per value, and falls back to a fixed
 * default whenever a key has never been written. Each write is saved at once: integer writes go
 * through setInt, and the two float writers call Save themselves. Counters and balances change
 * through addInt, which reads the current value, default included, adds the amount and stores the
 * sum. Per-gun and per-enemy values use a base key with the number appended. Flags are stored as 0
 * or 1 and read back as "not zero".
 */
using UnityEngine;

/// <summary>
/// Every saved value of the game, each under its own PlayerPrefs key. Flags are stored as 0 or 1.
/// </summary>
public static class PreferenceManager
{
	//KEYS
	private const string K_LEVEL_NUMBER = "LevelNumber";
	private const string K_PLAYER_CASH = "PlayerCash";
	private const string K_PLAYER_COINS = "PlayerCoins";
	private const string K_PLAYER_HEALTH = "PlayerHealth";
	private const string K_PLAYER_POWER = "PlayerPower";
	private const string K_PLAYER_XP = "PlayerXP";
	private const string K_XP_LEVEL = "XpLevel";
	private const string K_ENERGY = "Energy";
	private const string K_AIRSTRIKE_LEVEL = "AirStrikeLevel";
	private const string K_INVISIABILITY_LEVEL = "InvisiabilityLevel";
	private const string K_MINES_LEVEL = "MinesLevel";
	private const string K_LASER_LEVEL = "LaserLevel";
	private const string K_GUN_RATE = "AirGunRate";
	/// <summary>
	/// Both are prefixes: the gun id is appended, so gun 3's rate lives under "AirGunRate3" and its
	/// lock flag under "GunUnLocked3".
	/// </summary>
	private const string K_GUN_UNLOCKED = "GunUnLocked";
	private const string K_SELECTED_GUN = "SelectedGun";
	private const string K_DISTANCE_SHOTS = "DistanceShots";
	private const string K_HEAD_SHOTS = "HeadShots";
	private const string K_UNTOUCHABLE = "Untouchable";
	private const string K_GAME_TUTORIAL = "GameTutorialShown";
	private const string K_STORE_TUTORIAL = "StoreTutorialShown";
	private const string K_OTO_AVAILED = "OTOAvailed";
	private const string K_OTO_COUNTER = "OTOCounter";
	private const string K_ADS_REMOVED = "AdsRemoved";
	private const string K_HAS_LOGIN = "HasLogIn";
	private const string K_HAS_RATED_US = "HasRatedUs";
	/// <summary>
	/// Also a prefix: the enemy number is appended, giving "IsEnemey1" to "IsEnemey7".
	/// </summary>
	private const string K_IS_ENEMY = "IsEnemey";

	//DEFAULTS
	private const int DEFAULT_LEVEL = 1;
	/// <summary>
	/// These are starting balances. With no saved value, the getters return them and the first
	/// change builds on them. For example, incrementPlayerCoins(15) on a fresh save reads 10 and
	/// stores 25.
	/// </summary>
	private const int DEFAULT_CASH = 200;
	private const int DEFAULT_COINS = 10;
	/// <summary>
	/// Gun 1 is both the default selection and the only gun that reads as unlocked before anything
	/// is saved.
	/// </summary>
	private const int DEFAULT_GUN = 1;

	#region helpers
	private static int getInt(string key, int defaultValue)
	{
		// The default applies only while the key is absent. A stored value always wins, including
		// a stored 0.
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	private static void setInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		// Saving on every set writes each change out immediately instead of waiting for a later
		// save.
		PlayerPrefs.Save();
	}

	private static void addInt(string key, int defaultValue, int amount)
	{
		// The default passed here must match the one the matching getter uses, or the first change
		// would start from a different base than the getter reports. Negative amounts subtract,
		// and the sum is stored as it is.
		setInt(key, getInt(key, defaultValue) + amount);
	}

	private static bool getFlag(string key)
	{
		// A missing key reads as false, and any non-zero stored integer reads as true.
		return getInt(key, 0) != 0;
	}

	private static void setFlag(string key, bool value)
	{
		setInt(key, value ? 1 : 0);
	}
	#endregion

	#region level
	public static int getLevelNumber()
	{
		return getInt(K_LEVEL_NUMBER, DEFAULT_LEVEL);
	}

	public static void setLevelNumber(int level)
	{
		setInt(K_LEVEL_NUMBER, level);
	}
	#endregion

	#region cash and coins
	public static int getPlayerCash()
	{
		return getInt(K_PLAYER_CASH, DEFAULT_CASH);
	}

	public static void incrementPlayerCash(int amount)
	{
		addInt(K_PLAYER_CASH, DEFAULT_CASH, amount);
	}

	public static void decrementPlayerCash(int amount)
	{
		// Spending is an add of the negated amount. On a fresh save, decrementPlayerCash(50) reads
		// the default 200 and stores 150.
		addInt(K_PLAYER_CASH, DEFAULT_CASH, -amount);
	}

	public static int getPlayerCoins()
	{
		return getInt(K_PLAYER_COINS, DEFAULT_COINS);
	}

	public static void incrementPlayerCoins(int amount)
	{
		addInt(K_PLAYER_COINS, DEFAULT_COINS, amount);
	}

	public static void decrementPlayerCoins(int amount)
	{
		addInt(K_PLAYER_COINS, DEFAULT_COINS, -amount);
	}
	#endregion

	#region health and power
	public static int getPlayeHealth()
	{
		return getInt(K_PLAYER_HEALTH, SC.INITIAL_HEALTH);
	}

	public static void UpdatePlayerHealth(int amount)
	{
		// Uses the same fallback as getPlayeHealth, so the first update adds to exactly the value
		// the getter would have shown.
		addInt(K_PLAYER_HEALTH, SC.INITIAL_HEALTH, amount);
	}

	public static int getPlayePower()
	{
		return getInt(K_PLAYER_POWER, SC.INITIAL_POWER);
	}

	public static void UpdatePlayerPower(int amount)
	{
		addInt(K_PLAYER_POWER, SC.INITIAL_POWER, amount);
	}
	#endregion

	#region xp
	public static int getPlayerXP()
	{
		return getInt(K_PLAYER_XP, 0);
	}

	public static void updatePlayerXP(int amount)
	{
		addInt(K_PLAYER_XP, 0, amount);
	}

	public static int getXpLevel()
	{
		return getInt(K_XP_LEVEL, 0);
	}

	public static void incrementXpLevel()
	{
		addInt(K_XP_LEVEL, 0, 1);
	}
	#endregion

	#region energy
	public static float getEnergy()
	{
		// Energy is a float, so it bypasses the int helpers; an unsaved value reads as
		// EnergyHandler.MAX_ENERGY.
		return PlayerPrefs.GetFloat(K_ENERGY, EnergyHandler.MAX_ENERGY);
	}

	public static void setEnergy(float energy)
	{
		// Saved directly here because setInt, which normally saves, handles only integers.
		PlayerPrefs.SetFloat(K_ENERGY, energy);
		PlayerPrefs.Save();
	}
	#endregion

	#region special powers
	public static int getAirStrikeLevel()
	{
		return getInt(K_AIRSTRIKE_LEVEL, SC.P_LEVEL_1);
	}

	public static void upgradeAirStrikeLevel(int amount)
	{
		// Each power's upgrade shares its getter's fallback, so the first upgrade adds to the
		// level the getter reports.
		addInt(K_AIRSTRIKE_LEVEL, SC.P_LEVEL_1, amount);
	}

	public static int getInvisiabilityLevel()
	{
		return getInt(K_INVISIABILITY_LEVEL, SC.P_LEVEL_1);
	}

	public static void upgradeInvisiabilityLevel(int amount)
	{
		addInt(K_INVISIABILITY_LEVEL, SC.P_LEVEL_1, amount);
	}

	public static int getMinesLevel()
	{
		return getInt(K_MINES_LEVEL, SC.P_LEVEL_1);
	}

	public static void upgradeMinesLevel(int amount)
	{
		addInt(K_MINES_LEVEL, SC.P_LEVEL_1, amount);
	}

	public static int getLaserLevel()
	{
		return getInt(K_LASER_LEVEL, SC.P_LEVEL_1);
	}

	public static void upgradeLaserLevel(int amount)
	{
		addInt(K_LASER_LEVEL, SC.P_LEVEL_1, amount);
	}
	#endregion

	#region guns
	/// <summary>
	/// The key is a preference key such as Constants.GunAttack1.
	/// </summary>
	public static float getAirGunAttack(string key)
	{
		// The key comes from the caller, so any string works. Every unsaved key reads as
		// Constants.WeaponDamage.DEFAULT.
		return PlayerPrefs.GetFloat(key, Constants.WeaponDamage.DEFAULT);
	}

	public static void upgradeAirGunAttack(string key, float amount)
	{
		// This is the float version of addInt: the current attack, default included, plus amount,
		// saved at once.
		PlayerPrefs.SetFloat(key, getAirGunAttack(key) + amount);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Gun ids run from 1 to STATCONSTANTS.TOTAL_GUNS; an unsaved rate is the gun's base rate.
	/// </summary>
	private static int getAirGunRate(int id)
	{
		// Ids are 1-based while the base-rate array is 0-based, so gun 1 uses GunBaseRate[0]. An
		// id outside 1 to the array's length throws IndexOutOfRangeException. The cast truncates
		// toward zero, so a base of 2.7 would read as 2.
		return getInt(K_GUN_RATE + id, (int)STATCONSTANTS.GunBaseRate[id - 1]);
	}

	private static void upgradeAirGunRate(int id, int amount)
	{
		// On a fresh save, upgradeAirGunRate(3, 1) stores the truncated GunBaseRate[2] plus 1
		// under "AirGunRate3".
		addInt(K_GUN_RATE + id, (int)STATCONSTANTS.GunBaseRate[id - 1], amount);
	}

	public static int getAirGunRate1() { return getAirGunRate(1); }
	public static int getAirGunRate2() { return getAirGunRate(2); }
	public static int getAirGunRate3() { return getAirGunRate(3); }
	public static int getAirGunRate4() { return getAirGunRate(4); }
	public static int getAirGunRate5() { return getAirGunRate(5); }
	public static int getAirGunRate6() { return getAirGunRate(6); }
	public static int getAirGunRate7() { return getAirGunRate(7); }
	public static int getAirGunRate8() { return getAirGunRate(8); }

	public static void upgradeAirGunRate1(int amount) { upgradeAirGunRate(1, amount); }
	public static void upgradeAirGunRate2(int amount) { upgradeAirGunRate(2, amount); }
	public static void upgradeAirGunRate3(int amount) { upgradeAirGunRate(3, amount); }
	public static void upgradeAirGunRate4(int amount) { upgradeAirGunRate(4, amount); }
	public static void upgradeAirGunRate5(int amount) { upgradeAirGunRate(5, amount); }
	public static void upgradeAirGunRate6(int amount) { upgradeAirGunRate(6, amount); }
	public static void upgradeAirGunRate7(int amount) { upgradeAirGunRate(7, amount); }
	public static void upgradeAirGunRate8(int amount) { upgradeAirGunRate(8, amount); }

	/// <summary>
	/// Gun 1 is unlocked from the start.
	/// </summary>
	public static bool getIsGunUnLocked(int id)
	{
		// Only gun 1 defaults to unlocked. Once setIsGunUnLocked has stored a value, that value
		// replaces the default, so storing false for gun 1 makes it read as locked.
		return getInt(K_GUN_UNLOCKED + id, id == DEFAULT_GUN ? 1 : 0) != 0;
	}

	public static void setIsGunUnLocked(int id, bool unlocked)
	{
		setFlag(K_GUN_UNLOCKED + id, unlocked);
	}

	public static int getSelectedGun()
	{
		// An unsaved selection reads as gun 1, the gun that is unlocked by default.
		return getInt(K_SELECTED_GUN, DEFAULT_GUN);
	}

	public static void setSelectedGun(int id)
	{
		setInt(K_SELECTED_GUN, id);
	}
	#endregion

	#region shot counters
	public static int getDistanceShots()
	{
		return getInt(K_DISTANCE_SHOTS, 0);
	}

	public static void upgradeDistanceShots(int amount)
	{
		addInt(K_DISTANCE_SHOTS, 0, amount);
	}

	public static int getHeadShots()
	{
		return getInt(K_HEAD_SHOTS, 0);
	}

	public static void upgradeHeadShots(int amount)
	{
		addInt(K_HEAD_SHOTS, 0, amount);
	}

	public static int getUntouchable()
	{
		return getInt(K_UNTOUCHABLE, 0);
	}

	public static void upgradeUntouchable(int amount)
	{
		addInt(K_UNTOUCHABLE, 0, amount);
	}
	#endregion

	#region tutorials and offers
	public static bool getGameTutorialShowin()
	{
		return getFlag(K_GAME_TUTORIAL);
	}

	public static void setGameTutorialShown()
	{
		setFlag(K_GAME_TUTORIAL, true);
	}

	public static bool getStoreTutorialShown()
	{
		return getFlag(K_STORE_TUTORIAL);
	}

	public static void setStoreTutorialShowin()
	{
		setFlag(K_STORE_TUTORIAL, true);
	}

	public static bool getOTOAvailed()
	{
		return getFlag(K_OTO_AVAILED);
	}

	public static void setOTOAvailed()
	{
		setFlag(K_OTO_AVAILED, true);
	}

	/// <summary>
	/// Counts the store visits.
	/// </summary>
	public static int OTOCounter
	{
		// The setter stores whatever it is given. OTOCounter++ runs the getter, adds 1 and runs
		// the setter, so each increment is saved immediately.
		get { return getInt(K_OTO_COUNTER, 0); }
		set { setInt(K_OTO_COUNTER, value); }
	}
	#endregion

	#region flags
	public static bool AdsRemoved
	{
		get { return getFlag(K_ADS_REMOVED); }
		set { setFlag(K_ADS_REMOVED, value); }
	}

	public static bool HasLogIn
	{
		get { return getFlag(K_HAS_LOGIN); }
		set { setFlag(K_HAS_LOGIN, value); }
	}

	public static bool HasRatedUs
	{
		get { return getFlag(K_HAS_RATED_US); }
		set { setFlag(K_HAS_RATED_US, value); }
	}

	/// <summary>
	/// Whether each enemy type has been met once: 1 rocket soldier, 2 MG jeep, 3 rocket jeep,
	/// 4 copter, 5 tank, 6 plane, 7 boss.
	/// </summary>
	public static bool IsEnemey1
	{
		// Setting false stores 0 rather than deleting the key, which reads the same as never
		// having been set.
		get { return getFlag(K_IS_ENEMY + 1); }
		set { setFlag(K_IS_ENEMY + 1, value); }
	}

	public static bool IsEnemey2
	{
		get { return getFlag(K_IS_ENEMY + 2); }
		set { setFlag(K_IS_ENEMY + 2, value); }
	}

	public static bool IsEnemey3
	{
		get { return getFlag(K_IS_ENEMY + 3); }
		set { setFlag(K_IS_ENEMY + 3, value); }
	}

	public static bool IsEnemey4
	{
		get { return getFlag(K_IS_ENEMY + 4); }
		set { setFlag(K_IS_ENEMY + 4, value); }
	}

	public static bool IsEnemey5
	{
		get { return getFlag(K_IS_ENEMY + 5); }
		set { setFlag(K_IS_ENEMY + 5, value); }
	}

	public static bool IsEnemey6
	{
		get { return getFlag(K_IS_ENEMY + 6); }
		set { setFlag(K_IS_ENEMY + 6, value); }
	}

	public static bool IsEnemey7
	{
		get { return getFlag(K_IS_ENEMY + 7); }
		set { setFlag(K_IS_ENEMY + 7, value); }
	}
	#endregion
}
