/*
 * Holds store pricing and upgrade step constants for health, power and the special powers.
 */
using UnityEngine;

public class SC
{
	//INITIAL HEALTH
	public const int INITIAL_HEALTH = 100;
	public const int HEALTH_STEP = 10;
	
	//UPGRADE HEALTH PRICE CALCULATOR
	public const int HEALTH_BASE_COST = 50;
	public const int HEALTH_STEP_COST = 50;
	
	//INITIAL POWER
	public const int INITIAL_POWER = 100;
	public const int POWER_STEP = 20;
	
	//UPGRADE POWER PRICE CALCULATOR
	public const int POWER_BASE_COST = 10;
	public const int POWER_STEP_COST = 10;
	
	//Power Base Price
	public const int BASE_PRICE_AIRSTRIKE = 7;
	/// <summary>
	/// Base prices rise by 2 per power, from 7 for the air strike through 9 and 11 to 13 for the
	/// laser.
	/// </summary>
	public const int BASE_PRICE_MINE = 9;
	public const int BASE_PRICE_INVUL = 11;
	public const int BASE_PRICE_LASER = 13;
	
	public const int PRICE_STEPPING_POWER_PRIMARY = 2;
	public const int PRICE_STEPPING_POWER_INTERMEDIATE = 3;
	public const int PRICE_STEPPING_POWER_ADVANCED = 4;
	
	//Power Level
	public const int P_LEVEL_1 = 1;
	/// <summary>
	/// Uses the same thresholds, 1, 6 and 12, as the air strike levels in Constants and the power
	/// levels in STATCONSTANTS.
	/// </summary>
	public const int P_LEVEL_2 = 6;
	public const int P_LEVEL_3 = 12;
	//
	public const int SPECIAL_POWER_STEP = 1;
}
