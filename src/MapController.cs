/*
 * Drives the restaurant map scene: it shows the player's coins, diamonds and XP, paints unlocked
 * restaurants, and turns a tap on a restaurant into either a load of the LevelsLayer scene or a
 * locked-restaurant popup that spends resources to unlock it. Nearly all state lives in
 * PlayerPrefs under SharedPreferences keys, so Start, the per-frame Update and the button handlers
 * stay in step by re-reading the same keys rather than sharing fields. Start must run first,
 * because it finds the UI objects that later methods use and decides the daily login reward. A tap
 * sets the static selectedRestaurant and closes the touch gate until a popup is dismissed, and the
 * unlock button then relies on the requirement fields filled when the popup opened. The file also
 * opens prefab popups for stores, settings, lives and ads, and pays out rewarded-ad results.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.Advertisements;


public class MapController : MonoBehaviour {

	/// <summary>
	/// Index 0 to 4 of the restaurant the player tapped; it is static, so it outlives the scene,
	/// but Start resets it to 0 and a tap overwrites it.
	/// </summary>
	public static int selectedRestaurant;

	/// <summary>
	/// Indexed by restaurant number 0 to 4; each entry's Renderer gets the matching
	/// unlockedRestaurant material once that restaurant's PlayerPrefs flag reads "yes".
	/// </summary>
	public GameObject[] allRestaurants;

	public Material unlockedRestaurant;
	public Material unlockedRestaurant1;
	public Material unlockedRestaurant2;
	public Material unlockedRestaurant3;
	public Material unlockedRestaurant4;
	public Canvas canvas;                 //Stores reference to Canvas component of this scene
	private int dailyRewardAmount;
	private int lastUnlockedRestaurant;
	/// <summary>
	/// These three are filled by DisplayRestaurantSelectPopup from a GameData table and read later
	/// by LockedRestaurantPopupUnlockClicked.
	/// </summary>
	private int restaurantRequiredXp;    //For requirement to buy the next restaurant
	private int restaurantRequiredCoins;
	private int restaurantRequiredDiamonds;
	/// <summary>
	/// Gate for restaurant taps; cleared when a restaurant is tapped and set again one second after
	/// a popup is closed.
	/// </summary>
	private bool allowRestaurantTouch;
	public int selectedRest = selectedRestaurant;

	private Text coins;//This is to display coin text on the screen
	private Text diamonds;
	private Text xp;
	private Text achievements;
	private Text totalAchievements;
	private GameObject lockedRestaurantPopup;
	private GameObject settingsPopup;
	private GameObject addCoinsPopup;
	private GameObject addDiamondsPopup;
	private GameObject dailyLoginRewardPopup;
	private GameObject AWpopup;
	private GameObject backgroundImage;
	private GameObject ObjectsToDisable;

	public GameObject playButton;   //For changing play button sprite
	public GameObject xpLabel;
	public GameObject coinsLabel;
	public GameObject diamondsLabel;
	public GameObject AWButton;
	public GameObject RemoveAdButton;
	public GameObject BuyBtnInAWPopup;

	public GameObject FastFoodBar;
	public GameObject BakeryBar;
	public GameObject SeafoodBar;
	public GameObject PizzaBar;
	public GameObject SushiBar;

	public GameObject loadingSplash;
	public AudioClip buttonClicked;
	public AudioClip UnlockSound;
	public AudioClip dailyRewardSound;

	//Day Active Sprites for Daily Login Reward
	public Sprite dayActive;
	public Sprite dayActive1;
	public Sprite dayActive2;
	public Sprite dayActive3;
	public Sprite dayActive4;
	public Sprite dayActive5;
	public Sprite dayActive6;
	public Sprite dayActive7;
	public Sprite dayActive8;

    private AudioSource audS;
    public Image AWbackground;
    public Sprite allWorldBG;    
    public Sprite AWButtonPurchasedImage;

    private int newRemoveAdsCount;
    private Text newRemoveAdsText;

	string str;
	int count;
	/// <summary>
	/// Slots whose "Image" child ShowFoodImages fills; at least five entries are needed, because it
	/// indexes 0 to 4.
	/// </summary>
	public GameObject[] LockedItems;
	public GameObject[] UnlockAtTxt;
	public GameObject[] LevelNoTxt;
	public Sprite[] UnlockedItemsImages;
	public Sprite[] LockedItemsImages;
	public Sprite[] FastFoodImages;
	public Sprite[] BakeryFoodImages;
	public Sprite[] SeaFoodImages;
	public Sprite[] PizzaFoodImages;
	public Sprite[] CanteenFoodImages;
	public Sprite[] LockedResPopupImages;
	public Sprite[] FreeDiamondBtnImages;
	public Sprite[] SPBtnImages;
	public GameObject FreeDiamondBtn;
	public GameObject SPBtn;
	public GameObject Res0;
	public GameObject Res1;
	public GameObject Res2;
	public GameObject Res3;
	public GameObject Res4;
	public Sprite DisableSPBtnImage;

	/// <summary>
	/// Kept as fields so checkPlayerSelection can build the ray in either input branch and then
	/// raycast once.
	/// </summary>
	RaycastHit hitInfo;
	Ray ray;
	void Awake()
	{
		// Reset on every load of this scene, so any reward guarded by this key can be granted
		// again after the map is shown.
		PlayerPrefs.SetString("AlreadyRewarded", "false");
	}
	// Use this for initialization
	void Start ()
	{
		// The canRate answer decides which restaurant is marked unlocked on each start: "YES"
		// unlocks 4 and "NO" unlocks 3, and both also overwrite latestUnlockedRestaurant. Any
		// other value changes nothing.
		if (PlayerPrefs.GetString(SharedPreferences.canRate) == "YES")
		{
			PlayerPrefs.SetInt(SharedPreferences.latestUnlockedRestaurant, 4);
			PlayerPrefs.SetString(SharedPreferences.isRestaurant4Unlocked, "yes");
			Debug.LogError("unlocking restaurant 4 : bistro");
		}
		else if (PlayerPrefs.GetString(SharedPreferences.canRate) == "NO")
		{
			PlayerPrefs.SetInt(SharedPreferences.latestUnlockedRestaurant, 3);
			PlayerPrefs.SetString(SharedPreferences.isRestaurant3Unlocked, "yes");
			Debug.LogError("unlocking restaurant 3 : Piza");
		}
		else
		{
			Debug.LogError("Plist data is not loaded yet and still loading CanRate");
		}
		// Runs before selectedRestaurant is reset below, so it acts on whatever value the static
		// field holds from an earlier visit.
		CheckUnlockedRestaurants();
		ShowHandPointer();

		audS = GetComponent<AudioSource>();

		AudioController.currentSoundScene = AudioController.CurrentSoundScene.GameStart;

		// Restores normal time, since every WaitForSeconds coroutine here uses scaled time and
		// would never resume if an earlier scene had left timeScale at 0.
		Time.timeScale = 1;

		// Only the first load ever gets here; every key in the two-dimensional tutorialCompleted
		// table is then zeroed once.
		if (PlayerPrefs.GetInt(SharedPreferences.mapControllerLoadingFirstTime, 0) == 0)
		{
			PlayerPrefs.SetInt(SharedPreferences.mapControllerLoadingFirstTime, 1);

			for (int i = 0; i < SharedPreferences.tutorialCompleted.GetLength(0); i++)
			{
				for (int j = 0; j < SharedPreferences.tutorialCompleted.GetLength(1); j++)
				{
					PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[i, j], 0);
				}
			}
		}

		// A new visit starts with restaurant 0 selected, whatever the static field held before.
		selectedRestaurant = 0;

		// The base daily reward; ShowRewardUI adds 100 for each login day past the first.
		dailyRewardAmount = 500;

		// These lookups rely on exact object names in the scene hierarchy; if a name is missing,
		// Find returns null and Start throws here.
		coins = GameObject.Find("Coins-Background").transform.Find("Coins-Text").gameObject.GetComponent<Text>();
		diamonds = GameObject.Find("Diamonds-Background").transform.Find("Diamonds-Text").gameObject.GetComponent<Text>();
		xp = GameObject.Find("Xp-Background").transform.Find("Xp-Text").gameObject.GetComponent<Text>();
		totalAchievements = GameObject.Find("AchievementBtn").transform.Find("bubble").gameObject.GetComponentInChildren<Text>();


		lockedRestaurantPopup = canvas.transform.Find("LockedRestaurantPopup").gameObject;
		backgroundImage = lockedRestaurantPopup.transform.GetChild(0).gameObject;
		dailyLoginRewardPopup = canvas.transform.Find("DailyReward").gameObject;
        
		AWpopup = canvas.transform.Find("AWpopup").gameObject;
		
		// Must run after dailyLoginRewardPopup is found above, because it may open that popup at
		// once.
		CheckDailyLoginStatus();

		allowRestaurantTouch = true;
		// Runs for as long as this object lives, since the coroutine's loop never exits.
		StartCoroutine(RunFreeDiamondBtnAnimation());
		// A bought special offer shows the disabled sprite; otherwise the button keeps animating.
		if (PlayerPrefs.GetString(SharedPreferences.isSpecialOfferPurchased) == "true")
		{
			SPBtn.GetComponent<Image>().sprite = DisableSPBtnImage;
			SPBtn.GetComponent<Button>().interactable = false;
		}
		else
		{
			StartCoroutine(RunSPBtnAnimation());
		}

		// The map lesson starts for a player who has not finished it; its last step saves "completed".
		if (PlayerPrefs.GetString(SharedPreferences.ResLayerTutorial) != "completed")
		{
			// Requires a RestaurantLayerTutorial component in the scene, or FindObjectOfType
			// returns null and this call throws.
			FindObjectOfType<RestaurantLayerTutorial>().showTutorial();
		}

		AdManager.Instance.ShowStartupAds();
	}

	/// <summary>
	/// Called from Start and again on every frame from Update, so a flag set anywhere shows on the
	/// map without a reload. It paints each unlocked restaurant and, if the selected one is
	/// unlocked, hides its locked bar and sets the play button to the start sprite.
	/// </summary>
	private void CheckUnlockedRestaurants()
	{
		// The i checks pick one restaurant per pass, so the five branches cover indices 0 to 4
		// exactly once; allRestaurants needs at least five entries.
		for (int i = 0; i <= 4; i++)
		{
			if (i == 0 && PlayerPrefs.GetString(SharedPreferences.isRestaurant0Unlocked, "no") == "yes")
			{
				allRestaurants[0].GetComponent<Renderer>().material = unlockedRestaurant;
			}
			else if (i == 1 && PlayerPrefs.GetString(SharedPreferences.isRestaurant1Unlocked, "no") == "yes")
			{
				allRestaurants[1].GetComponent<Renderer>().material = unlockedRestaurant1;
			}
			else if (i == 2 && PlayerPrefs.GetString(SharedPreferences.isRestaurant2Unlocked, "no") == "yes")
			{
				allRestaurants[2].GetComponent<Renderer>().material = unlockedRestaurant2;
			}
			else if (i == 3 && PlayerPrefs.GetString(SharedPreferences.isRestaurant3Unlocked, "no") == "yes")
			{
				allRestaurants[3].GetComponent<Renderer>().material = unlockedRestaurant3;
			}
			else if (i == 4 && PlayerPrefs.GetString(SharedPreferences.isRestaurant4Unlocked, "no") == "yes")
			{
				allRestaurants[4].GetComponent<Renderer>().material = unlockedRestaurant4;
			}
		}

		// Only one of these branches can match, namely the one for selectedRestaurant, and only
		// while that restaurant's flag is "yes".
		if (selectedRestaurant == 0 && PlayerPrefs.GetString(SharedPreferences.isRestaurant0Unlocked, "no") == "yes")
		{

			if (FastFoodBar.activeInHierarchy)
			{
				FastFoodBar.SetActive(false);
			}
			playButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Select-Restaurant/start");
			CheckAvailableItems();

		}
		else if (selectedRestaurant == 1 && PlayerPrefs.GetString(SharedPreferences.isRestaurant1Unlocked, "no") == "yes")
		{
			if (BakeryBar.activeInHierarchy)
			{
				BakeryBar.SetActive(false);
			}
			playButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Select-Restaurant/start");
			CheckAvailableItems();

		}
		else if (selectedRestaurant == 2 && PlayerPrefs.GetString(SharedPreferences.isRestaurant2Unlocked, "no") == "yes")
		{
			if (SeafoodBar.activeInHierarchy)
			{
				SeafoodBar.SetActive(false);
			}

			playButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Select-Restaurant/start");
			CheckAvailableItems();

		}
		else if (selectedRestaurant == 3 && PlayerPrefs.GetString(SharedPreferences.isRestaurant3Unlocked, "no") == "yes")
		{

			if (PizzaBar.activeInHierarchy)
			{
				PizzaBar.SetActive(false);
			}

			playButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Select-Restaurant/start");
			CheckAvailableItems();

		}
		else if (selectedRestaurant == 4 && PlayerPrefs.GetString(SharedPreferences.isRestaurant4Unlocked, "no") == "yes")
		{

			if (SushiBar.activeInHierarchy)
			{
				SushiBar.SetActive(false);
			}

			playButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Select-Restaurant/start");
			CheckAvailableItems();

		}

	}

	/// <summary>
	/// Moves the login streak forward from the saved date and opens the reward popup at most once
	/// per new streak day. The date is kept as DateTime.ToString() text and read back with
	/// Convert.ToDateTime.
	/// </summary>
	private void CheckDailyLoginStatus()
	{
        DateTime currentDate = DateTime.Now;
        Debug.Log("C->\t" + currentDate);
        
        // A first run stores today as day 1 with the reward still owed, so the check at the end
        // shows the day 1 popup.
        if (PlayerPrefs.GetString(SharedPreferences.dailyLoginSavedDate, string.Empty) == string.Empty)
		{
			//First Time
			PlayerPrefs.SetString(SharedPreferences.dailyLoginSavedDate, currentDate.ToString());
			PlayerPrefs.SetInt(SharedPreferences.dailyLoginDayNumber, 1);
			PlayerPrefs.SetString(SharedPreferences.recievedDailyReward, "false");
		}

		DateTime savedDate = Convert.ToDateTime(PlayerPrefs.GetString(SharedPreferences.dailyLoginSavedDate, string.Empty));
		
		// Exactly one calendar day later the streak grows: saved on day D with streak 3, a visit
		// on D+1 saves now, sets 4 and marks the reward as owed. A visit on the same day D matches
		// neither branch, and nothing changes.
		if (savedDate.Date.AddDays(1) == currentDate.Date)
		{

			//New reward so set a new date to current time
			PlayerPrefs.SetString(SharedPreferences.dailyLoginSavedDate, currentDate.ToString());

			//Get the day till now and increase day number
			int DayNumber = PlayerPrefs.GetInt(SharedPreferences.dailyLoginDayNumber, 1);
			DayNumber++;
			PlayerPrefs.SetInt(SharedPreferences.dailyLoginDayNumber, DayNumber);
			PlayerPrefs.SetString(SharedPreferences.recievedDailyReward, "false");
		}
		else if (savedDate.Date.AddDays(2) == currentDate.Date || ((currentDate - savedDate).Days >= 2))
		{
			//New reward so set a new date to current time
			PlayerPrefs.SetString(SharedPreferences.dailyLoginSavedDate, currentDate.ToString());

			//Give only day one reward because user has missed the login reward
			PlayerPrefs.SetInt(SharedPreferences.dailyLoginDayNumber, 1);

			PlayerPrefs.SetString(SharedPreferences.recievedDailyReward, "false");
		}

		Debug.Log("Current date: " + currentDate);
		Debug.Log("Saved date: " + PlayerPrefs.GetString(SharedPreferences.dailyLoginSavedDate, string.Empty));

		// The flag is set to "true" before the popup opens, so even when ShowRewardUI shows
		// nothing because canDailyRewardShow isn't "YES", the same day is not offered again.
		if (PlayerPrefs.GetString(SharedPreferences.recievedDailyReward) == "false")
		{
			PlayerPrefs.SetString(SharedPreferences.recievedDailyReward, "true");
			ShowRewardUI();
		}
	}

	/// <summary>
	/// Fills in the popup for the current streak day and works out the coin reward that
	/// DailyLoginRewardOkayClicked pays. It only acts when the "canDailyRewardShow" key holds
	/// "YES".
	/// </summary>
	private void ShowRewardUI()
	{
		if (PlayerPrefs.GetString("canDailyRewardShow") == "YES")
		{
			playDailyRewardSound();
			int totalRewardDays = PlayerPrefs.GetInt(SharedPreferences.dailyLoginDayNumber, 0);

			// Streak days 1 to 8 pick their sprite into dayActive; a streak of 0 or above 8 leaves
			// dayActive unchanged.
			switch (totalRewardDays)
			{
			case 1:
				dayActive = dayActive1;
				break;
			case 2:
				dayActive = dayActive2;
				break;
			case 3:
				dayActive = dayActive3;
				break;
			case 4:
				dayActive = dayActive4;
				break;
			case 5:
				dayActive = dayActive5;
				break;
			case 6:
				dayActive = dayActive6;
				break;
			case 7:
				dayActive = dayActive7;
				break;
			case 8:
				dayActive = dayActive8;
				break;
			default:
				break;
			}

			// Disables the buttons for Day1 up to the current day, capped at Day8, before the
			// current day is enabled below.
			for (int i = 0; i < totalRewardDays; i++)
			{
				if (i <= 7)
				{
					dailyLoginRewardPopup.transform.GetChild(0).Find("Day" + (i + 1)).gameObject.transform.Find("Button").GetComponent<Button>().interactable = false;
				}
			}

			// Streaks past 8 keep highlighting Day8: on day 10, Day1 to Day8 are disabled and then
			// Day8 is enabled again.
			if (totalRewardDays <= 8)
			{
				dailyLoginRewardPopup.transform.GetChild(0).Find("Day" + totalRewardDays).gameObject.transform.Find("Button").GetComponent<Button>().interactable = true;
			}
			else
			{
				dailyLoginRewardPopup.transform.GetChild(0).Find("Day8").gameObject.transform.Find("Button").GetComponent<Button>().interactable = true;
			}


			dailyLoginRewardPopup.SetActive(true);
			// Adds 100 per day past the first: day 1 pays 500, day 3 pays 500 + 2 × 100 = 700, and
			// day 10 pays 1400. It adds to the field, so the amount only stays correct because
			// ShowRewardUI runs at most once per scene load, after Start has set 500.
			dailyRewardAmount += ((totalRewardDays - 1) * 100);
		}
	}

	// Update is called once per frame
	void Update()
	{

        
        // Reads PlayerPrefs on every frame, so coin, diamond and XP changes made by popups or
        // purchase code show up without any callback.
        updateScoreUI();    //Constantly keep updating the score to the UI
		checkPlayerSelection();    //Constantly check if the player has clicked on the play button

		CheckUnlockedRestaurants();

		// These checks run on every frame so that purchases finished elsewhere hide or change
		// their buttons while the map stays open.
		if (PlayerPrefs.GetString(SharedPreferences.removeAds) == "true")
		{
			RemoveAdButton.SetActive(false);
		}
		if (PlayerPrefs.GetString(SharedPreferences.isSpecialOfferPurchased) == "true")
		{

			Debug.LogError("this happens");
			canvas.transform.Find("SpTimer-Button").gameObject.SetActive(false);
			SPBtn.GetComponent<Button>().interactable = false;
		}

		if (PlayerPrefs.GetString(SharedPreferences.isAllRestaurantsUnlocked) == "yes")
		{
			AWButton.GetComponent<Button>().interactable = true;
			AWButton.GetComponent<Image>().sprite = AWButtonPurchasedImage; 
		}
	}

	/// <summary>
	/// Also hides the achievements bubble on every frame, so the count found into totalAchievements
	/// in Start is never visible here.
	/// </summary>
	private void updateScoreUI()
	{
		coins.text = PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0).ToString();
		diamonds.text = PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0).ToString();
		xp.text = PlayerPrefs.GetInt(SharedPreferences.xpCount, 0).ToString();

        GameObject.Find("AchievementBtn").transform.Find("bubble").gameObject.SetActive(false);
	}

	/// <summary>
	/// A first-touch start or a left mouse press casts a ray from the main camera, and any other
	/// frame returns at once. Only colliders tagged "restaurant" count, and only while
	/// allowRestaurantTouch is true.
	/// </summary>
	private void checkPlayerSelection()
	{
		if(Input.touches.Length>0 && Input.touches [0].phase == TouchPhase.Began)
		{
			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
		}
		else if(Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		}
		else
		{
			return;
		}

		if(Physics.Raycast(ray, out hitInfo))
		{
			GameObject selection = hitInfo.transform.gameObject;

			if(selection.tag == "restaurant" && allowRestaurantTouch)
			{
				startSelectedRestaurant(selection);
			}
		}
	}

	/// <summary>
	/// With at least one life, the number is taken from the hit object's name, from its first digit
	/// to the end. A name such as "Restaurant3" yields 3. A name with no digit makes IndexOfAny
	/// return -1, so Substring throws, and trailing non-digits make int.Parse throw.
	/// </summary>
	private void startSelectedRestaurant(GameObject restaurant)
	{
		// A player with no lives left gets the no-life popup instead.
		if (InitScript.Instance.GetLife() > 0)
		{

			char[] chars = "0123456789".ToCharArray();
			int location = restaurant.name.IndexOfAny(chars);
			string restaurantIndex = restaurant.name.Substring(location);
			selectedRestaurant = int.Parse(restaurantIndex);

			// Taps stay blocked from here until a close handler restarts EnableRestaurantTouch.
			allowRestaurantTouch = false;
			Debug.LogError("2- Its Checking for player selection on restaurants");
			DisplayRestaurantSelectPopup(selectedRestaurant);
		}
		else
		{
			// Saves this scene name under CurrentScene before the NoLifePopup prefab is spawned
			// under the scene's Canvas.
			PlayerPrefs.SetString(SharedPreferences.CurrentScene, "RestaurantsLayer");
			Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
			GameObject normalNoLifePopup = Resources.Load<GameObject>("NoLifePopup");
			GameObject spawnedNoLifePopup = GameObject.Instantiate(normalNoLifePopup) as GameObject;
			spawnedNoLifePopup.transform.SetParent(canvas.gameObject.transform, false);
		}
	}

	/// <summary>
	/// An unlocked restaurant goes straight to LevelsLayer. A locked one gets its bar and the
	/// unlock popup, with the costs looked up for the popup's later use. The branches test the
	/// static selectedRestaurant, while the background sprite and cost rows use restaurantID;
	/// startSelectedRestaurant passes the same value for both.
	/// </summary>
	public void DisplayRestaurantSelectPopup(int restaurantID)
	{
		Debug.LogError("1 - Its Checking for player selection on restaurants");
		playButtonSound();

		// The popup background is loaded from Resources by the restaurant number, for example
		// "GUI/Select-Restaurant/2".
		backgroundImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Select-Restaurant/" + restaurantID);
		canvas.transform.Find("Hand").gameObject.SetActive(false);

		//Restaurant 0
		if (selectedRestaurant == 0 && PlayerPrefs.GetString(SharedPreferences.isRestaurant0Unlocked, "no") == "yes")
		{
			xpLabel.GetComponent<Text>().text = string.Empty;
			coinsLabel.GetComponent<Text>().text = string.Empty;
			diamondsLabel.GetComponent<Text>().text = string.Empty;

			// LevelsLayer picks the restaurant from the selectedRestaurant key, so it is saved
			// before the scene load.
			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
			PlayerPrefs.SetInt(SharedPreferences.selectedRestaurant, selectedRestaurant);
			loadingSplash.SetActive(true);
			SceneManager.LoadScene("LevelsLayer");
		}
		//Restaurant 1
		else
		if (selectedRestaurant == 1 && PlayerPrefs.GetString(SharedPreferences.isRestaurant1Unlocked, "no") == "yes")
		{
			xpLabel.GetComponent<Text>().text = string.Empty;
			coinsLabel.GetComponent<Text>().text = string.Empty;
			diamondsLabel.GetComponent<Text>().text = string.Empty;

			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
			PlayerPrefs.SetInt(SharedPreferences.selectedRestaurant, selectedRestaurant);
			loadingSplash.SetActive(true);
			SceneManager.LoadScene("LevelsLayer");
		}
		//Restaurant 2
		else
		if (selectedRestaurant == 2 && PlayerPrefs.GetString(SharedPreferences.isRestaurant2Unlocked, "no") == "yes")
		{

			xpLabel.GetComponent<Text>().text = string.Empty;
			coinsLabel.GetComponent<Text>().text = string.Empty;
			diamondsLabel.GetComponent<Text>().text = string.Empty;

			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
			PlayerPrefs.SetInt(SharedPreferences.selectedRestaurant, selectedRestaurant);
			loadingSplash.SetActive(true);
			SceneManager.LoadScene("LevelsLayer");
		}
		//Restaurant 3
		else
		if (selectedRestaurant == 3 && PlayerPrefs.GetString(SharedPreferences.isRestaurant3Unlocked, "no") == "yes")
		{
			xpLabel.GetComponent<Text>().text = string.Empty;
			coinsLabel.GetComponent<Text>().text = string.Empty;
			diamondsLabel.GetComponent<Text>().text = string.Empty;

			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
			PlayerPrefs.SetInt(SharedPreferences.selectedRestaurant, selectedRestaurant);
			loadingSplash.SetActive(true);
			SceneManager.LoadScene("LevelsLayer");
		}
		//Restaurant 4
		else
		if (selectedRestaurant == 4 && PlayerPrefs.GetString(SharedPreferences.isRestaurant4Unlocked, "no") == "yes")
		{
			Debug.LogError("--> Restaurant--4");
			xpLabel.GetComponent<Text>().text = string.Empty;
			coinsLabel.GetComponent<Text>().text = string.Empty;
			diamondsLabel.GetComponent<Text>().text = string.Empty;

			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
			PlayerPrefs.SetInt(SharedPreferences.selectedRestaurant, selectedRestaurant);
			loadingSplash.SetActive(true);
			SceneManager.LoadScene("LevelsLayer");
		}
		else
		{
			//Restaurant
			if (selectedRestaurant == 0)
			{
				FastFoodBar.SetActive(true);
			}
			else if (selectedRestaurant == 1)
			{
				BakeryBar.SetActive(true);
			}
			else if (selectedRestaurant == 2)
			{
				SeafoodBar.SetActive(true);
			}
			else if (selectedRestaurant == 3)
			{
				PizzaBar.SetActive(true);
			}
			else if (selectedRestaurant == 4)
			{
				SushiBar.SetActive(true);
			}
			// The canRate answer picks one of two GameData cost tables, each with one row per
			// restaurant holding XP, coins and diamonds in columns 0 to 2.
			if (PlayerPrefs.GetString(SharedPreferences.canRate) == "YES")
			{
				restaurantRequiredXp = GameData.unlockRestaurantsRequirements[restaurantID, 0];        //0 is index of xp
				restaurantRequiredCoins = GameData.unlockRestaurantsRequirements[restaurantID, 1];     //1 is index of coins
				restaurantRequiredDiamonds = GameData.unlockRestaurantsRequirements[restaurantID, 2];  //2 is index of diamonds
			}
			else
			{
				restaurantRequiredXp = GameData.unlockRestaurantsRequirements2[restaurantID, 0];        //0 is index of xp
				restaurantRequiredCoins = GameData.unlockRestaurantsRequirements2[restaurantID, 1];     //1 is index of coins
				restaurantRequiredDiamonds = GameData.unlockRestaurantsRequirements2[restaurantID, 2];  //2 is index of diamonds
			}

			playButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("GUI/Select-Restaurant/unlock");     //Set the unlock button on the popup
			lockedRestaurantPopup.SetActive(true);                                                                //Activate the popup
		}

	}

	/// <summary>
	/// Called by CheckUnlockedRestaurants on every frame while the selected restaurant is unlocked.
	/// </summary>
	public void CheckAvailableItems()
	{
	}

	/// <summary>
	/// Copies the five food sprites of the selected restaurant into LockedItems 0 to 4, and each
	/// sprite array needs at least five entries. Restaurant 4 takes its sprites from
	/// CanteenFoodImages.
	/// </summary>
	public void ShowFoodImages()
	{
		if(selectedRestaurant == 0)
		{
			for(int i=0;i<5;i++)
			{
				LockedItems[i].gameObject.transform.Find("Image").GetComponent<Image>().sprite = FastFoodImages[i];
			}
		}

		if (selectedRestaurant == 1)
		{
			for (int i = 0; i < 5; i++)
			{
				LockedItems[i].gameObject.transform.Find("Image").GetComponent<Image>().sprite = BakeryFoodImages[i];
			}
		}

		if (selectedRestaurant == 2)
		{
			for (int i = 0; i < 5; i++)
			{
				LockedItems[i].gameObject.transform.Find("Image").GetComponent<Image>().sprite =SeaFoodImages[i];
			}
		}
		if (selectedRestaurant == 3)
		{
			for (int i = 0; i < 5; i++)
			{
				LockedItems[i].gameObject.transform.Find("Image").GetComponent<Image>().sprite = PizzaFoodImages[i];
			}
		}

		if (selectedRestaurant == 4)
		{
			for (int i = 0; i < 5; i++)
			{
				LockedItems[i].gameObject.transform.Find("Image").GetComponent<Image>().sprite = CanteenFoodImages[i];
			}
		}


	}
	/// <summary>
	/// Three outcomes: an unlocked restaurant loads LevelsLayer; a locked one the player can afford
	/// is paid for, marked unlocked and loaded; otherwise the store popup opens. It relies on
	/// DisplayRestaurantSelectPopup having filled the three requirement fields for this same
	/// restaurant.
	/// </summary>
	public void LockedRestaurantPopupUnlockClicked()
	{
		// Saved first, so the "already unlocked" branches also hand LevelsLayer this restaurant.
		PlayerPrefs.SetInt(SharedPreferences.selectedRestaurant, selectedRestaurant);
		//0 Restaurant
		if (selectedRestaurant == 0 && PlayerPrefs.GetString(SharedPreferences.isRestaurant0Unlocked, "no") == "yes")
		{
			lockedRestaurantPopup.SetActive(false);                                                                 //Deactivate the popup

			loadingSplash.SetActive(true);
			Application.LoadLevel("LevelsLayer");                                                                    //Load new scene
			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
		}
		//1 Restaurant
		else
		if (selectedRestaurant == 1 && PlayerPrefs.GetString(SharedPreferences.isRestaurant1Unlocked, "no") == "yes")
		{
			lockedRestaurantPopup.SetActive(false);                                                                 //Deactivate the popup

			loadingSplash.SetActive(true);
			Application.LoadLevel("LevelsLayer");                                                                    //Load new scene
			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
		}
		//2 Restaurant
		else
		if (selectedRestaurant == 2 && PlayerPrefs.GetString(SharedPreferences.isRestaurant2Unlocked, "no") == "yes")
		{
			lockedRestaurantPopup.SetActive(false);                                                                 //Deactivate the popup

			loadingSplash.SetActive(true);
			Application.LoadLevel("LevelsLayer");                                                                    //Load new scene
			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
		}
		//3 Restaurant
		else
		if (selectedRestaurant == 3 && PlayerPrefs.GetString(SharedPreferences.isRestaurant3Unlocked, "no") == "yes")
		{
			lockedRestaurantPopup.SetActive(false);                                                                 //Deactivate the popup


			loadingSplash.SetActive(true);
			Application.LoadLevel("LevelsLayer");                                                                    //Load new scene
			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
		}
		//4 Restaurant
		else
		if (selectedRestaurant == 4 && PlayerPrefs.GetString(SharedPreferences.isRestaurant4Unlocked, "no") == "yes")
		{
			lockedRestaurantPopup.SetActive(false);                                                                 //Deactivate the popup

			loadingSplash.SetActive(true);
			Application.LoadLevel("LevelsLayer");                                                                    //Load new scene
			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
		}

		else if (PlayerPrefs.GetInt(SharedPreferences.xpCount, 0) >= restaurantRequiredXp && 
				PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0) >= restaurantRequiredCoins && 
				PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0) >= restaurantRequiredDiamonds)
		{

			lockedRestaurantPopup.SetActive(false);

			// Records the restaurant just bought as the latest unlocked one, the same key Start
			// overwrites from canRate.
			PlayerPrefs.SetInt(SharedPreferences.latestUnlockedRestaurant, selectedRestaurant);
			int currentCoins = PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0);
			int currentDiamonds = PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0);
			Debug.LogError("-> C:\t" + restaurantRequiredCoins);
			Debug.LogError("-> D:\t" + restaurantRequiredDiamonds);
			// For example, 1200 coins against a cost of 1000 leaves 200, and 5 diamonds against a
			// cost of 0 stays 5.
			currentCoins = currentCoins - restaurantRequiredCoins;
			currentDiamonds = currentDiamonds - restaurantRequiredDiamonds;
			PlayerPrefs.SetInt(SharedPreferences.coinsCount, currentCoins);
			PlayerPrefs.SetInt(SharedPreferences.diamondsCount, currentDiamonds);

			if (selectedRestaurant == 0)
			{
				PlayerPrefs.SetString(SharedPreferences.isRestaurant0Unlocked, "yes");
			}
			else
			if (selectedRestaurant == 1)
			{
				PlayerPrefs.SetString(SharedPreferences.isRestaurant1Unlocked, "yes");
			}
			else
			if (selectedRestaurant == 2)
			{
				PlayerPrefs.SetString(SharedPreferences.isRestaurant2Unlocked, "yes");
			}
			else
			if (selectedRestaurant == 3)
			{
				PlayerPrefs.SetString(SharedPreferences.isRestaurant3Unlocked, "yes");
			}
			else
			if (selectedRestaurant == 4)
			{
				PlayerPrefs.SetString(SharedPreferences.isRestaurant4Unlocked, "yes");
			}
			PlayerPrefs.SetInt(SharedPreferences.selectedRestaurant, selectedRestaurant);
			loadingSplash.SetActive(true);
			Application.LoadLevel("LevelsLayer");      //Load new scene which has levels on it
			PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
		}
		else
		{
			// Without enough of any resource the popup stays open and the StorePopUpNew prefab is
			// added under the Canvas.
			Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
			GameObject normalCoinStorePopup = Resources.Load<GameObject>("StorePopUpNew");
			GameObject spawnedCoinStorePopup = GameObject.Instantiate(normalCoinStorePopup) as GameObject;
			spawnedCoinStorePopup.transform.SetParent(canvas.gameObject.transform, false);
		}
	}

	/// <summary>
	/// Since only one bar is shown at a time, the first active bar found is hidden. The touch gate
	/// reopens one second later, not at once.
	/// </summary>
	public void LockedRestaurantPopupCrossClicked()
	{
		playButtonSound();
		Debug.Log("LockedRestaurantPopupCross Clicked");

		if (BakeryBar.activeInHierarchy)
		{
			BakeryBar.SetActive(false);
		}
		else if (SeafoodBar.activeInHierarchy)
		{
			SeafoodBar.SetActive(false);
		}
		else if (SushiBar.activeInHierarchy)
		{
			SushiBar.SetActive(false);
		}
		else if (PizzaBar.activeInHierarchy)
		{
			PizzaBar.SetActive(false);
		} 
		else if (FastFoodBar.activeInHierarchy)
		{
			FastFoodBar.SetActive(false);
		}

		lockedRestaurantPopup.SetActive(false);                                                                     //Deactivate the popup
		StartCoroutine(EnableRestaurantTouch());                                                                          //Enable restaurant touch after 1 second
	}

   /// <summary>
   /// Keeps the spawned popup in settingsPopup so SettingsPopupCrossClicked can hide it later.
   /// </summary>
   public void SettingsClicked()
	{
		playButtonSound();
		Debug.Log("Settings Clicked");
		Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		GameObject normalSettingsPopup = Resources.Load<GameObject>("SettingsPopup");
		GameObject spawnedSettingsPopup = GameObject.Instantiate(normalSettingsPopup) as GameObject;
		spawnedSettingsPopup.transform.SetParent(canvas.gameObject.transform, false);
		settingsPopup = spawnedSettingsPopup;
	}

	/// <summary>
	/// Needs SettingsClicked to have run first, or settingsPopup is still null.
	/// </summary>
	public void SettingsPopupCrossClicked()
	{
		playButtonSound();
		Debug.Log("SettingsPopupCross Clicked");
		settingsPopup.SetActive(false);
		StartCoroutine(EnableRestaurantTouch());
	}

	public void AchievementsClicked()
	{
		playButtonSound();
		Debug.Log ("Achievements Clicked");
	}

	public void MenuClicked()
	{
		playButtonSound();
		Debug.Log("Menu Clicked");
		PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "GameStartLayer");
		loadingSplash.SetActive(true);
		Application.LoadLevel("GameStartLayer");
	}

	/// <summary>
	/// A delayed version of MenuClicked: it waits 0.15 seconds of scaled time, then loads
	/// GameStartLayer.
	/// </summary>
	private IEnumerator openMenu(){
		yield return new WaitForSeconds (0.15f);
		loadingSplash.SetActive(true);
		Application.LoadLevel("GameStartLayer");
		PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "GameStartLayer");
	}
	public void AddCoinsClicked()
	{
		playButtonSound();
		Debug.Log("AddCoins Clicked");
		Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		GameObject normalCoinStorePopup = Resources.Load<GameObject>("AddCoinsPopup");
		GameObject spawnedCoinStorePopup = GameObject.Instantiate(normalCoinStorePopup) as GameObject;
		spawnedCoinStorePopup.transform.SetParent(canvas.gameObject.transform, false);
	}

	public void AddGemsClicked()
	{
		playButtonSound();
		Debug.Log("AddGems Clicked");
		Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		GameObject normalAddDiamondsPopup = Resources.Load<GameObject>("AddDiamondsPopup");
		GameObject spawnedAddDiamondsPopup = GameObject.Instantiate(normalAddDiamondsPopup) as GameObject;
		spawnedAddDiamondsPopup.transform.SetParent(canvas.gameObject.transform, false);
	}
	/// <summary>
	/// Turns the button's number into a store item id: 2 to 5 become items 12 to 15, and any other
	/// number buys nothing.
	/// </summary>
	public void BuyRestaurant(int number){
		buyUnlockButtonSound();
		switch (number) {
		case(2):
			Purchaser.insatnce.BuyItesms (12);
			break;
		case(3):
			Purchaser.insatnce.BuyItesms (13);
			break;
		case(4):
			Purchaser.insatnce.BuyItesms (14);
			break;
		case(5):
			Purchaser.insatnce.BuyItesms (15);
			break;
		}
	}
	public void CloseAddCoinsPopup()
	{
		playButtonSound();
		Debug.Log("AddCoins Clicked");
		StartCoroutine(EnableRestaurantTouch());        //Enable restaurant touch after 1 second
	}

	public void CloseAddDiamondsPopup()
	{
		playButtonSound();
		Debug.Log("AddGems Clicked");
		StartCoroutine(EnableRestaurantTouch());        //Enable restaurant touch after 1 second
	}
    /// <summary>
    /// Needs ShowAchievementsWindow to have run first, since that call sets ObjectsToDisable.
    /// </summary>
    public void closeAchievementWindow() {

        GameObject.Find("Achievements-Canvas").gameObject.transform.GetChild(0).gameObject.SetActive(false);
        ObjectsToDisable.SetActive(true);
        Debug.Log("Closed Achievements Window");
    }
	/// <summary>
	/// Pays the amount ShowRewardUI worked out, which is 500 if the popup was never filled in. It
	/// also marks the map tutorial as completed, which stops Start from showing it on later visits.
	/// </summary>
	public void DailyLoginRewardOkayClicked()
	{
		buyUnlockButtonSound();
		dailyLoginRewardPopup.SetActive(false);
		StartCoroutine(EnableRestaurantTouch());        //Enable restaurant touch after 1 second

		int currentCoins = PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0);
		currentCoins += dailyRewardAmount;
		PlayerPrefs.SetInt(SharedPreferences.coinsCount, currentCoins);
		
		PlayerPrefs.SetString(SharedPreferences.ResLayerTutorial, "completed");
	}

	/// <summary>
	/// Uses scaled time, which Start sets to normal, and reopens taps one second after a popup
	/// closes.
	/// </summary>
	IEnumerator EnableRestaurantTouch()
	{
		yield return new WaitForSeconds(1);     //Wait for a second
		allowRestaurantTouch = true;
	}

	/// <summary>
	/// A stored effects volume of 0 plays nothing. Otherwise the clip plays at that volume, with 1
	/// used if no value was ever saved. The two helpers below follow the same rule.
	/// </summary>
	void playButtonSound()
	{
		if (PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1) != 0f)
		{
			audS.PlayOneShot(buttonClicked, PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1));
		}
	}

	void buyUnlockButtonSound()
	{
		if (PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1) != 0f)
		{
			audS.PlayOneShot(UnlockSound, PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1));
		}
	}

	void playDailyRewardSound()
	{
		if (PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1) != 0f)
		{
			audS.PlayOneShot(dailyRewardSound, PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1));
		}
	}

    public void BuyAllWorld()
    {
        playButtonSound();
    }

	/// <summary>
	/// Does nothing once every restaurant is unlocked, so the popup cannot open after the purchase.
	/// </summary>
	public void showAWpopup()
	{
        if(PlayerPrefs.GetString(SharedPreferences.isAllRestaurantsUnlocked) != "yes")
        {
        playButtonSound();
		AWpopup.SetActive(true);	//AWpopup Prefab
        }
	}

    /// <summary>
    /// The "fromAdsPopup" flag is set before the store request for item 10.
    /// </summary>
    public void BuyRemoveAds()
    {
        
        PlayerPrefs.SetString("fromAdsPopup","true");
		Purchaser.insatnce.BuyItesms(10);
	}

	public void CloseAWpopup()
	{
		playButtonSound();
		AWpopup.SetActive(false);   //AWpopup Prefab
	}

	public void closeAWpopupAfterPurchase()
	{
		if (AWpopup.activeInHierarchy)
		{
			AWpopup.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the StaticSceneObjects root while the achievements panel is open and keeps a reference
	/// to it, so closeAchievementWindow can show it again.
	/// </summary>
	public void ShowAchievementsWindow()
	{
		playButtonSound();

 		GameObject.Find("Achievements-Canvas").gameObject.transform.GetChild(0).gameObject.SetActive(true);
		ObjectsToDisable = GameObject.Find("StaticSceneObjects").transform.gameObject;
        
		ObjectsToDisable.SetActive(false);
        FacebookManager.Instance.FBAnalyticsAchievementButton("Achievements", "Achievement Button Pressed.");
		
		Debug.Log ("Achievements Windows Opened");
	}

	/// <summary>
	/// Shows one of ten frames every 0.15 seconds. Setting i to 0 on the last frame stops the loop
	/// from ever ending, so after the first pass it cycles from index 1 to 9.
	/// </summary>
	IEnumerator RunFreeDiamondBtnAnimation()
	{
		yield return new WaitForSeconds(0.1f);

		for(int i=0;i<10;i++)
		{
			yield return new WaitForSeconds(0.15f);
			FreeDiamondBtn.GetComponent<Image>().sprite = FreeDiamondBtnImages[i];
			if(i == 9)
			{
				i = 0;
			}
		}

		StopCoroutine(RunFreeDiamondBtnAnimation());
		StartCoroutine(RunFreeDiamondBtnAnimation());
	}

	/// <summary>
	/// The same pattern with twelve frames every 0.075 seconds; after the first pass it cycles from
	/// index 1 to 11.
	/// </summary>
	IEnumerator RunSPBtnAnimation()
	{
		yield return new WaitForSeconds(0.075f);

		for (int i = 0; i < 12; i++)
		{
			yield return new WaitForSeconds(0.075f);
			SPBtn.GetComponent<Image>().sprite = SPBtnImages[i];
			if (i == 11)
			{
				i = 0;
			}
		}

		StopCoroutine(RunSPBtnAnimation());
		StartCoroutine(RunSPBtnAnimation());
	}

	/// <summary>
	/// The hand pointer shows only on the very first visit, which the "handAtStart" key records,
	/// and is hidden on every later visit.
	/// </summary>
	public void ShowHandPointer()
	{
		GameObject HandPointer = canvas.transform.Find("Hand").gameObject;

		if (PlayerPrefs.GetString("handAtStart") != "true")
		{
			PlayerPrefs.SetString("handAtStart", "true");
			if (PlayerPrefs.GetString(SharedPreferences.canRate) == "YES")
			{
				HandPointer.GetComponent<RectTransform>().localPosition = new Vector2(15, 57);
			}
			else
			{
				HandPointer.GetComponent<RectTransform>().localPosition = new Vector2(15, 57);
			}
			HandPointer.SetActive(true);
		}
		else
		{
			canvas.transform.Find("Hand").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the "Reward" key to "Freeze" before asking AdManager for the more-coins ad.
	/// </summary>
	public void CallMoreCoinsFun()
	{
		Debug.LogError("^^^ CALLING MORE COINS ^^^");
		PlayerPrefs.SetString("Reward", "Freeze");
		AdManager.Instance.MoreCoins();
	}

	public void ShowSpecialOffer()
	{
		Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		GameObject specialOffer = Resources.Load<GameObject>("SpecialOfferPopUpFREE");
		GameObject spawnedPopup = GameObject.Instantiate(specialOffer) as GameObject;
		spawnedPopup.transform.SetParent(canvas.gameObject.transform, false);
	}

	/// <summary>
	/// Opens the lives popup only while lives are below the cap, saving this scene name under
	/// CurrentScene first.
	/// </summary>
	public void ShowNoLifePopup()
	{

		if (InitScript.Instance.GetLife() < InitScript.Instance.CapOfLife)
		{
			PlayerPrefs.SetString(SharedPreferences.CurrentScene, "RestaurantsLayer");
			Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
			GameObject normalNoLifePopup = Resources.Load<GameObject>("NoLifePopup");
			GameObject spawnedNoLifePopup = GameObject.Instantiate(normalNoLifePopup) as GameObject;
			spawnedNoLifePopup.transform.SetParent(canvas.gameObject.transform, false);
		}
	}

	public void ShowLifeShop()
	{
		Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
		GameObject lifeShopPopup = Resources.Load<GameObject>("LifeTimeStore");
		GameObject spawnedpopup = GameObject.Instantiate(lifeShopPopup) as GameObject;
		spawnedpopup.transform.SetParent(canvas.gameObject.transform, false);
	}

	/// <summary>
	/// Initializes Unity Ads if the platform supports them and saves the requested reward type,
	/// which the callback reads later. The ad is shown only if one is ready; otherwise the
	/// NoAdsPopUp prefab is added to the Canvas.
	/// </summary>
	public void GetStoreReward(string RewardType)
	{
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize(GameDataUniversalPlugin.Instance.unityAdID,false);
		}
		else
		{
			Debug.Log("Platform not supported");
		}


		Debug.Log("^^^ CALLING MORE COINS ^^^");
		PlayerPrefs.SetString("StoreReward" , RewardType);

        // Routing the result through AdCallbackhanler makes the reward depend on how the ad ended.
        ShowOptions adshowoption = new ShowOptions();
        adshowoption.resultCallback = AdCallbackhanler;

        //IF Unity Ads are initialized and ready to show an ad.
        if (Advertisement.IsReady())
		{
			Debug.LogError("- Advertisement.isReady is True ");
			Advertisement.Show(null, adshowoption);
		}
		else
		{
			Debug.LogError("- Advertisement.isReady is FALSE ");
			GameObject spawnedpopup = GameObject.Instantiate(Resources.Load<GameObject>("NoAdsPopUp"));
			spawnedpopup.transform.SetParent(GameObject.Find("Canvas").transform, false);
		}

	}
    
    /// <summary>
    /// Only a finished ad pays: "coin" adds 50 coins and "gems" adds 1 diamond. Any other saved
    /// type, or a skipped or failed ad, only logs.
    /// </summary>
    private void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                Debug.Log("-- Ad Finished. Rewarding player...");
                if (PlayerPrefs.GetString("StoreReward", string.Empty) == "coin")
                {
                    int currentCoins = PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0);
                    currentCoins += 50;
                    PlayerPrefs.SetInt(SharedPreferences.coinsCount, currentCoins);
                }
                else
                if (PlayerPrefs.GetString("StoreReward", string.Empty) == "gems")
                {
                    int currentGems = PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0);
                    currentGems += 1;
                    PlayerPrefs.SetInt(SharedPreferences.diamondsCount, currentGems);
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("-- Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("-- Ad failed");
                break;
        }
    }

}
