/*
 * Runs a kitchen upgrade popup for the restaurant in MapController.selectedRestaurant. It reads
 * each upgradeable item's level from PlayerPrefs, shows one sprite per row and the price of the
 * selected row's next level, and spends coins and diamonds to raise that level. Start caches the
 * popup's objects by name and child index, then PopulateUI loads the levels and calls SelectedRow,
 * which sets the costs that UpgradeButton later charges. After a purchase PopulateUI runs again,
 * so the row sprites, the price and the button's visibility follow the new level. Other handlers
 * switch among the upgrade, special upgrades, buy coins and end, win or level start popups, with
 * branches chosen by LevelsController.isLevelSelectionScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class KitchenUpgradeController : MonoBehaviour
{
		private GameObject kitchenUpgradePopup;
		private GameObject specialUpgradesPopup;
		private GameObject endGamePopup;
		private GameObject gameWinPopup;
		/// <summary>
		/// Public so it can be assigned in the inspector, unlike the other popups, which Start
		/// looks up under the Canvas.
		/// </summary>
		public GameObject buyCoinsPopup;
		private GameObject startLevelPopup;

    private GameObject kitchenUpgradePopupBackground;
    private GameObject scrollContent;
		private GameObject descriptionContent;
		private GameObject upgradeButton;
		private GameObject upgradeImage;
		private Text upgradeCoinsCost;
		private Text upgradeDiamondsCost;

		/// <summary>
		/// Holds the six row objects under the scroll content in child order, so index 0 is row ID
		/// 1 and index 5 is row ID 6.
		/// </summary>
		private GameObject[] rowData;

    private int numberOfMainIngredients = 4;
    private int numberOfSideOrder = 1;
    private int numberOfDrinks = 3;
    private int totalUpgradeRows = 6;

    private GameObject gameController;
    private GameObject pauseGameManager;

    // Special Upgrade Images
    private GameObject mainImage;
    private GameObject entreeImage;
    private GameObject sideOrderImage;
    private GameObject drinksImage;

    /// <summary>
    /// Current level of each upgradeable item as read by PopulateUI, where 1 is the starting level
    /// and 3 is the highest one offered. SelectedRow prices the selected row from these values.
    /// </summary>
    private int totalMainDishServingsUnlocked;
    private int totalEntreeDishServingsUnlocked;
    private int totalMainDishCookingUnlocked;
    private int totalEntreeDishCookingUnlocked;
    private int totalSideOrderCookingUnlocked;
    private int totalDrinkOrderCookingUnlocked;

		/// <summary>
		/// Price table by current level: level 1 costs 1000 coins and no diamonds, level 2 costs
		/// 2000 coins and 10 diamonds.
		/// </summary>
		int coinsCost = 1000;
		int coinsCostSecond = 2000;
		int diamondsCost = 10;
		/// <summary>
		/// Price of the next level of the selected row, set by SelectedRow and charged by
		/// UpgradeButton, so the two must refer to the same row.
		/// </summary>
		private int currentItemCoinsCost;
		private int currentItemDiamondsCost;

		/// <summary>
		/// One-based row ID, 1 to 6, which the switch statements map to items. Any other value
		/// falls through to default and does nothing.
		/// </summary>
		private int selectedRowID;
		public AudioClip buttonClicked;
		public AudioClip buyClicked;
		private AudioSource AudioS1;

    private void Awake()
    {
        // Both lookups run in Awake, so pauseGameManager is already set when Start's first
        // PopulateUI sends it a message.
        gameController = GameObject.FindGameObjectWithTag("GameController");
        pauseGameManager = GameObject.Find("PauseManager");
    }

    private void Start()
    {
			selectedRowID = 1;
			AudioS1 = GetComponent<AudioSource> ();
			// transform.Find is used under the Canvas because the popups may be inactive, and
			// GameObject.Find only returns active objects.
			kitchenUpgradePopup = GameObject.Find ("Canvas").transform.Find ("UpgradeKitchenPopup").gameObject;
			specialUpgradesPopup = GameObject.Find ("Canvas").transform.Find ("SpecialUpgradesPopup").gameObject;
			// Only the popups of the current scene are looked up. In the level selection scene
			// endGamePopup and gameWinPopup stay null, and in the game scene startLevelPopup stays
			// null.
			if (LevelsController.isLevelSelectionScene) {
				startLevelPopup = GameObject.Find ("Canvas").transform.Find ("SelectLevel-Popup").gameObject;
			} else {
				endGamePopup = GameObject.Find ("Canvas").transform.Find ("EndGamePopup").gameObject;
				gameWinPopup = GameObject.Find ("Canvas").transform.Find ("GameWinPopUp").gameObject;
			}

			kitchenUpgradePopupBackground = GameObject.Find ("Canvas").transform.Find ("UpgradeKitchenPopup").transform.Find ("Background").gameObject;
			scrollContent = kitchenUpgradePopupBackground.transform.Find ("Upgrade-ScrollRect").transform.Find ("Content").gameObject;
			descriptionContent = kitchenUpgradePopupBackground.transform.Find ("UpgradeDescription-Background").gameObject;
			// These GetChild indexes rely on the description background's child order: coin text
			// at 0, diamond text at 1, image at 2 and button at 3. Reordering those children in
			// the hierarchy breaks these lookups.
			upgradeButton = descriptionContent.transform.GetChild (3).gameObject;
			upgradeImage = descriptionContent.transform.GetChild (2).gameObject;
			upgradeCoinsCost = descriptionContent.transform.GetChild (0).gameObject.GetComponent<Text> ();
			upgradeDiamondsCost = descriptionContent.transform.GetChild (1).gameObject.GetComponent<Text> ();
			rowData = new GameObject[totalUpgradeRows];
			// The scroll content needs at least totalUpgradeRows children, in the same order as
			// the row IDs.
			for(int i = 0; i < totalUpgradeRows ; i++)
				rowData[i] = scrollContent.transform.GetChild (i).gameObject;
			// Costs start at zero until PopulateUI calls SelectedRow and fills them in for row 1.
			currentItemCoinsCost = 0;
			currentItemDiamondsCost = 0;
			PopulateUI ();	
    }

    /// <summary>
    /// Reads all six levels fresh from PlayerPrefs, redraws the row sprites and re-selects the
    /// current row. It runs at Start and after every purchase, so the display never lags the stored
    /// levels.
    /// </summary>
    private void PopulateUI()
    {
			Debug.Log ("Kitchen Upgrade Controller PopulateUI()");

			// Populate Unlocked Items
			totalMainDishServingsUnlocked = PlayerPrefs.GetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 0], 1);
			// An unset key reads as level 1, so a restaurant with no purchases shows and prices
			// every row at its first level.
			totalEntreeDishServingsUnlocked = PlayerPrefs.GetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 1], 1);
			totalMainDishCookingUnlocked = PlayerPrefs.GetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 2], 1);
			totalEntreeDishCookingUnlocked = PlayerPrefs.GetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 3], 1);
			totalSideOrderCookingUnlocked = PlayerPrefs.GetInt (SharedPreferences.sideOrderMaxCounts [MapController.selectedRestaurant, 0], 1);
			// Drinks are stored as three separate counts instead of one level. The first defaults
			// to 1 and the other two default to 0, so a new restaurant has one drink.
			int drinks1 = PlayerPrefs.GetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 0], 1);
			int drinks2 = PlayerPrefs.GetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 1], 0);
			int drinks3 = PlayerPrefs.GetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 2], 0);
			totalDrinkOrderCookingUnlocked = 0;
			// Derives the drink level from the highest slot that is set. For example, counts 1, 1,
			// 0 give level 2, and counts 1, 0, 0 give level 1.
			if (drinks3 > 0) {
				totalDrinkOrderCookingUnlocked = 3;
			} else if (drinks2 > 0) {
				totalDrinkOrderCookingUnlocked = 2;
			} else {
				totalDrinkOrderCookingUnlocked = 1;
			}

			// The sprite path joins restaurant, row index and level. For restaurant 2 with main
			// servings at level 1 it loads "GUI/Restaurant-2/0_1".
			rowData [0].GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/0_" + totalMainDishServingsUnlocked);
			rowData [1].GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/1_" + totalEntreeDishServingsUnlocked);
			rowData [2].GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/2_" + totalMainDishCookingUnlocked);
			rowData [3].GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/3_" + totalEntreeDishCookingUnlocked);
			rowData [4].GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/4_" + totalSideOrderCookingUnlocked);
			rowData [5].GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/5_" + totalDrinkOrderCookingUnlocked);
			// Re-selecting the stored row recomputes the price for its new level after an upgrade.
			SelectedRow (selectedRowID);
			// The pause manager is only present in the game scene, where it refreshes the score
			// display after coins or diamonds change.
			if (!(LevelsController.isLevelSelectionScene))
            {
                pauseGameManager.SendMessage("UpdateUIScore");
            }
    }

    /// <summary>
    /// Fills children 2 to 5 of the special upgrades background with sprites 1 to 4 of the selected
    /// restaurant. Each image is set only while its cached field is still unset, so later calls
    /// skip work that is already done.
    /// </summary>
    private void LoadSpecialUpgradesPopupImages()
    {
        if (!mainImage || mainImage == null)
        {
            mainImage = specialUpgradesPopup.transform.Find("Background").transform.GetChild(2).gameObject;
            mainImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Restaurant-" + MapController.selectedRestaurant + "/Special-Upgrades/1");
        }
        if (!entreeImage || entreeImage == null)
        {
            entreeImage = specialUpgradesPopup.transform.Find("Background").transform.GetChild(3).gameObject;
            entreeImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Restaurant-" + MapController.selectedRestaurant + "/Special-Upgrades/2");
        }
        if (!sideOrderImage || sideOrderImage == null)
        {
            sideOrderImage = specialUpgradesPopup.transform.Find("Background").transform.GetChild(4).gameObject;
            sideOrderImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Restaurant-" + MapController.selectedRestaurant + "/Special-Upgrades/3");
        }
        if (!drinksImage || drinksImage == null)
        {
            drinksImage = specialUpgradesPopup.transform.Find("Background").transform.GetChild(5).gameObject;
            drinksImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Restaurant-" + MapController.selectedRestaurant + "/Special-Upgrades/4");
        }
    }

		/// <summary>
		/// Shows the price, button and preview image for one row, and stores the row ID and costs
		/// that UpgradeButton will use. All six cases follow the same pattern on their own level
		/// field.
		/// </summary>
		public void SelectedRow(int rowNumber)
		{
			selectedRowID = rowNumber;
			Debug.Log ("Kitchen Upgrade selectedRowID: " + selectedRowID);
			// These dash strings stay on screen for any level that matches neither branch below,
			// such as level 3.
			string coinsCostString = "C: ----";
			string diamondsCostString = "D: ----";
			switch(rowNumber)
			{
			case 1:
				// At level 3 or above the upgrade button is hidden, so the top level cannot be
				// bought from this row.
				if (totalMainDishServingsUnlocked >= 3) {
					upgradeButton.SetActive (false);
				} else {
					upgradeButton.SetActive (true);
				}
				// Level 1 shows only a coin price, for example "C: 1000" with "D: ----". Level 2
				// shows "C: 2000" and "D: 10".
				if (totalMainDishServingsUnlocked == 1) {
					currentItemCoinsCost = coinsCost;
					currentItemDiamondsCost = 0;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
				} else if (totalMainDishServingsUnlocked == 2) {
					currentItemCoinsCost = coinsCostSecond;
					currentItemDiamondsCost = diamondsCost;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
					diamondsCostString = "D: " + currentItemDiamondsCost.ToString();
				} 
				upgradeCoinsCost.text = coinsCostString;
				upgradeDiamondsCost.text = diamondsCostString;
				// The preview sprite uses the "I_" prefix with the row index and the current
				// level, for example "I_0_2" for main servings at level 2.
				upgradeImage.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/I_0_" + totalMainDishServingsUnlocked);
				break;
			case 2:
				if (totalEntreeDishServingsUnlocked >= 3) {
					upgradeButton.SetActive (false);
				} else {
					upgradeButton.SetActive (true);
				}
				if (totalEntreeDishServingsUnlocked == 1) {
					currentItemCoinsCost = coinsCost;
					currentItemDiamondsCost = 0;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
				} else if (totalEntreeDishServingsUnlocked == 2) {
					currentItemCoinsCost = coinsCostSecond;
					currentItemDiamondsCost = diamondsCost;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
					diamondsCostString = "D: " + currentItemDiamondsCost.ToString();
				}
				upgradeCoinsCost.text = coinsCostString;
				upgradeDiamondsCost.text = diamondsCostString;
				upgradeImage.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/I_1_" + totalEntreeDishServingsUnlocked);
				break;
			case 3:
				if (totalMainDishCookingUnlocked >= 3) {
					upgradeButton.SetActive (false);
				} else {
					upgradeButton.SetActive (true);
				}
				if (totalMainDishCookingUnlocked == 1) {
					currentItemCoinsCost = coinsCost;
					currentItemDiamondsCost = 0;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
				} else if (totalMainDishCookingUnlocked == 2) {
					currentItemCoinsCost = coinsCostSecond;
					currentItemDiamondsCost = diamondsCost;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
					diamondsCostString = "D: " + currentItemDiamondsCost.ToString();
				}
				upgradeCoinsCost.text = coinsCostString;
				upgradeDiamondsCost.text = diamondsCostString;
				upgradeImage.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/I_2_" + totalMainDishCookingUnlocked);
				break;
			case 4:
				if (totalEntreeDishCookingUnlocked >= 3) {
					upgradeButton.SetActive (false);
				} else {
					upgradeButton.SetActive (true);
				}
				if (totalEntreeDishCookingUnlocked == 1) {
					currentItemCoinsCost = coinsCost;
					currentItemDiamondsCost = 0;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
				} else if (totalEntreeDishCookingUnlocked == 2) {
					currentItemCoinsCost = coinsCostSecond;
					currentItemDiamondsCost = diamondsCost;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
					diamondsCostString = "D: " + currentItemDiamondsCost.ToString();
				}
				upgradeCoinsCost.text = coinsCostString;
				upgradeDiamondsCost.text = diamondsCostString;
				upgradeImage.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/I_3_" + totalEntreeDishCookingUnlocked);
				break;
			case 5:
				if (totalSideOrderCookingUnlocked >= 3) {
					upgradeButton.SetActive (false);
				} else {
					upgradeButton.SetActive (true);
				}
				if (totalSideOrderCookingUnlocked == 1) {
					currentItemCoinsCost = coinsCost;
					currentItemDiamondsCost = 0;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
				} else if (totalSideOrderCookingUnlocked == 2) {
					currentItemCoinsCost = coinsCostSecond;
					currentItemDiamondsCost = diamondsCost;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
					diamondsCostString = "D: " + currentItemDiamondsCost.ToString();
				}
				upgradeCoinsCost.text = coinsCostString;
				upgradeDiamondsCost.text = diamondsCostString;
				upgradeImage.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/I_4_" + totalSideOrderCookingUnlocked);
				break;
			case 6:
				// totalDrinkOrderCookingUnlocked is always 1 to 3 as derived in PopulateUI, so
				// this row hides the button once all three drink slots are set.
				if (totalDrinkOrderCookingUnlocked >= 3) {
					upgradeButton.SetActive (false);
				} else {
					upgradeButton.SetActive (true);
				}
				if (totalDrinkOrderCookingUnlocked == 1) {
					currentItemCoinsCost = coinsCost;
					currentItemDiamondsCost = 0;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
				} else if (totalDrinkOrderCookingUnlocked == 2) {
					currentItemCoinsCost = coinsCostSecond;
					currentItemDiamondsCost = diamondsCost;
					coinsCostString = "C: " + currentItemCoinsCost.ToString();
					diamondsCostString = "D: " + currentItemDiamondsCost.ToString();
				}
				upgradeCoinsCost.text = coinsCostString;
				upgradeDiamondsCost.text = diamondsCostString;
				upgradeImage.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("GUI/Restaurant-" + MapController.selectedRestaurant + "/I_5_" + totalDrinkOrderCookingUnlocked);

          break;
        default:
					
          break;
      }
    }

		/// <summary>
		/// Charges the costs last stored by SelectedRow against the saved coin and diamond counts
		/// and, when both suffice, raises the selected row's stored level by one. Otherwise it
		/// opens the buy coins popup. Either way it then refreshes the UI and, in the game scene,
		/// asks MainGameController to recheck kitchen upgrades.
		/// </summary>
		public void UpgradeButton()
		{
			playButtonSound ();
			Debug.Log ("UpgradeButton() For Restaurant ID: " + MapController.selectedRestaurant + " RowID: " + selectedRowID);
			// The balances are read from PlayerPrefs on each press, so purchases made elsewhere
			// are reflected.
			int coinsCount = PlayerPrefs.GetInt (SharedPreferences.coinsCount, 0);
			int diamondsCount = PlayerPrefs.GetInt (SharedPreferences.diamondsCount, 0);
			int itemID = 0;
			switch(selectedRowID)
			{
			case 1:
				// Both currencies must cover the price. For example, 1500 coins and 0 diamonds buy
				// level 2 of a level 1 item (1000 coins, 0 diamonds) and leave 500 coins.
				if(coinsCount >= currentItemCoinsCost && diamondsCount >= currentItemDiamondsCost)
				{
					// The level is reread and incremented from storage, with the same default of 1
					// that PopulateUI uses, so the new value is the displayed level plus one.
					itemID = PlayerPrefs.GetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 0], 1);
					itemID++;
					PlayerPrefs.SetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 0], itemID);
					coinsCount = coinsCount - currentItemCoinsCost;
					diamondsCount = diamondsCount - currentItemDiamondsCost;
					PlayerPrefs.SetInt (SharedPreferences.coinsCount, coinsCount);
					PlayerPrefs.SetInt (SharedPreferences.diamondsCount, diamondsCount);
					// The analytics label carries the new level, for example
					// "Main_ingrediant_First: 2" after buying level 2.
					FacebookManager.Instance.FBAnalyticsUpgradeKitchen ("Kitchen Upgrade", "Kitchen item is upgraded", MapController.selectedRestaurant, false, "Main_ingrediant_First: " + itemID);
				}
				else
				{
					Debug.Log ("Not enough resources.");
					ShowBuyCoinsPopup ();
				}
				break;
			case 2:
				if(coinsCount >= currentItemCoinsCost && diamondsCount >= currentItemDiamondsCost)
				{
					itemID = PlayerPrefs.GetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 1], 1);
					itemID++;
					PlayerPrefs.SetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 1], itemID);
					coinsCount = coinsCount - currentItemCoinsCost;
					diamondsCount = diamondsCount - currentItemDiamondsCost;
					PlayerPrefs.SetInt (SharedPreferences.coinsCount, coinsCount);
					PlayerPrefs.SetInt (SharedPreferences.diamondsCount, diamondsCount);
					FacebookManager.Instance.FBAnalyticsUpgradeKitchen ("Kitchen Upgrade", "Kitchen item is upgraded", MapController.selectedRestaurant, false, "Main_ingrediant_second: " + itemID);
				}
				else
				{
					Debug.Log ("Not enough resources.");
					ShowBuyCoinsPopup ();
				}
				break;
			case 3:
				if(coinsCount >= currentItemCoinsCost && diamondsCount >= currentItemDiamondsCost)
				{
					itemID = PlayerPrefs.GetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 2], 1);
					itemID++;
					PlayerPrefs.SetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 2], itemID);
					coinsCount = coinsCount - currentItemCoinsCost;
					diamondsCount = diamondsCount - currentItemDiamondsCost;
					PlayerPrefs.SetInt (SharedPreferences.coinsCount, coinsCount);
					PlayerPrefs.SetInt (SharedPreferences.diamondsCount, diamondsCount);
					FacebookManager.Instance.FBAnalyticsUpgradeKitchen ("Kitchen Upgrade", "Kitchen item is upgraded", MapController.selectedRestaurant, false, "Main_ingrediant_third: " + itemID);
				}
				else
				{
					Debug.Log ("Not enough resources.");
					ShowBuyCoinsPopup ();
				}
				break;
			case 4:
				if(coinsCount >= currentItemCoinsCost && diamondsCount >= currentItemDiamondsCost)
				{
					itemID = PlayerPrefs.GetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 3], 1);
					itemID++;
					PlayerPrefs.SetInt (SharedPreferences.mainIngredientsMaxCounts [MapController.selectedRestaurant, 3], itemID);
					coinsCount = coinsCount - currentItemCoinsCost;
					diamondsCount = diamondsCount - currentItemDiamondsCost;
					PlayerPrefs.SetInt (SharedPreferences.coinsCount, coinsCount);
					PlayerPrefs.SetInt (SharedPreferences.diamondsCount, diamondsCount);
					FacebookManager.Instance.FBAnalyticsUpgradeKitchen ("Kitchen Upgrade", "Kitchen item is upgraded", MapController.selectedRestaurant, false, "Main_ingrediant_Fourth: " + itemID);
				}
				else
				{
					Debug.Log ("Not enough resources.");
					ShowBuyCoinsPopup ();
				}
				break;
			case 5:
				if(coinsCount >= currentItemCoinsCost && diamondsCount >= currentItemDiamondsCost)
				{
					itemID = PlayerPrefs.GetInt (SharedPreferences.sideOrderMaxCounts [MapController.selectedRestaurant, 0], 1);
					itemID++;
					PlayerPrefs.SetInt (SharedPreferences.sideOrderMaxCounts [MapController.selectedRestaurant, 0], itemID);
					coinsCount = coinsCount - currentItemCoinsCost;
					diamondsCount = diamondsCount - currentItemDiamondsCost;
					PlayerPrefs.SetInt (SharedPreferences.coinsCount, coinsCount);
					PlayerPrefs.SetInt (SharedPreferences.diamondsCount, diamondsCount);
					FacebookManager.Instance.FBAnalyticsUpgradeKitchen ("Kitchen Upgrade", "Kitchen item is upgraded", MapController.selectedRestaurant, false, "Side_Order: " + itemID);
				}
				else
				{
					Debug.Log ("Not enough resources.");
					ShowBuyCoinsPopup ();
				}
				break;
			case 6:
				if(coinsCount >= currentItemCoinsCost && diamondsCount >= currentItemDiamondsCost)
				{
					int drinks1 = PlayerPrefs.GetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 0], 1);
					int drinks2 = PlayerPrefs.GetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 1], 0);
					int drinks3 = PlayerPrefs.GetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 2], 0);
					// A drink upgrade sets the next empty slot instead of incrementing a counter.
					// With counts 1, 0, 0 the second slot becomes 1, and with 1, 1, 0 the third
					// does.
					if (drinks1 >= 1 && drinks2 < 1) {
						itemID = PlayerPrefs.GetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 1], 0);
						itemID++;
						PlayerPrefs.SetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 1], itemID);
					} else if (drinks2 >= 1 && drinks3 < 1) {
						itemID = PlayerPrefs.GetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 2], 0);
						itemID++;
						PlayerPrefs.SetInt (SharedPreferences.drinksMaxCounts [MapController.selectedRestaurant, 2], itemID);
					}
					// The charge uses the same stored costs as the other rows, 1000 coins at drink
					// level 1 and 2000 coins plus 10 diamonds at level 2.
					coinsCount = coinsCount - currentItemCoinsCost;
					diamondsCount = diamondsCount - currentItemDiamondsCost;
					PlayerPrefs.SetInt (SharedPreferences.coinsCount, coinsCount);
					PlayerPrefs.SetInt (SharedPreferences.diamondsCount, diamondsCount);
					FacebookManager.Instance.FBAnalyticsUpgradeKitchen ("Kitchen Upgrade", "Kitchen item is upgraded", MapController.selectedRestaurant, false, "Drinks: " + itemID);
				}
				else
				{
					Debug.Log ("Not enough resources.");
					ShowBuyCoinsPopup ();
				}
				break;
			default:
				break;
			}
			// PopulateUI rereads the levels and calls SelectedRow again, which also recomputes the
			// price of the next level.
			PopulateUI ();
			if (!(LevelsController.isLevelSelectionScene))
			{
				gameController.GetComponent<MainGameController>().CheckKitchenUpgrades();
			}
		}

    /// <summary>
    /// Closes the upgrade popup and returns to the popup it was opened from. It does nothing at all
    /// while the "kitchenUGTut" preference holds the string "true".
    /// </summary>
    public void CrossButton()
    {
			if (PlayerPrefs.GetString ("kitchenUGTut") != "true") {
				playButtonSound ();
				Debug.Log ("CrossButton()");
				kitchenUpgradePopup.SetActive (false);
				if (!(LevelsController.isLevelSelectionScene)) {
					// UpgradeClicked picks the popup to return to: 0 reopens the end game popup
					// and 1 reopens the win popup. Any other value reopens neither.
					if (PlayerPrefs.GetInt ("UpgradeClicked") == 0)
						endGamePopup.SetActive (true);
					else if (PlayerPrefs.GetInt ("UpgradeClicked") == 1)
						gameWinPopup.SetActive (true);

				} else {
					// In the level selection scene the start level popup reopens only when
					// upgradeFrom is 1. Otherwise closing just hides this popup.
					if (PlayerPrefs.GetInt (SharedPreferences.upgradeFrom, 0) == 1) {
						startLevelPopup.SetActive (true);
					}
				}
			}
    }

    /// <summary>
    /// Swaps the upgrade popup for the special upgrades popup, and is blocked by the same tutorial
    /// flag as CrossButton. Its images are loaded here only in the level selection scene.
    /// </summary>
    public void SpecialUpgradesButton()
    {
			if (PlayerPrefs.GetString ("kitchenUGTut") != "true") {
				playButtonSound ();
				Debug.Log ("SpecialUpgradesButton()");
				kitchenUpgradePopup.SetActive (false);
				specialUpgradesPopup.SetActive (true);
				if (LevelsController.isLevelSelectionScene) {
					LoadSpecialUpgradesPopupImages ();
				}
			}
    }

    /// <summary>
    /// Unlike CrossButton, this close handler has no tutorial check, and in the level selection
    /// scene it always reopens the start level popup.
    /// </summary>
    public void SpecialUpgradesCrossButton()
    {
			playButtonSound ();
        Debug.Log("SpecialUpgradesCrossButton()");
        specialUpgradesPopup.SetActive(false);
        if (!(LevelsController.isLevelSelectionScene))
        {
						if (PlayerPrefs.GetInt ("UpgradeClicked") == 0)
							endGamePopup.SetActive (true);
						else if (PlayerPrefs.GetInt ("UpgradeClicked") == 1)
							gameWinPopup.SetActive (true);
        }
        else
        {
            startLevelPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Returns from the special upgrades popup to the kitchen upgrade popup without reselecting a
    /// row, so the previous price display stays.
    /// </summary>
    public void SpecialUpgradesBackButton()
    {
			playButtonSound ();
        Debug.Log("SpecialUpgradesBackButton()");
        specialUpgradesPopup.SetActive(false);
        kitchenUpgradePopup.SetActive(true);
    }

    /// <summary>
    /// Receives a one-based item number from the caller and turns it into the zero-based index of
    /// the specialUpgrades key table. The purchase sound plays before the requirements are checked,
    /// and when they are not met nothing else happens.
    /// </summary>
    public void SpecialUpgradesItemPurchased(int itemID)
    {
			buyUnlockButtonSound ();
        itemID = itemID - 1;
        Debug.Log("SpecialUpgradesItemPurchased()");
        // The special upgrade is saved as unlocked only with at least 150 XP earned in this
        // restaurant and at least 3000 coins, and costs those 3000 coins.
        if ((PlayerPrefs.GetInt(SharedPreferences.individualRestaurantsXp[MapController.selectedRestaurant], 0) >= 150) && (PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0) >= 3000))
        {
						// The unlock flag and the coin deduction are separate writes. The new
						// balance is computed from a fresh read of the coin count.
						PlayerPrefs.SetInt (SharedPreferences.specialUpgrades [MapController.selectedRestaurant, itemID], 1);
						PlayerPrefs.SetInt (SharedPreferences.coinsCount, PlayerPrefs.GetInt (SharedPreferences.coinsCount, 0) - 3000);
        }
    }

		/// <summary>
		/// Hides the upgrade popup while the buy coins popup is shown, and CloseCoinsPopup reverses
		/// both steps.
		/// </summary>
		private void ShowBuyCoinsPopup()
		{
			playButtonSound ();
			kitchenUpgradePopup.SetActive (false);
			buyCoinsPopup.SetActive (true);
		}

		/// <summary>
		/// Logs the close to analytics, then restores the upgrade popup with its current row and
		/// price still shown.
		/// </summary>
		public void CloseCoinsPopup()
		{
			FacebookManager.Instance.FBAnalyticsNECPopup ("Dont have Enough Coins Popus","NEC Popup is Closed By Cross button", true, false);
			playButtonSound ();
			buyCoinsPopup.SetActive (false);
			kitchenUpgradePopup.SetActive (true);
		}

		/// <summary>
		/// Loads the store prefab from Resources and parents it to the Canvas. With
		/// worldPositionStays set to false it keeps its own UI layout. A new copy is created on
		/// each press, and the buy coins popup stays open beneath it.
		/// </summary>
		public void StoreCoinsPopup()
		{
			FacebookManager.Instance.FBAnalyticsNECPopup ("Dont have Enough Coins Popus","Store button is pressed from NEC Popup", false, true);
			playButtonSound ();
			Canvas canvas = GameObject.Find ("Canvas").GetComponent<Canvas> ();
			GameObject storeBuyCoinsPopup = Resources.Load<GameObject> ("StorePopUpNew");
			GameObject newStorePopup = Instantiate (storeBuyCoinsPopup);
			newStorePopup.transform.SetParent (canvas.gameObject.transform,false);
		}

		/// <summary>
		/// Effects volume defaults to 1 when unset. A volume of 0 skips playback, and any other
		/// value is used as the one-shot volume scale.
		/// </summary>
		private void playButtonSound()
		{
			if (PlayerPrefs.GetFloat (SharedPreferences.effectsVolumn, 1f) != 0) {
				AudioS1.PlayOneShot (buttonClicked, PlayerPrefs.GetFloat (SharedPreferences.effectsVolumn, 1f));
			}
		}

		/// <summary>
		/// Same volume rule as playButtonSound, but plays the purchase clip, and only
		/// SpecialUpgradesItemPurchased uses it.
		/// </summary>
		private void buyUnlockButtonSound()
		{
			if (PlayerPrefs.GetFloat (SharedPreferences.effectsVolumn, 1f) != 0) {
				AudioS1.PlayOneShot (buyClicked, PlayerPrefs.GetFloat (SharedPreferences.effectsVolumn, 1f));
			}
		}
}
