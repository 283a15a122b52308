/*
 * Holds player stats, price tables and the experience curve. calculateAndSaveXp turns a round's
 * kills into XP and passes it to PreferenceManager.updatePlayerXP. updateXpLevel then compares the
 * saved XP with getCurrentMaxXp. When the threshold is reached, it raises the level, grants one
 * coin and submits the XP as a score.
 */
using UnityEngine;

public class STATCONSTANTS
{
	//REFILL PRICE
	public const int POWER_REFILL_PRICE = 1;
	public const int HEALTH_REFILL_PRICE = 1;
	
	//MAX VALUES
	public const float MAX_POWER = 100.0f;
	public const float MAX_HEALTH = 100.0f;
	
	//Power Amounts
	public const int PRIMARY_POWER = 33;
	public const int INTERMEDIATE_POWER = 66;
	public const int ADVANCED_POWER = 99;
	
	//Power Level
	public const int LV_POWER_PRIMARY = 1;
	public const int LV_POWER_INTERMEDIATE = 6;
	public const int LV_POWER_ADVANCED = 12;
	
	//Mines Damage
	public const int MINES_LV1_DAMAGE = 12;
	public const int MINES_LV2_DAMAGE = 18;
	public const int MINES_LV3_DAMAGE = 24;
	
	/// <summary>
	/// A headshot is worth twice a simple kill, 20 XP against 10.
	/// </summary>
	public static readonly int XP_PER_SIMPLEKILL = 10;
	public static readonly int XP_PER_HEADSHOT = 20;
	
	private static readonly int XP_MULTIPLIER = 100;
	
	public static void calculateAndSaveXp(int simpleKills, int headshots)
	{
		// For example, 5 kills and 2 headshots give 5 × 10 + 2 × 20 = 90 XP.
		int exp_this_level = (simpleKills * XP_PER_SIMPLEKILL) + (headshots * XP_PER_HEADSHOT);
		PreferenceManager.updatePlayerXP(exp_this_level);
	}
	
	public static int getCurrentMaxXp()
	{
		int XpLevel = PreferenceManager.getXpLevel();
		// The threshold grows with the square of the next level, so level 2 needs (2+1)² × 100 =
		// 900 XP.
		return (XpLevel + 1) * (XpLevel + 1) * XP_MULTIPLIER;
	}
	
	public static int getPrevMaxXp()
	{
		// Gives the previous level's threshold, level² × 100, which is 400 for level 2 and 0 for
		// level 0.
		int XpLevel = PreferenceManager.getXpLevel() - 1;
		return (XpLevel + 1) * (XpLevel + 1) * XP_MULTIPLIER;
	}
	
	public static bool updateXpLevel()
	{
		int currentXp = PreferenceManager.getPlayerXP();
		int maxXp = getCurrentMaxXp();
		// Raises at most one level per call, so XP that passes two thresholds needs another call
		// to climb again.
		if(currentXp >= maxXp)
		{
			PreferenceManager.incrementXpLevel();
			PreferenceManager.incrementPlayerCoins(1);
			PlayServicesManager.SubmitScore(PreferenceManager.getPlayerXP(), string.Empty);
			return true;
		}
		
		return false;
	}
	
	//TOTAL GUNS
	public const int TOTAL_GUNS = 8;
	
	//GUN ATTACK
	public static readonly int[] gunCoinPrice = new int[]{0, 70, 120, 200, 300, 450, 600, 800};
	
	/// <summary>
	/// Has four entries, the same number as the GunRate keys in Constants.
	/// </summary>
	public static readonly float[] GunRateUpgrade = new float[]{1.0f,1.75f,2.5f,3.25f};
	
	/// <summary>
	/// This array and GunRatePriceStep have eight entries each, one per gun, matching TOTAL_GUNS.
	/// </summary>
	public static readonly float[] GunRateBasePrice = new float[]{100.0f,200.0f,300.0f,400.0f,500.0f,600.0f,700.0f,800.0f};
	public static readonly float[] GunRatePriceStep = new float[]{100.0f,200.0f,300.0f,400.0f,500.0f,600.0f,700.0f,800.0f};
	public static readonly float[] GunBaseRate = new float[]{70,120,200,300,330,360,390,420};
	public static readonly int[] GunLevelStep = new int[]{1,1,1,1,1,1,1,1,};
	public static readonly int[] baseGunRate = new int[]{20,35,45,55};
	/// <summary>
	/// Has eight entries, one per gun, like GunBaseRate and GunLevelStep.
	/// </summary>
	public static readonly int[] gunAttack = new int[]{6,9,12,14,16,18,20,22};
	//Bonus
	
	public const int BONUS_SOLDIER_MIN= 5;
	public const int BONUS_SOLDIER_MAX = 7;
	
	public const int BONUS_COMANDER_MIN= 8;
	public const int BONUS_COMANDER_MAX = 12;
	
	public const int BONUS_MGJEEP_MIN= 13;
	public const int BONUS_MGJEEP_MAX = 16;
	
	public const int BONUS_ROCKETJEEP_MIN= 17;
	public const int BONUS_ROCKETJEEP_MAX = 20;
	
	public const int BONUS_COPTER_MIN = 21;
	public const int BONUS_COPTER_MAX = 24;
	
	public const int BONUS_TANK_MIN = 25;
	public const int BONUS_TANK_MAX = 28;
	
	public const int BONUS_PLANE_MIN = 26;
	public const int BONUS_PLANE_MAX = 29;
	
	public const int BONUS_LEVEL_COMPLETION = 1;
	public const int BONUS_GOOD_HEALTH = 1;
	
	//Boss Level Bonus
	public const int BONUS_BOSS_LEVEL = 2;
	
	//Public Constants
	public const int MIN_LIMIT = 500;
	public const int MAX_LIMIT = 700;
	public const float DIVIDER = 1000;
	
	//BASE GRENADE GUN RATE
	public const int BASE_GRENADE_GUN_RATE = 10; 
}
