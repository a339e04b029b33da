/// <summary>
/// PlayerPrefs key names. Each key is the member's own name; table entries are name_i or name_i_j.
/// </summary>
public static class SharedPreferences
{
	/// <summary>
	/// PlayerPrefs finds saved data by the text of these strings, not by the field names. Renaming
	/// a field keeps old saves readable, while changing a string leaves the value saved under the
	/// old text unread. Two members with equal text would share one stored value.
	/// </summary>
	public static string A_10000Coins = "A_10000Coins";
	public static string A_10000Customer = "A_10000Customer";
	public static string A_1000Coins = "A_1000Coins";
	public static string A_1000Customer = "A_1000Customer";
	public static string A_1000Dishes = "A_1000Dishes";
	public static string A_1000Drinks = "A_1000Drinks";
	public static string A_1000Tips = "A_1000Tips";
	public static string A_100Coins = "A_100Coins";
	public static string A_100Customer = "A_100Customer";
	public static string A_100Dishes = "A_100Dishes";
	public static string A_100Drinks = "A_100Drinks";
	public static string A_100Tips = "A_100Tips";
	public static string A_10BurntDishes = "A_10BurntDishes";
	public static string A_10Customer = "A_10Customer";
	public static string A_10Dishes = "A_10Dishes";
	public static string A_10Drinks = "A_10Drinks";
	public static string A_10LoseCust = "A_10LoseCust";
	public static string A_1LoseCust = "A_1LoseCust";
	public static string A_500Dishes = "A_500Dishes";
	public static string A_500Tips = "A_500Tips";
	public static string A_50BurntDishes = "A_50BurntDishes";
	public static string A_50LoseCust = "A_50LoseCust";
	public static string AchievementsGotNow = "AchievementsGotNow";
	public static string AchievementsMessageFB = "AchievementsMessageFB";
	public static string alertcounterafterno = "alertcounterafterno";
	public static string allLevelsOfRestaurantsInitiallyLocked = "allLevelsOfRestaurantsInitiallyLocked";
	public static string canRate = "canRate";
	public static string canShowCustomPopup = "canShowCustomPopup";
	public static string canShowSpecialOffer = "canShowSpecialOffer";
	public static string canTimeStart = "canTimeStart";
	/// <summary>
	/// TutorialKitchenUpgrade notes this count when its lesson starts. Once the upgrade screen is
	/// open, any drop below that count ends the lesson, so whatever spends coins at that point
	/// counts as the first upgrade.
	/// </summary>
	public static string coinsCount = "coinsCount";
	public static string CollectableAchievements = "CollectableAchievements";
	public static string Combo_1_Purchased = "Combo_1_Purchased";
	public static string Combo_2_Purchased = "Combo_2_Purchased";
	public static string Combo_3_Purchased = "Combo_3_Purchased";
	public static string CurrentScene = "CurrentScene";
	public static string CustomPopupDone = "CustomPopupDone";
	public static string customPopupText = "customPopupText";
	public static string customPopupTitle = "customPopupTitle";
	public static string customPopupURL = "customPopupURL";
	public static string dailyLoginDayNumber = "dailyLoginDayNumber";
	public static string dailyLoginSavedDate = "dailyLoginSavedDate";
	public static string diamondsCount = "diamondsCount";
	public static string DressingNumber = "DressingNumber";
	public static string effectsVolumn = "effectsVolumn";
	public static string FBStartPopup = "FBStartPopup";
	public static string FirstTimeRefill = "FirstTimeRefill";
	public static string gameOverCounter = "gameOverCounter";
	public static string gameOverCounterSO = "gameOverCounterSO";
	public static string GameTitle = "GameTitle";
	public static string InappIsPurchases = "InappIsPurchases";
	public static string isAllRestaurantsUnlocked = "isAllRestaurantsUnlocked";
	public static string IsAudioOff = "IsAudioOff";
	/// <summary>
	/// These four keys number from 01 to 04, while the four-entry tables below number from _0 to
	/// _3.
	/// </summary>
	public static string isDish01Empty = "isDish01Empty";
	public static string isDish02Empty = "isDish02Empty";
	public static string isDish03Empty = "isDish03Empty";
	public static string isDish04Empty = "isDish04Empty";
	public static string isDishTwoActive = "isDishTwoActive";
	public static string isFiveLifePurchased = "isFiveLifePurchased";
	public static string isFreezeAdFinished = "isFreezeAdFinished";
	public static string isPatienceFreezed = "isPatienceFreezed";
	public static string isPatienceFreezeTutorialCompleted = "isPatienceFreezeTutorialCompleted";
	/// <summary>
	/// There are five fixed keys, 0 to 4. Their count does not follow GameData.totalRestaurants the
	/// way the tables below do.
	/// </summary>
	public static string isRestaurant0Unlocked = "isRestaurant0Unlocked";
	public static string isRestaurant1Unlocked = "isRestaurant1Unlocked";
	public static string isRestaurant2Unlocked = "isRestaurant2Unlocked";
	public static string isRestaurant3Unlocked = "isRestaurant3Unlocked";
	public static string isRestaurant4Unlocked = "isRestaurant4Unlocked";
	public static string isSpecialOfferPurchased = "isSpecialOfferPurchased";
	public static string isTime30Purchased = "isTime30Purchased";
	public static string isTimeFreezeTutorialCompleted = "isTimeFreezeTutorialCompleted";
	public static string isTimerStopped = "isTimerStopped";
	/// <summary>
	/// InitScript.SpendLife reads this with GetString and leaves lives untouched only when the
	/// stored text is exactly "true". "True", "1" or no value at all lets lives drop.
	/// </summary>
	public static string isUnlimitedLifePurchased = "isUnlimitedLifePurchased";
	public static string isUnlimitedTimePurchased = "isUnlimitedTimePurchased";
	public static string latestUnlockedLevel = "latestUnlockedLevel";
	public static string latestUnlockedRestaurant = "latestUnlockedRestaurant";
	public static string levels1stOrder = "levels1stOrder";
	public static string mapControllerLoadingFirstTime = "mapControllerLoadingFirstTime";
	public static string musicVolumn = "musicVolumn";
	public static string newRemoveAdsCounter = "newRemoveAdsCounter";
	public static string newRemoveAdsText = "newRemoveAdsText";
	/// <summary>
	/// InitScript.CapOfLife reads this as an int with a default of 3. Until a value is saved, the
	/// cap is 3, GetLife gives a new player 3 lives, and AddLife(5) from 1 life stops at 3.
	/// </summary>
	public static string NoOfMaximumLife = "NoOfMaximumLife";
	public static string NoOfRemainingCustomers = "NoOfRemainingCustomers";
	public static string packageURL = "packageURL";
	public static string rateCounter = "rateCounter";
	public static string rateUs = "rateUs";
	public static string RateUsNoPressed = "RateUsNoPressed";
	public static string recievedDailyReward = "recievedDailyReward";
	public static string removeAds = "removeAds";
	public static string ResLayerTutorial = "ResLayerTutorial";
	public static string SBR_coins = "SBR_coins";
	public static string SBR_gems = "SBR_gems";
	public static string SceneToBeLoaded = "SceneToBeLoaded";
	public static string selectedLevel = "selectedLevel";
	public static string selectedRestaurant = "selectedRestaurant";
	public static string SOcounter = "SOcounter";
	public static string totalAchievementsGot = "totalAchievementsGot";
	public static string totalCoinsEarned = "totalCoinsEarned";
	public static string totalCustomersServed = "totalCustomersServed";
	public static string totalDishesBurnt = "totalDishesBurnt";
	public static string totalDishesSold = "totalDishesSold";
	public static string totalDrinksSold = "totalDrinksSold";
	public static string totalLossCustomer = "totalLossCustomer";
	public static string totalTipEarned = "totalTipEarned";
	public static string upgradeFrom = "upgradeFrom";
	public static string xpCount = "xpCount";
	/// <summary>
	/// Lives left, kept by InitScript.
	/// </summary>
	public static string lifeCount = "lifeCount";
	
	/// <summary>
	/// The sizes are read from GameData once, when this class is first used, and these arrays keep
	/// that length afterwards. A count of 5 gives individualRestaurantsXp_0 to
	/// individualRestaurantsXp_4.
	/// </summary>
	public static string[] individualRestaurantsXp = Table("individualRestaurantsXp", GameData.totalRestaurants);
	/// <summary>
	/// Fixed at four entries, isCoinsCollected_0 to isCoinsCollected_3; index 4 throws
	/// IndexOutOfRangeException instead of forming a new key.
	/// </summary>
	public static string[] isCoinsCollected = Table("isCoinsCollected", 4);
	public static string[] isCustomerLeaving = Table("isCustomerLeaving", 4);
	public static string[] isRefillBarActive = Table("isRefillBarActive", 4);
	public static string[] KitchUpgradeTut = Table("KitchUpgradeTut", GameData.totalRestaurants);
	public static string[] RefillWithGems = Table("RefillWithGems", 4);
	public static string[] restaurantName = Table("restaurantName", GameData.totalRestaurants);
	public static string[] SideOrderTut = Table("SideOrderTut", GameData.totalRestaurants);
	/// <summary>
	/// Sized by GameData.totalLevels rather than totalRestaurants, like TargetScore below.
	/// </summary>
	public static string[] TargetTime = Table("TargetTime", GameData.totalLevels);
	
	/// <summary>
	/// Rows follow GameData.totalRestaurants and the width is fixed, so drinksMaxCounts has
	/// drinksMaxCounts_r_0 to drinksMaxCounts_r_2 for each row r.
	/// </summary>
	public static string[,] drinksMaxCounts = Table("drinksMaxCounts", GameData.totalRestaurants, 3);
	public static string[,] mainIngredientsMaxCounts = Table("mainIngredientsMaxCounts", GameData.totalRestaurants, 4);
	public static string[,] restaurantAndLevels = Table("restaurantAndLevels", GameData.totalRestaurants, 21);
	/// <summary>
	/// A width of 1 still builds a two-index table; each row's only key ends in _0, as in
	/// sideOrderMaxCounts_2_0.
	/// </summary>
	public static string[,] sideOrderMaxCounts = Table("sideOrderMaxCounts", GameData.totalRestaurants, 1);
	public static string[,] specialUpgrades = Table("specialUpgrades", GameData.totalRestaurants, 4);
	/// <summary>
	/// Rows come from GameData.totalLevels; with 3 columns, row 4 gives TargetScore_4_0,
	/// TargetScore_4_1 and TargetScore_4_2.
	/// </summary>
	public static string[,] TargetScore = Table("TargetScore", GameData.totalLevels, 3);
	public static string[,] tutorialCompleted = Table("tutorialCompleted", GameData.totalRestaurants, 6);
	
	/// <summary>
	/// Builds the keys name_0 to name_(count-1) in index order. A count of 0 gives an empty array.
	/// A negative count makes the allocation throw OverflowException, which surfaces as
	/// TypeInitializationException the first time SharedPreferences is used, since it is raised
	/// from a static field initializer.
	/// </summary>
	static string[] Table(string name, int count)
	{
		string[] keys = new string[count];
		for (int i = 0; i < count; i++)
		{
			keys[i] = name + "_" + i;
		}
		return keys;
	}
	
	/// <summary>
	/// Fills rows then columns, giving name_i_j for every i below rows and j below columns. Either
	/// count at 0 gives an empty array, and a negative one throws as in the one-index form.
	/// </summary>
	static string[,] Table(string name, int rows, int columns)
	{
		string[,] keys = new string[rows, columns];
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < columns; j++)
			{
				// Both separators are needed for distinct keys: row 1, column 12 gives name_1_12
				// and row 11, column 2 gives name_11_2, which without underscores would both be
				// name112.
				keys[i, j] = name + "_" + i + "_" + j;
			}
		}
		return keys;
	}
}
