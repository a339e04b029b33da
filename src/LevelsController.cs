/*
 * Runs the level-selection screen for one restaurant. Start counts visits in a saved counter,
 * finds the popups and the level scroll content under the Canvas, locks every restaurant's levels
 * on the first visit ever, and then draws each level button from its saved value. It may also
 * spawn a special-offer popup. Each level's saved int is -1 when locked and otherwise its earned
 * stars. Tapping a level goes through SelectedLevel, which checks lives and the lock, picks the
 * scene, and sets MainGameController's static timer and mission in StartLevel before loading the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelsController : MonoBehaviour {

	private string selectedRestaurantScene;
	[SerializeField]
	private int levelID;
	[SerializeField]
	private int restaurantID;
	private int selectedRestaurant;
	private GameObject currentLevel;
	private GameObject previousLevel;
	private GameObject levelStars;
	private GameObject scrollRectContent;
	private GameObject selectLevelPopup;
	private GameObject startLevelPopup;
	[SerializeField]
	private GameObject upgradeKitchenPopup;
	[SerializeField]
	private GameObject levelHeading;
	public Sprite[] levelSprites;
	public Canvas canvas;
	/// <summary>
	/// Zero-based index of the level being started, set in StartLevel; the saved selectedLevel key
	/// holds this value plus one.
	/// </summary>
	public static int selectedLevel;
	/// <summary>
	/// True while this screen is showing; ConfirmStartButtonPressed clears it just before the
	/// restaurant scene loads.
	/// </summary>
	public static bool isLevelSelectionScene;
	public AudioClip buttonClicked;
	private AudioSource AS;

	public Image customeAdImage;

	public GameObject loadingSplash;

	/// <summary>
	/// Count of Start calls kept under "SOCounter"; the special offer is shown only when this is a
	/// multiple of SOCountSBR.
	/// </summary>
	private int SOCounter;
	private int SOCountSBR;

	void Start () {

		/**
		 * special offer addition code
		 */  
		SOCounter = PlayerPrefs.GetInt("SOCounter", 0);
		// With the default interval of 5, the offer can appear on the 5th, 10th, 15th visit and so
		// on.
		SOCounter++;
		PlayerPrefs.SetInt("SOCounter", SOCounter);


		AudioController.currentSoundScene = AudioController.CurrentSoundScene.GameStart;

		AS = GetComponent<AudioSource> ();		

		selectedRestaurantScene = "0-FastFood-Restaurant";
		// selectedRestaurant indexes the progress keys, while restaurantID below only picks the
		// heading sprite "Headings/<id>".
		selectedRestaurant = MapController.selectedRestaurant;
		levelID = 0;

		isLevelSelectionScene = true;

		// These lookups depend on the hierarchy: child 0 is the heading, and child 1 holds
		// Levels-ScrollRect/Content. A missing object makes the .gameObject access throw.
		selectLevelPopup = GameObject.Find("Canvas").transform.Find("SelectLevel-Popup").gameObject;

		levelHeading = selectLevelPopup.transform.GetChild(0).gameObject;

		restaurantID = PlayerPrefs.GetInt (SharedPreferences.selectedRestaurant);

		levelHeading.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Headings/" + restaurantID);
		upgradeKitchenPopup = canvas.transform.Find("UpgradeKitchenPopup").gameObject;
		scrollRectContent = selectLevelPopup.transform.GetChild(1).transform.Find("Levels-ScrollRect").transform.Find("Content").gameObject;

		// The saved flag makes the full lock run only once per install.
		if (PlayerPrefs.GetInt (SharedPreferences.allLevelsOfRestaurantsInitiallyLocked, 0) == 0) {
			PlayerPrefs.SetInt (SharedPreferences.allLevelsOfRestaurantsInitiallyLocked, 1);
			lockAllLevelsForRestaurants ();
		}

		// This must run after scrollRectContent is assigned, since it finds the level buttons
		// there by name.
		checkCompletedLevelsForRestaurant ();

		InitSideOrderForEveryLevel ();

		SOCountSBR = PlayerPrefs.GetInt(SharedPreferences.SOcounter, 5);

		if (PlayerPrefs.GetString ("UGTutorialEnabled") != "true" && PlayerPrefs.GetString (SharedPreferences.canShowSpecialOffer) != "NO" && PlayerPrefs.GetString (SharedPreferences.isSpecialOfferPurchased) != "true" && SOCounter % SOCountSBR == 0) {
			Canvas mCanvas = GameObject.Find ("Canvas").GetComponent<Canvas> ();
			GameObject SpecialOffer = Resources.Load<GameObject> ("SpecialOfferPopUp");
			GameObject SpecialOfferNew = Object.Instantiate<GameObject> (SpecialOffer);
			SpecialOfferNew.transform.SetParent (mCanvas.gameObject.transform, false);
		}
	}

	void InitSideOrderForEveryLevel ()
	{
		// Saved values below 2, or a missing key, become 1; values of 2 or more are kept.
		if (PlayerPrefs.GetInt (SharedPreferences.sideOrderMaxCounts [MapController.selectedRestaurant, 0], 1) < 2) {
			PlayerPrefs.SetInt (SharedPreferences.sideOrderMaxCounts [MapController.selectedRestaurant, 0], 1);
		}
	}
	
	/// <summary>
	/// Every restaurant gets level 0 set to 0, which makes it playable with no stars, and levels 1
	/// and up set to -1, which makes them locked.
	/// </summary>
	void lockAllLevelsForRestaurants() {
		for (int i = 0; i < GameData.totalRestaurants; i++) {
			PlayerPrefs.SetInt (SharedPreferences.restaurantAndLevels[i, 0], 0);
			for (int j = 1; j < GameData.totalLevels; j++) {
				PlayerPrefs.SetInt(SharedPreferences.restaurantAndLevels [i, j], -1);
			}
		}
	}

	/// <summary>
	/// Level buttons are children named by their index. For saved values [2,3,-1], level 1 is
	/// unlocked, so level 0 gets levelSprites[1], level 1 gets levelSprites[0] with its text shown,
	/// and latestUnlockedLevel becomes 1. Level 0 then shows 2 stars and level 1 shows 3.
	/// </summary>
	void checkCompletedLevelsForRestaurant() {
		for (int i = 0; i < GameData.totalLevels; i++) {
			currentLevel = scrollRectContent.transform.Find (i.ToString ()).gameObject;

			int stars = PlayerPrefs.GetInt (SharedPreferences.restaurantAndLevels [selectedRestaurant, i], 0);

			levelStars = currentLevel.transform.Find ("Stars").gameObject;

			if (stars != -1 && i != 0) {
				previousLevel = scrollRectContent.transform.Find ((i - 1).ToString ()).gameObject;

				currentLevel.GetComponent<Image> ().sprite = levelSprites [0];
				currentLevel.transform.Find ("Text").transform.gameObject.SetActive (true);
				previousLevel.GetComponent<Image> ().sprite = levelSprites [1];

				PlayerPrefs.SetInt(SharedPreferences.latestUnlockedLevel, i);
			}

			// A locked value of -1 runs no iterations, so no stars are shown.
			for (int j = 0; j < stars; j++) {
				levelStars.transform.GetChild (j).gameObject.SetActive (true);
			}
		}
	}

	public void OnPlayButtonOnKitchenUpgrade() {
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// currentLevel is zero-based. A locked level returns without any feedback. When there are no
	/// lives, the current scene name is saved and the no-life popup is added instead.
	/// </summary>
	public void SelectedLevel(int currentLevel) {
		if (InitScript.Instance.GetLife () > 0) {
			Debug.LogError ("Restaurant: " + selectedRestaurant + " Level: " + currentLevel + " Earned Stars: " + PlayerPrefs.GetInt (SharedPreferences.restaurantAndLevels [selectedRestaurant, currentLevel], 0));
			if (PlayerPrefs.GetInt (SharedPreferences.restaurantAndLevels [selectedRestaurant, currentLevel], 0) == -1) {
				return;
			}
			
			levelID = currentLevel;
			PlayerPrefs.SetInt (SharedPreferences.selectedLevel, levelID + 1);
			
			// Restaurants 5 and above share one scene; the default case also resets
			// selectedRestaurant to 0.
			switch (selectedRestaurant) {
			case 0:
				selectedRestaurantScene = "0-FastFood-Restaurant";
				break;
			case 1:
				selectedRestaurantScene = "1-Bakery-Restaurant";
				break;
			case 2:
				selectedRestaurantScene = "2-Seafood-Restaurant";
				break;
			case 3:
				selectedRestaurantScene = "3-Pizza-Restaurant";
				break;
			case 4:
				selectedRestaurantScene = "4-Chinese-Restaurant";
				break;
			case 5:
				selectedRestaurantScene = "BeachRestaurant-c#";
				break;
			case 6:
				selectedRestaurantScene = "BeachRestaurant-c#";
				break;
			case 7:
				selectedRestaurantScene = "BeachRestaurant-c#";
				break;
			case 8:
				selectedRestaurantScene = "BeachRestaurant-c#";
				break;
			default:
				selectedRestaurantScene = "BeachRestaurant-c#";
				selectedRestaurant = 0;
				break;
			}
			
			InitSelectedLevelMissionSpecifics ();
			PlayerPrefs.SetInt (SharedPreferences.upgradeFrom, 0);
			ConfirmStartButtonPressed ();
		} else {
			PlayerPrefs.SetString(SharedPreferences.CurrentScene, "LevelsLayer");
			Canvas mCanvas = GameObject.Find ("Canvas").GetComponent<Canvas>();
			GameObject noLife = Resources.Load<GameObject>("NoLifePopup");
			GameObject noLifeNew = GameObject.Instantiate<GameObject>(noLife);
			noLifeNew.transform.SetParent(mCanvas.gameObject.transform, false);
		}
	}

	void InitSelectedLevelMissionSpecifics() {
		MainGameController.gameTimer = 0f;
		MainGameController.mission = 0;
		StartLevel ();
	}

	/// <summary>
	/// The timer source follows a fixed order: unlimited time first, then the +30 table, then the
	/// base table. levelID must be within the GameData tables.
	/// </summary>
	void StartLevel() {
		if(PlayerPrefs.GetString(SharedPreferences.isUnlimitedTimePurchased) == "true") {
			MainGameController.gameTimer = GameData.UnlimitedTime;
		}
		else if(PlayerPrefs.GetString (SharedPreferences.isTime30Purchased) == "true") {
			MainGameController.gameTimer = GameData.TimePerLevelWith30Update[levelID];
		}
		else {
			MainGameController.gameTimer = GameData.TimePerLevel [levelID];
		}
		
		Debug.Log ("LevelID is: " + levelID);
		
		MainGameController.mission = GameData.levelMissionsRequirement[levelID, 0];
		selectedLevel = levelID;
	}

	public void BackClicked() {
		playButtonSound ();

		Debug.Log ("Back Clicked");
		loadingSplash.SetActive (true);
		PlayerPrefs.SetString (SharedPreferences.SceneToBeLoaded, "RestaurantsLayer");
		Application.LoadLevel ("RestaurantsLayer");
	}

	/// <summary>
	/// This finds the highest level index whose saved value is 0 or more. A missing key reads as 0
	/// and counts as unlocked. For example, values [3,1,0,-1] give levelID 2.
	/// </summary>
	public void NextClicked() {
		playButtonSound ();
		Debug.Log ("Next Clicked");
		int stars = 0;
		for (int i = 0; i < GameData.totalLevels; i++) {
			stars = PlayerPrefs.GetInt (SharedPreferences.restaurantAndLevels[selectedRestaurant, i]);
			if (stars >= 0) {
				levelID = i;
			}
		}
		SelectedLevel (levelID);
	}

	/// <summary>
	/// SelectedLevel also calls this directly, so the click sound plays once more when a level
	/// starts.
	/// </summary>
	public void ConfirmStartButtonPressed() {
		playButtonSound ();
		isLevelSelectionScene = false;
		loadingSplash.SetActive (true);
		SceneManager.LoadScene(selectedRestaurantScene);
	}

	public void ConfirmCrossButtonPressed() {
		playButtonSound ();
		selectLevelPopup.SetActive (true);
	}
	
	/// <summary>
	/// Setting upgradeFrom to 1 marks that the upgrade was opened from this screen; SelectedLevel
	/// resets it to 0.
	/// </summary>
	public void KitchenUpgradesClicked()
	{
		FacebookManager.Instance.FBAnalyticsUpgradeKitchen("Kitchen Upgrade", "Kitchen upgrade button was clicked", PlayerPrefs.GetInt(SharedPreferences.selectedRestaurant), true, string.Empty);
		playButtonSound ();

		selectLevelPopup.SetActive (false);
		upgradeKitchenPopup.SetActive (true);
		PlayerPrefs.SetInt (SharedPreferences.upgradeFrom, 1);
	}

	/// <summary>
	/// The effects volume defaults to 1; a saved 0 means muted, so the sound is skipped.
	/// </summary>
	void playButtonSound() {
		if (PlayerPrefs.GetFloat (SharedPreferences.effectsVolumn, 1.0f) != 0) {
			AS.PlayOneShot (buttonClicked, PlayerPrefs.GetFloat (SharedPreferences.effectsVolumn, 1.0f));
		}
	}
}
