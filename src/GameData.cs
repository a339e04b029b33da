/*
 * Holds the game's tuning values and per-level data as static fields, so any script can read them
 * without a reference to a GameData object. The scalar settings and the restaurant and mission
 * tables are fixed by their initializers. The per-level arrays start null or zeroed and are only
 * filled when a GameData component's Awake runs. Awake fills customer orders, item prices and the
 * fixed time table from literals, reads saved level times and mission targets from PlayerPrefs
 * with built-in fallbacks, and derives an extended time table from the loaded times. Code that
 * reads the arrays before that Awake has run sees null order rows and zero times and targets.
 */
using UnityEngine;
using System;

/// <summary>
/// All data is static, so every instance of this component overwrites the same shared arrays when
/// its Awake runs, re-reading PlayerPrefs at that moment.
/// </summary>
public class GameData : MonoBehaviour
{
	/// <summary>
	/// Five matches the number of rows in each unlockRestaurantsRequirements table; nothing in this
	/// class reads this value.
	/// </summary>
	public static Int32 totalRestaurants = 5;
	/// <summary>
	/// Changing this at runtime does not resize the arrays already created from it.
	/// </summary>
	public static Int32 totalLevels = 20;
	/// <summary>
	/// Sizes pricePerItem once, when the class is first initialized; InitPrices writes indices 0 to
	/// 8 explicitly, so this must stay at least 9.
	/// </summary>
	public static Int32 totalItems = 9;
	
	/// <summary>
	/// None of these level thresholds, counts, gem costs or durations is read in this class; they
	/// are public and writable, so any script can read or change them at runtime.
	/// </summary>
	public static Int32 unlockMainDishDressing1AtLevel = 2;
	public static Int32 unlockMainDishDressing2AtLevel = 5;
	/// <summary>
	/// The value 9 lines up with customersOrder, where row 9 is the first row whose orders contain
	/// S tokens.
	/// </summary>
	public static Int32 unlockSideOrderAtLevel = 9;
	public static Int32 unlockAppetizerDressingAtLevel = 7;
	public static Int32 RunKitchenUpgradeTutorialAtLevel = 3;
	public static Int32 NoOfDishesToAddWhenRefill = 5;
	public static Int32 NoOfGemsRequiredToRefillFAST = 2;
	public static float NoOfSecondsToFreezeCustomerPatience = 10;
	public static Int32 NoOfGemsRequiredToFreezePatience = 2;
	public static float NoOfSecondsToStopGameTimer = 20;
	public static Int32 NoOfGemsRequiredToStopTimer = 2;
	public static Int32 EnableFreezeTimeButtonAtLevel = 8;
	public static Int32 EnableFreezePatienceTutAtLevel = 5;
	public static Int32 ShowTopBarTutAtLevel = 1;
	public static float UnlimitedTime = 999999.0f;
	
	/// <summary>
	/// Filled by InitTimePerLevel; until Awake runs every entry is 0.
	/// </summary>
	public static float[] TimePerLevel = new float[totalLevels];
	/// <summary>
	/// Each entry is the matching TimePerLevel value plus 30, computed once in Awake, so later
	/// changes to TimePerLevel do not carry over here.
	/// </summary>
	public static float[] TimePerLevelWith30Update = new float[totalLevels];

	/// <summary>
	/// Unlike TimePerLevel, these come only from literals, with no PlayerPrefs lookup and no added
	/// 3.
	/// </summary>
	public static float[] TimePerLevelPlist = new float[totalLevels];
	
	// Store customer orders per level in array
	public static string[][] customersOrder = new string[GameData.totalLevels][];
	
	/// <summary>
	/// Indexed by item number and filled by InitPrices; entries stay 0 until Awake runs.
	/// </summary>
	public static float[] pricePerItem = new float[GameData.totalItems];
	/// <summary>
	/// Five rows of three ints each; the only difference from unlockRestaurantsRequirements2 is
	/// that rows 3 and 4 are swapped, so the {0, 5000, 100} row sits at index 3 here and at index 4
	/// there.
	/// </summary>
	public static int[,] unlockRestaurantsRequirements = new int[,] { { 0, 10000, 300 }, { 0, 25000, 1800 }, { 0, 50000, 3000 }, { 0, 5000, 100 }, { 0, 0, 0 } };
	public static int[,] unlockRestaurantsRequirements2 = new int[,] { { 0, 10000, 300 }, { 0, 25000, 1800 }, { 0, 50000, 3000 }, { 0, 0, 0 }, { 0, 5000, 100 } };
	
	/// <summary>
	/// Twenty rows of three ascending values, one row per level; these literals are not the
	/// fallbacks Awake uses for levelMissionsRequirement, for example level 1 here is 90, 100, 110
	/// but falls back to 70, 80, 90 there.
	/// </summary>
	public static int[,] levelMissionsRequirementPlist = new int[,] {        // 20 * 3
		{60,70,80}, 
		{90,100,110}, 
		{120,145,170}, 
		{130,155,180}, 
		{150,175,200}, 
		{151,175,200}, 
		{152,175,200}, 
		{153,175,200}, 
		{154,175,200}, 
		{155,175,200}, 
		{156,175,200}, 
		{157,175,200}, 
		{158,175,200}, 
		{159,175,200}, 
		{160,175,200}, 
		{161,175,200}, 
		{162,175,200},
		{163,175,200},
		{164,175,200},
		{165,175,200}
	};
	/// <summary>
	/// Has 30 rows, but InitLevelMissionsRequirement only fills rows 0 to 19, so rows 20 to 29 keep
	/// their default value of 0.
	/// </summary>
	public static int[,] levelMissionsRequirement = new int[30,3];

	/// <summary>
	/// The call order matters in one place: InitTimePerLevel must run before
	/// InitTimePerLevelAfterUpdate, which reads TimePerLevel; swapped, every extended time would
	/// come out as just 30.
	/// </summary>
	void Awake()
    {
		InitOrders();
		InitPrices();
		InitTimePerLevel();
		InitLevelMissionsRequirement();
		InitTimePerLevelAfterUpdate();
		InitTimePerLevelPlist();
    }

	/// <summary>
	/// Each row is one level's queue of customer orders, from 8 orders in row 0 up to 26 in row 19.
	/// Each order string is a comma-separated list of tokens made of a count and a letter, so
	/// "2M,1D" asks for two M and one D. Every call replaces all 20 rows with new arrays.
	/// </summary>
	private void InitOrders()
	{
		Debug.Log("Loading Game Data");
		customersOrder [0] = new string[] { "1M", "1A", "1M,1D", "1D", "1M,1D", "1M", "1A", "1M" };
		customersOrder [1] = new string[] { "1M", "1A", "1M,1D", "1D", "1M", "1M,1D", "1D", "1M", "1A" };
		customersOrder [2] = new string[] { "1M,1M", "1A", "1D", "1M", "1M,1D", "1A", "1M", "1D", "1A", "1D", "1M", "1M", "1A", "1M" };
		customersOrder [3] = new string[] { "1A", "1M", "1D", "1M", "1A", "1M,1A", "1D", "1M,1D", "1D,1A", "1M", "1D", "1M", "1D", "1A", "1M" };
		customersOrder [4] = new string[] { "1M,1D", "1M,1D", "1A", "1D", "1A", "2M", "1A", "1D", "1M", "1A", "2M", "1D", "1A,1D", "1M" };
		customersOrder [5] = new string[] { "1A,1D", "1M", "2A", "1D", "1A,1D", "1M", "2A", "1A,1D", "1M", "1D", "1A,1M", "1M", "1A", "1M" };
		customersOrder [6] = new string[] { "1A,1M", "2A", "1D", "1A,1D", "1D", "1M,1D", "1A", "1M,1D", "1A,1D", "1A", "1D", "1M", "2A", "1M" };
		customersOrder [7] = new string[] { "1D", "1A,1D", "1D", "1A,1D", "1A,1M", "1A", "1D", "1D", "1M,1D", "1A", "1D", "1A,1D", "1M", "1A", "1M", "1D", "1A", "1M" };
		customersOrder [8] = new string[] { "1M,1A,1D", "1D,1A", "1D", "1A", "1D", "1M,1A,1D", "1D,1A", "1D", "1A", "1D,1D", "1A,1D", "2M", "1D", "1M", "1D", "1A", "1D", "1D,1M", "1D,1D,1A" };
		// Rows 0 to 8 use only M, A and D tokens; this is the first row that adds S.
		customersOrder [9] = new string[] { "1S,1D", "1S,1M", "2A", "1D", "1M,1S", "1M,1D", "1A", "1S,1A", "1D,1M", "1D,1A", "1S,1M", "1A,1D", "2S", "1M,1A", "1S", "1D", "1A", "1M,1S", "1A,1S", "1S", "1M" };		
		customersOrder [10] = new string[] { "1A", "1M", "1A,1S,1D", "1S,1D", "1M,1S", "1A,1S", "2S", "1D", "1D,1S", "1D", "1M,1S", "1S,1D", "1D,1A,1S", "1M,1A,1S", "1D", "1S", "1D,1S,1A" };
		customersOrder [11] = new string[] { "1M,1D,1S", "1M,1S", "1A,1D,1S", "2D", "1M,1A", "1M,1S,1D", "1D,1S", "3S", "1S,1D", "1A", "1D,1M", "1M,1S", "1D,2A", "1A,1D" };
		customersOrder [12] = new string[] { "1A,1M,1D", "1M,2S", "1D", "1A,1S", "1M,1S", "1A", "2D", "1A,1S", "1M,1A", "1D", "1D,1S", "1A", "2D", "2M", "1A,1S", "1M", "1D,2S", "1A", "1M,1S" };
		customersOrder [13] = new string[] { "1M,1A,1S", "2S", "1A", "1D", "1S", "2M", "2A", "2S", "1S", "1M,1D", "1D", "1S", "2M", "1D", "2S", "1A,1M,1D", "1A", "1M,1A", "1D", "1A", "1S,1A", "2S", "1D,1S" };
		customersOrder [14] = new string[] { "1A,1D", "2M,1S", "1A,1D", "1A,1D,1S", "1M", "1M,1D,1S", "1A,1D", "1M,1D", "1D", "2S,1A", "2D,1M", "1M,1S", "1D,1S", "1A,1M, 1D", "1A", "2S", "1M,1D" };		
		customersOrder [15] = new string[] { "1A,1D,1S", "2M", "1D,1A,1S", "1A,1D", "1M,1A,1D", "1M,1D,1S", "1A,1D", "1S,1D", "1M,1D,1S", "1A,1S", "1M,1D", "1A", "1M,2S", "1A,1D", "1A,1M,1S", "1S,1D", "1M,1D,1S", "1A,1D,1S", "1M,1S", "2D", "1M,1S", "1M,1D,1S", "1A,1S", "2S", "1M,1D" };
		customersOrder [16] = new string[] { "1A,1M,1D", "1A,1M,1S", "2A,1S", "1M,2S", "2M,1A", "1A,1M", "1A,2S", "2D,1M", "1M,1D,1S", "1D,2A", "1D,2S", "1M,1A,1S", "2D,1A", "1M,1S,1D", "1A,2M", "2M,1D", "1D,2S", "1A,1S,1D", "1M,2S" };
		customersOrder [17] = new string[] { "1A,1D", "3S", "1D,2M", "1A,1D", "1M,1A,1S", "1M,1D,1S", "1A,1D,1S", "2S,1D", "2D", "2M", "1S,2A", "1M,1A", "1A,1D", "1A,1S", "1M,1D", "1M,1D,1S", "1A,1D,1S", "1S,1M", "1A,1M", "1M,1S", "2M,1D,1S", "1D,2S", "1S,1A", "1M,1D" };		
		customersOrder [18] = new string[] { "1M,1D,1S", "2A,1S", "1D,1M,1S", "2D", "2S,1M", "2M,1A", "1A,1M", "2S,1D", "2D", "1M,1A,1S", "1M,1S", "1S,1M", "2A,1S", "1D,1S,1M", "2M,1A", "2D", "2M", "1D,1S,1M", "2A", "2S", "2D", "1D,1S,1M" };
		customersOrder [19] = new string[] { "2A,1M", "3S", "1D,1M", "1A,1S,1M", "1M,1A,1D", "2D,1S", "1M,1D,1A", "1M,2S", "1D", "1M,1A,1D", "1A,2S", "1M,1D", "1M,1S,1A", "1M,1S", "2A,1D", "1A,1M", "1M,1D", "1D,2S", "1A,1M", "1M,1S", "1A,1M", "1M,1S", "1M,1D,1S", "1D,1S", "2S", "1M,1D" };
	}

	/// <summary>
	/// Indices 0 to 3 alternate between 8 and 6, indices 4 to 6 are set to 0, and indices 7 and 8
	/// are 5; each value is stored as a float in the shared pricePerItem array.
	/// </summary>
	private void InitPrices()
	{
		Debug.Log("Loading Item Prices");
				
		pricePerItem [0] = 8;
		pricePerItem [1] = 6;
		pricePerItem [2] = 8;
		pricePerItem [3] = 6;
		
		pricePerItem [4] = 0;
		pricePerItem [5] = 0;
		pricePerItem [6] = 0;
		
		pricePerItem [7] = 5;
		pricePerItem [8] = 5;
	}

	/// <summary>
	/// Gives the first level 120 and every later level 140, using totalLevels as the loop bound so
	/// the loop follows the array's length.
	/// </summary>
	void InitTimePerLevelPlist()
	{
		TimePerLevelPlist [0] = 120.0f;
		for (int i = 1; i < totalLevels; i++)
		{
			TimePerLevelPlist [i] = 140.0f;
		}
	}
	/// <summary>
	/// Each level's time is the float saved under that level's SharedPreferences.TargetTime key, or
	/// 120 when nothing is saved, plus 3; with no saved value, level 0 gets 123. The twenty indices
	/// are written out one by one, so this needs arrays of at least 20 entries and never fills any
	/// level beyond 19.
	/// </summary>
	private void InitTimePerLevel()
	{
		TimePerLevel[0] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[0], 120.0f) + 3;
		TimePerLevel[1] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[1], 120.0f) + 3;
		TimePerLevel[2] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[2], 120.0f) + 3;
		TimePerLevel[3] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[3], 120.0f) + 3;
		TimePerLevel[4] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[4], 120.0f) + 3;
		TimePerLevel[5] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[5], 120.0f) + 3;
		TimePerLevel[6] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[6], 120.0f) + 3;
		TimePerLevel[7] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[7], 120.0f) + 3;
		TimePerLevel[8] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[8], 120.0f) + 3;
		TimePerLevel[9] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[9], 120.0f) + 3;
		TimePerLevel[10] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[10], 120.0f) + 3;
		TimePerLevel[11] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[11], 120.0f) + 3;
		TimePerLevel[12] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[12], 120.0f) + 3;
		TimePerLevel[13] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[13], 120.0f) + 3;
		TimePerLevel[14] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[14], 120.0f) + 3;
		TimePerLevel[15] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[15], 120.0f) + 3;
		TimePerLevel[16] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[16], 120.0f) + 3;
		TimePerLevel[17] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[17], 120.0f) + 3;
		TimePerLevel[18] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[18], 120.0f) + 3;
		TimePerLevel[19] = PlayerPrefs.GetFloat( SharedPreferences.TargetTime[19], 120.0f) + 3;
	}

	/// <summary>
	/// Trace: a level with no saved time has TimePerLevel 123, so its entry here is 153; a saved 90
	/// becomes 93 in TimePerLevel and then 123 here.
	/// </summary>
	private void InitTimePerLevelAfterUpdate()
	{

		for (int i = 0; i < totalLevels; i++)
		{
			TimePerLevelWith30Update[i] = TimePerLevel[i] + 30;
		}
	}
	
	/// <summary>
	/// Reads three targets per level from PlayerPrefs under the SharedPreferences.TargetScore key
	/// for that level and slot, falling back to the literal when nothing is saved. The fallbacks
	/// rise across each row, for example level 0 falls back to 60, 70 and 80. Saved values are
	/// taken as they are, with no check that a row stays in ascending order.
	/// </summary>
	private void InitLevelMissionsRequirement()
	{
		levelMissionsRequirement[0, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[0, 0], 60);
		levelMissionsRequirement[0, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[0, 1], 70);
		levelMissionsRequirement[0, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[0, 2], 80);

		levelMissionsRequirement[1, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[1, 0], 70);
		levelMissionsRequirement[1, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[1, 1], 80);
		levelMissionsRequirement[1, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[1, 2], 90);

		levelMissionsRequirement[2, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[2, 0], 80);
		levelMissionsRequirement[2, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[2, 1], 90);
		levelMissionsRequirement[2, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[2, 2], 100);

		levelMissionsRequirement[3, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[3, 0], 90);
		levelMissionsRequirement[3, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[3, 1], 100);
		levelMissionsRequirement[3, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[3, 2], 110);

		levelMissionsRequirement[4, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[4, 0], 100);
		levelMissionsRequirement[4, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[4, 1], 110);
		levelMissionsRequirement[4, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[4, 2], 120);

		levelMissionsRequirement[5, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[5, 0], 110);
		levelMissionsRequirement[5, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[5, 1], 120);
		levelMissionsRequirement[5, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[5, 2], 130);

		levelMissionsRequirement[6, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[6, 0], 120);
		levelMissionsRequirement[6, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[6, 1], 130);
		levelMissionsRequirement[6, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[6, 2], 140);

		levelMissionsRequirement[7, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[7, 0], 130);
		levelMissionsRequirement[7, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[7, 1], 140);
		levelMissionsRequirement[7, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[7, 2], 150);

		// Up to level 7 the fallbacks climb in steps of 10; from here the steps grow and vary, as
		// in 150, 170, 180.
		levelMissionsRequirement[8, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[8, 0], 150);
		levelMissionsRequirement[8, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[8, 1], 170);
		levelMissionsRequirement[8, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[8, 2], 180);

		levelMissionsRequirement[9, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[9, 0], 170);
		levelMissionsRequirement[9, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[9, 1], 190);
		levelMissionsRequirement[9, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[9, 2], 210);

		levelMissionsRequirement[10, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[10, 0], 190);
		levelMissionsRequirement[10, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[10, 1], 210);
		levelMissionsRequirement[10, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[10, 2], 230);

		levelMissionsRequirement[11, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[11, 0], 230);
		levelMissionsRequirement[11, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[11, 1], 250);
		levelMissionsRequirement[11, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[11, 2], 270);

		levelMissionsRequirement[12, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[12, 0], 260);
		levelMissionsRequirement[12, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[12, 1], 280);
		levelMissionsRequirement[12, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[12, 2], 300);

		levelMissionsRequirement[13, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[13, 0], 300);
		levelMissionsRequirement[13, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[13, 1], 320);
		levelMissionsRequirement[13, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[13, 2], 350);

		levelMissionsRequirement[14, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[14, 0], 320);
		levelMissionsRequirement[14, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[14, 1], 360);
		levelMissionsRequirement[14, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[14, 2], 400);
		
		levelMissionsRequirement[15, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[15, 0], 400);
		levelMissionsRequirement[15, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[15, 1], 430);
		levelMissionsRequirement[15, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[15, 2], 470);
		
		levelMissionsRequirement[16, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[16, 0], 420);
		levelMissionsRequirement[16, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[16, 1], 440);
		levelMissionsRequirement[16, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[16, 2], 480);
		
		levelMissionsRequirement[17, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[17, 0], 420);
		levelMissionsRequirement[17, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[17, 1], 460);
		levelMissionsRequirement[17, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[17, 2], 490);
		
		levelMissionsRequirement[18, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[18, 0], 430);
		levelMissionsRequirement[18, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[18, 1], 450);
		levelMissionsRequirement[18, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[18, 2], 490);
		
		// Row 19 is the last one written, with the largest fallbacks, 460, 490 and 520.
		levelMissionsRequirement[19, 0] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[19, 0], 460);
		levelMissionsRequirement[19, 1] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[19, 1], 490);
		levelMissionsRequirement[19, 2] = PlayerPrefs.GetInt( SharedPreferences.TargetScore[19, 2], 520);
	}
}
