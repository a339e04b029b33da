/*
 * Runs one restaurant level. Awake resets the per-level static state and PlayerPrefs flags, reads
 * upgrade levels from PlayerPrefs to size the ingredient counters and show cookware, then plays
 * the start popup, which in turn starts StartGame. Each frame, Update counts down from gameTimer
 * against Time.timeSinceLevelLoad, seats customers in free seats while canCreateNewCustomer is
 * set, shows coins left at seats, and latches gameIsFinished into a single run of
 * processGameFinish. State is shared through public statics and through PlayerPrefs string flags
 * that this class polls and clears. processGameFinish settles win or loss against mission, saves
 * stars, coins, XP and unlocks, then shows the result popup and an ad or rate prompt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Advertisements;

public class MainGameController : MonoBehaviour
{
    /// <summary>
    /// Hidden by processGameFinish when the level ends, on both the win and the loss path.
    /// </summary>
    public GameObject FreezButton;

    #region TRACK GAME PLAY TIMING
    /// <summary>
    /// Static, so it outlives the scene; Init clears it at the start of each level.
    /// </summary>
    public static List<int> deliveryQueueItemsContent = new List<int>();
    #endregion

    // NEW FOR ACHIEVEMENTS BEGIN
    Text achievementsText;
    /// <summary>
    /// Message text of the achievements popup, rewritten every frame in Update from
    /// CollectableAchievements.
    /// </summary>
    Text achievTextonPopup;
    /// <summary>
    /// Badge count on the in-game achievement button. When AchievementsGotNow is 0 or less, Update
    /// hides this text and its bubble.
    /// </summary>
    Text achievementsBubbleText;
    string achievementsMessage;
    // NEW FOR ACHIEVEMENTS END

    GameObject startLevelPopup;
    /// <summary>
    /// Shows the remaining customer count, which Update reads each frame from the
    /// NoOfRemainingCustomers PlayerPrefs key.
    /// </summary>
    Text NoOfCustomerText;

    /// <summary>
    /// Length of mainIngredientsInfo. Entries 0 and 1 give the servings level of the main dish and
    /// appetizer trays (see SetDishCounters); CheckKitchenUpgrades reads stored entries 2 and 3 as
    /// cookware counts.
    /// </summary>
    int numberOfMainIngredients = 4;
    int numberOfSideOrder = 1;
    /// <summary>
    /// Drink slot count; Init and CheckKitchenUpgrades loop this many times over drinksInfo and
    /// drinksDispenserUpgrades, so both arrays need at least three elements.
    /// </summary>
    int numberOfDrinks = 3;
    /// <summary>
    /// Customer prefabs; createCustomer picks them in turn, keeping the next index in the
    /// "lastCustomer" PlayerPrefs key so the order carries across levels.
    /// </summary>
    public GameObject[] customers;
    public Canvas canvas;
    public Canvas facebookCanvas;
    /// <summary>
    /// Init marks every seat true; createCustomer sets a seat false when it seats someone there.
    /// </summary>
    public bool[] availableSeatForCustomers; // 1->available, 0->occupied
    /// <summary>
    /// Indexed by the same seat number as availableSeatForCustomers; a customer walks to the
    /// position of its seat.
    /// </summary>
    public Vector3[] seatPositions; // locations for customers positions
    /// <summary>
    /// Recomputed every frame in Update from deliveryQueueItems against maxSlotState, so a value
    /// set elsewhere lasts only until the next frame.
    /// </summary>
    public static bool deliveryQueueIsFull;
    /// <summary>
    /// Reset to 0 in Init; this class only reads it afterwards, to decide whether the queue is
    /// full.
    /// </summary>
    public static int deliveryQueueItems;
    /// <summary>
    /// Limits for one ingredient in the current level. MaxCount is the upgrade level read from
    /// PlayerPrefs (1 when none is stored), and CurrentCount starts at 0. As a struct it is copied
    /// on read, so a change must go through the array element itself, e.g.
    /// mainIngredientsInfo[0].CurrentCount++, to stick.
    /// </summary>
    public struct IngredientsInfo
    {
        private bool canCreate;
        private int maxCount;
        private int currentCount;

        public IngredientsInfo(bool _canCreate, int _maxCount, int _currentCount)
        {
            canCreate = _canCreate;
            maxCount = _maxCount;
            currentCount = _currentCount;
        }

        public bool CanCreate { get { return canCreate; } set { canCreate = value; } }
        public int MaxCount { get { return maxCount; } set { maxCount = value; } }
        public int CurrentCount { get { return currentCount; } set { currentCount = value; } }
    };

    /// <summary>
    /// Same shape as IngredientsInfo, kept for side orders; Init fills one entry per side order
    /// from sideOrderMaxCounts.
    /// </summary>
    public struct SideOrderInfo
    {
        private bool canCreate;
        private int maxCount;
        private int currentCount;

        public SideOrderInfo(bool _canCreate, int _maxCount, int _currentCount)
        {
            canCreate = _canCreate;
            maxCount = _maxCount;
            currentCount = _currentCount;
        }

        public bool CanCreate { get { return canCreate; } set { canCreate = value; } }
        public int MaxCount { get { return maxCount; } set { maxCount = value; } }
        public int CurrentCount { get { return currentCount; } set { currentCount = value; } }
    };

    /// <summary>
    /// Static so other scripts can reach it by class name; Init rebuilds it with
    /// numberOfMainIngredients fresh entries on every level load.
    /// </summary>
    public static IngredientsInfo[] mainIngredientsInfo;
    /// <summary>
    /// Rebuilt in Init with numberOfSideOrder entries, after InitSideOrderForEveryLevel has
    /// normalised the stored value of entry 0.
    /// </summary>
    public static SideOrderInfo[] sideOrderInfo;
    /// <summary>
    /// Drink station objects; Init activates each one whose drinksMaxCounts entry for the current
    /// restaurant equals 1.
    /// </summary>
    public GameObject[] drinksInfo;
    public GameObject drinksDispenser;
    /// <summary>
    /// Dispenser materials indexed by drink slot; CheckKitchenUpgrades applies the one for the
    /// highest unlocked slot.
    /// </summary>
    public Material[] drinksDispenserUpgrades;
    /// <summary>
    /// CheckKitchenUpgrades activates the first N entries, where N is the stored cookware count, so
    /// the array must hold at least that many objects.
    /// </summary>
    public GameObject[] kitchenMainDishCookingWare;
    public GameObject[] kitchenEntreeDishCookingWare;
    /// <summary>
    /// Per-cookware window objects, hidden for each unlocked cookware only in restaurants 1 and 3.
    /// </summary>
    public GameObject[] kitchenMainDishCookingWareWindow;
    public GameObject[] kitchenEntreeDishCookingWareWindow;

    string remainingTime;
    /// <summary>
    /// Whole seconds left: the ceiling of gameTimer minus Time.timeSinceLevelLoad, set by
    /// manageClock.
    /// </summary>
    int seconds;
    int minutes;
    /// <summary>
    /// Number of customers in the level, taken from the row count of this level's customersOrder
    /// table.
    /// </summary>
    int totalCustomers;
    /// <summary>
    /// Starts at -1 and createCustomer increments it before assigning it, so the first customer
    /// gets ID 0 and spawning stops once it reaches totalCustomers - 1.
    /// </summary>
    int currentCustomerID;
    GameObject tutorialManager;
    GameObject pauseGameManager;
    GameObject endGamePopup;
    GameObject gameWinPopup;
    public Sprite[] gameWinStar;
    GameObject UpgradeKitchenPopup;
    GameObject inGameUI;
    GameObject pauseGameUI;
    /// <summary>
    /// Seconds reactiveCustomerCreation waits after one spawn before the next customer may be
    /// seated.
    /// </summary>
    int delay;
    /// <summary>
    /// False during a tutorial or right after a spawn; Update seats a new customer only while it is
    /// true.
    /// </summary>
    bool canCreateNewCustomer;
    /// <summary>
    /// Compared with mission for the win and with the star thresholds; on finish it is added to the
    /// player's coin balance.
    /// </summary>
    public static int totalMoneyMade;
    /// <summary>
    /// Shown on the result popups and added to the totalCoinsEarned statistic, separately from
    /// totalMoneyMade.
    /// </summary>
    public static int moneyMade;
    public static int tipEarned;
    public static bool gameIsFinished;
    /// <summary>
    /// Latch checked in Update so processGameFinish starts only once after gameIsFinished turns
    /// true.
    /// </summary>
    bool didAllCustomersCome;
    GameObject[] availableCustomers;
    /// <summary>
    /// Delivery queue capacity, set to 4 in Init; Update flags the queue full when
    /// deliveryQueueItems reaches it.
    /// </summary>
    static int maxSlotState;
    public GameObject moneyText;
    public GameObject missionText;
    public GameObject timeText;
    /// <summary>
    /// Static, and Init does not reset it. The add-time popup, the timer freeze and the tutorial
    /// pause all add seconds to it, which moves the end of the countdown later.
    /// </summary>
    public static float gameTimer = 90f;
    /// <summary>
    /// Money needed to win and to light the first top-bar star; compared with totalMoneyMade.
    /// </summary>
    public static int mission = 75;
    /// <summary>
    /// Guards the game-over counters so processGameFinish increments them at most once per level.
    /// </summary>
    bool gameOverCounterUpdated;
    bool showAdCalledOnce;
    public AudioClip timeEndSfx;
    public AudioClip winSfx;
    public AudioClip loseSfx;
    public AudioClip buttonPressed;

    public GameObject AnimSnow;
    GameObject newCustomer;

    public GameObject Dressings01;
    public GameObject Dressings02;
    public GameObject Dressings03;
    public GameObject SideOrderDish;
    public GameObject AppetizerPart01;
    public GameObject AppetizerPart02;

    public GameObject[] CollectableCoins;
    public GameObject[] RefillBars;
    public GameObject StopTimerBtn;

    /// <summary>
    /// The freeze and buy-gems popups below are found under the canvas by name in Init.
    /// </summary>
    GameObject FreezePatiencePopup;
    GameObject FreezeTimerPopup;
    GameObject BuyGemsPopupForPatience;
    GameObject BuyGemsPopupForTimer;
    /// <summary>
    /// Time.timeScale saved by ShowPopups and restored by the popup close and cross buttons.
    /// </summary>
    float savedTimeScale;
    public GameObject AnimSparkle;
    public GameObject AnimSparkleOpposite;

    public GameObject loadingsplash;

    public Sprite OffStar;
    public Sprite OnStar;
    /// <summary>
    /// Three top-bar star images: ResetTopBarStars sets them all to OffStar at start, and
    /// ManageGuiStars switches them on as thresholds are met.
    /// </summary>
    public GameObject[] TopbarStars;

    float MySavedTime;

    GameObject Girl_Sad;
    GameObject Girl_Happy;

    /// <summary>
    /// Hidden in Awake and shown again by the start popup near the end of its animation.
    /// </summary>
    public GameObject[] AllFoodItems;

    // Use this for initialization
    void Awake()
    {
        // The food stays hidden until the start popup has nearly finished.
        DisableAllFoodItems(true);
        // Cleared each level so processGameFinish offers the rate-or-ad choice once in this level.
        PlayerPrefs.SetString("PopupAlreadyCalled", "false");
        PlayerPrefs.SetString(SharedPreferences.isDishTwoActive, "false");
        // Its code up to the first wait runs at once, before Init; that part needs only canvas,
        // mission and gameTimer.
        StartCoroutine(ShowGameTargetPopUpAtStart());
        // Init must come before SetDishCounters, which reads the mainIngredientsInfo array that
        // Init creates.
        Init();
        SetDishCounters();
        ResetAllRefillBarItems();
        ResetTopBarStars();
        // Starts a coin watcher that repeats every 4.5 seconds for the life of this object.
        StartCoroutine(ShowMsgtoPickCoins());

        // Both tutorial watchers repeat every second and show their tutorial only when the level
        // and the remaining-customer count match.
        StartCoroutine(ShowFreezePatienceTutorial());
        StartCoroutine(ShowStopTimeTutorial());

        // Both clocks start off; FreezeTime and FreezeCustomerPatience enable them only for the
        // length of a freeze.
        GetComponent<TimerClock>().enabled = false;
        GetComponent<FreezeClock>().enabled = false;

    }

    /// <summary>
    /// Plays the level start popup: it fills in the mission and time, then runs the coin and timer
    /// animations in sequence. The waits add up to 4.05 seconds (0.5 + 0.25 + 0.25 + 0.85 + 1 + 0.5
    /// + 0.7), after which the popup is hidden and StartGame begins. Customers cannot appear before
    /// then.
    /// </summary>
    IEnumerator ShowGameTargetPopUpAtStart()
    {
        startLevelPopup = canvas.transform.Find("StartLevel-Popup").gameObject;
        // Copied before the first wait so the label shows the timer as it was when the level
        // loaded.
        float popupTimer = gameTimer;

        // All four animated parts start hidden so they can be switched on one at a time below.
        startLevelPopup.transform.Find("Background").transform.Find("AnimatedCoins").gameObject.SetActive(false);
        startLevelPopup.transform.Find("Background").transform.Find("AnimatedCoins (1)").gameObject.SetActive(false);
        startLevelPopup.transform.Find("Background").transform.Find("AnimatedCoins (2)").gameObject.SetActive(false);
        startLevelPopup.transform.Find("Background").transform.Find("AnimatedTimer").gameObject.SetActive(false);

        Text levelInfo = startLevelPopup.transform.Find("Background").transform.Find("LevelInfo-Label").GetComponent<Text>();
        Text timerInfo = startLevelPopup.transform.Find("Background").transform.Find("Timer-Label").GetComponent<Text>();


        levelInfo.text = mission.ToString();
        // The start popup shows the time the player will actually get: gameTimer already holds the
        // 30-second purchase, and with the unlimited purchase it shows text only.
        if (PlayerPrefs.GetString(SharedPreferences.isUnlimitedTimePurchased) != "true")
        {
            timerInfo.text = popupTimer.ToString();
        }
        else
        {
            timerInfo.text = "Unlimited";
        }

        yield return new WaitForSeconds(0.5f);

        startLevelPopup.transform.Find("Background").transform.Find("AnimatedCoins").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.25f);

        startLevelPopup.transform.Find("Background").transform.Find("AnimatedCoins (1)").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.25f);

        startLevelPopup.transform.Find("Background").transform.Find("AnimatedCoins (2)").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.85f);

        startLevelPopup.transform.Find("Background").transform.Find("AnimatedCoins").gameObject.SetActive(false);
        startLevelPopup.transform.Find("Background").transform.Find("AnimatedCoins (1)").gameObject.SetActive(false);
        startLevelPopup.transform.Find("Background").transform.Find("AnimatedCoins (2)").gameObject.SetActive(false);
        startLevelPopup.transform.Find("Background").transform.Find("AnimatedTimer").gameObject.SetActive(true);

        yield return new WaitForSeconds(1);
        startLevelPopup.transform.Find("Background").transform.Find("AnimatedTimer").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        // Enabling the Animator starts the popup's closing animation, and the food is shown
        // underneath it; the 0.7 second wait lets it play before the popup is hidden.
        startLevelPopup.GetComponent<Animator>().enabled = true;
        DisableAllFoodItems (false);
        yield return new WaitForSeconds(0.7f);

        startLevelPopup.SetActive(false);
        // From here StartGame chooses the tutorial and decides whether customers may come at once.
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Shows each dressing, the side order and the appetizer parts once the selected level index
    /// reaches its GameData unlock level. For example, with an unlock level of 5, indexes 5 and
    /// above show that item. Restaurant 4 never gets the second dressing, and the appetizer parts
    /// share the first dressing's unlock level.
    /// </summary>
    public void EnableDressingsWhenNeeded()
    {
        if (LevelsController.selectedLevel >= GameData.unlockMainDishDressing1AtLevel)
        {
            Dressings01.SetActive(true);
        }

        if (LevelsController.selectedLevel >= GameData.unlockMainDishDressing2AtLevel && MapController.selectedRestaurant!=4)
        {
            Dressings02.SetActive(true);
        }

        if (LevelsController.selectedLevel >= GameData.unlockAppetizerDressingAtLevel)
        {
            Dressings03.SetActive(true);
        }

        if (LevelsController.selectedLevel >= GameData.unlockSideOrderAtLevel)
        {
            SideOrderDish.SetActive(true);
        }

        if (LevelsController.selectedLevel >= GameData.unlockMainDishDressing1AtLevel)
        {
            AppetizerPart01.SetActive(true);
            AppetizerPart02.SetActive(true);
        }
    }



    /// <summary>
    /// For example, with NoOfDishesToAddWhenRefill at 5 and a stored main dish level of 2, both
    /// main trays start with 10 servings. Call only after Init, since it reads mainIngredientsInfo.
    /// </summary>
    public void SetDishCounters()
    {
        // Each tray starts with one refill's worth per servings upgrade level (column 0 main, 1 appetizer).
        DishCounter.SetMainDishPart01(GameData.NoOfDishesToAddWhenRefill * mainIngredientsInfo[0].MaxCount);
        DishCounter.SetMainDishPart02(GameData.NoOfDishesToAddWhenRefill * mainIngredientsInfo[0].MaxCount);
        DishCounter.SetAppetizerPart01(GameData.NoOfDishesToAddWhenRefill * mainIngredientsInfo[1].MaxCount);
        DishCounter.SetAppetizerPart02(GameData.NoOfDishesToAddWhenRefill * mainIngredientsInfo[1].MaxCount);
    }

    /// <summary>
    /// Resets all per-level state, finds the popups and labels by name under the canvas, and builds
    /// the ingredient arrays from the stored upgrades. It then shows the unlocked drinks, cookware
    /// and dressings. The order matters: the side order value is normalised before it is read, and
    /// the first drink is stored as unlocked before the drink loop reads it.
    /// </summary>
    void Init()
    {
        // Caps the frame rate so the per-frame checks in Update run at most 50 times a second.
        Application.targetFrameRate = 50;
        // default deliveryQueue slots
        maxSlotState = 4;
        deliveryQueueIsFull = false;
        deliveryQueueItems = 0;
        deliveryQueueItemsContent.Clear();
        // money
        totalMoneyMade = 0;
        moneyMade = 0;
        tipEarned = 0;
        // game info
        gameIsFinished = false;
        didAllCustomersCome = false;
        // clock
        seconds = 0;
        minutes = 0;
        // gameover counter
        gameOverCounterUpdated = false;
        // showing ad once
        showAdCalledOnce = false;
        // customers
        delay = 5;
        Debug.Log("Customer Speed in this Level is: " + delay);
        canCreateNewCustomer = false;
        // popups
        endGamePopup = canvas.transform.Find("EndGamePopup").gameObject;
        gameWinPopup = canvas.transform.Find("GameWinPopUp").gameObject;
        UpgradeKitchenPopup = canvas.transform.Find("UpgradeKitchenPopup").gameObject;
        inGameUI = canvas.transform.Find("InGameUI").gameObject;
        pauseGameUI = canvas.transform.Find("PauseGameUI").gameObject;
        // GameObject.Find only returns active objects, so PauseManager must be active when the
        // level loads.
        pauseGameManager = GameObject.Find("PauseManager");

        FreezePatiencePopup = canvas.transform.Find("FreezePatiencePopup").gameObject;
        FreezeTimerPopup = canvas.transform.Find("FreezeTimerPopup").gameObject;
        BuyGemsPopupForPatience = canvas.transform.Find("BuyGemsPopupForPatience").gameObject;
        BuyGemsPopupForTimer = canvas.transform.Find("BuyGemsPopupForTimer").gameObject;

        // NEW FOR ACHIEVS START
        achievementsText = canvas.transform.Find("InGameUI").transform.Find("AchievementBackground").transform.Find("Achievement-Label").gameObject.GetComponent<Text>();
        achievTextonPopup = canvas.gameObject.transform.Find("AchievementsPopup").transform.Find("Message").gameObject.GetComponent<Text>();
        achievementsBubbleText = canvas.transform.Find("InGameUI").transform.Find("AchievementBackground").transform.Find("Text").gameObject.GetComponent<Text>();
        // NEW FOR ACHIEVS END

        NoOfCustomerText = canvas.transform.Find("InGameUI").transform.Find("CustomersBackground").transform.Find("Label").gameObject.GetComponent<Text>();
        NoOfCustomerText.text = GetTotalCustomersForCurrentLevel().ToString();
        // Update shows this value every frame, and the tutorial watchers compare it with 3 and 7.
        PlayerPrefs.SetInt(SharedPreferences.NoOfRemainingCustomers, GetTotalCustomersForCurrentLevel());

        Girl_Sad = canvas.transform.Find("SadGirl").gameObject;
        Girl_Happy = canvas.transform.Find("HappyGirl").gameObject;

        // customers seats
        for (int i = 0; i < availableSeatForCustomers.Length; i++)
        {
            availableSeatForCustomers[i] = true;
        }
        // customer counter
        totalCustomers = GetTotalCustomersForCurrentLevel();
        Debug.Log("totalCustomers for level" + LevelsController.selectedLevel + " = " + totalCustomers);
        currentCustomerID = -1; // Note, -1 is the first index
        // orders counters
        mainIngredientsInfo = new IngredientsInfo[numberOfMainIngredients];
        for (int i = 0; i < numberOfMainIngredients; i++)
        {
            // MaxCount falls back to 1 when no upgrade is stored for this restaurant and slot.
            mainIngredientsInfo[i] = new IngredientsInfo() { CanCreate = true, MaxCount = PlayerPrefs.GetInt(SharedPreferences.mainIngredientsMaxCounts[MapController.selectedRestaurant, i], 1), CurrentCount = 0 };
        }

        // Runs first so the loop below reads the side order value after a stored 0 has become 1.
        InitSideOrderForEveryLevel();
        sideOrderInfo = new SideOrderInfo[numberOfSideOrder];
        for (int i = 0; i < numberOfSideOrder; i++)
        {
            sideOrderInfo[i] = new SideOrderInfo() { CanCreate = true, MaxCount = PlayerPrefs.GetInt(SharedPreferences.sideOrderMaxCounts[MapController.selectedRestaurant, i], 1), CurrentCount = 0 };
        }
        // Init First Drink

        InitFirstDrinkForEveryLevel();

        // Only slots stored as exactly 1 are shown; slot 0 always passes because of the call
        // above.
        for (int i = 0; i < numberOfDrinks; i++)
        {
            if (PlayerPrefs.GetInt(SharedPreferences.drinksMaxCounts[MapController.selectedRestaurant, i], 0) == 1)
            {
                drinksInfo[i].SetActive(true);
            }
        }

        CheckKitchenUpgrades();
        EnableDressingsWhenNeeded();

        // Marking every seat's coins as collected lets createCustomer use each seat at the start,
        // because it seats a customer only where this flag is "true".
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetString(SharedPreferences.isCoinsCollected[i], "true");
        }

        // Below the unlock level the freeze-time button stays visible but cannot be pressed.
        if (LevelsController.selectedLevel < GameData.EnableFreezeTimeButtonAtLevel)
        {
            StopTimerBtn.GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// GetLength(0) is the first dimension of this level's two-dimensional order table, i.e. one
    /// row per customer.
    /// </summary>
    int GetTotalCustomersForCurrentLevel()
    {
        return GameData.customersOrder[LevelsController.selectedLevel].GetLength(0);
    }

    /// <summary>
    /// A stored value below 2 (including 0 or a missing key) becomes 1, and values of 2 and above
    /// are kept; e.g. 0 becomes 1 and 3 stays 3.
    /// </summary>
    private void InitSideOrderForEveryLevel()
    {
        if (PlayerPrefs.GetInt(SharedPreferences.sideOrderMaxCounts[MapController.selectedRestaurant, 0], 1) < 2)
        {
            PlayerPrefs.SetInt(SharedPreferences.sideOrderMaxCounts[MapController.selectedRestaurant, 0], 1);
        }
    }

    /// <summary>
    /// Writes the first drink as unlocked on every level load, so at least one drink station is
    /// always shown.
    /// </summary>
    private void InitFirstDrinkForEveryLevel()
    {
        PlayerPrefs.SetInt(SharedPreferences.drinksMaxCounts[MapController.selectedRestaurant, 0], 1);
    }

    /// <summary>
    /// Activates the first N main and entree cookware objects, where N is the stored count (default
    /// 1), and hides their windows in restaurants 1 and 3. The dispenser loop overwrites the
    /// material for each unlocked slot, so the highest unlocked slot wins; e.g. slots 0 and 1
    /// unlocked gives material 1.
    /// </summary>
    public void CheckKitchenUpgrades()
    {
        // Entries 2 and 3 of the main ingredient upgrades hold the main and entree cookware
        // counts.
        int mainDishNoOfUnlockedCookware = PlayerPrefs.GetInt(SharedPreferences.mainIngredientsMaxCounts[MapController.selectedRestaurant, 2], 1);
        int entreeDishNoOfUnlockedCookware = PlayerPrefs.GetInt(SharedPreferences.mainIngredientsMaxCounts[MapController.selectedRestaurant, 3], 1);

        for (int i = 0; i < mainDishNoOfUnlockedCookware; i++)
        {
            kitchenMainDishCookingWare[i].SetActive(true);

            if (MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3)
            {
                kitchenMainDishCookingWareWindow[i].SetActive(false);
            }
        }

        Debug.Log("Unlocked Entree Dish Kitchenware: " + entreeDishNoOfUnlockedCookware);
        for (int i = 0; i < entreeDishNoOfUnlockedCookware; i++)
        {
            kitchenEntreeDishCookingWare[i].SetActive(true);
            if (MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3)
            {
                kitchenEntreeDishCookingWareWindow[i].SetActive(false);
            }
        }

        for (int i = 0; i < numberOfDrinks; i++)
        {
            if (PlayerPrefs.GetInt(SharedPreferences.drinksMaxCounts[MapController.selectedRestaurant, i], 0) == 1)
            {
                drinksDispenser.GetComponent<Renderer>().material = drinksDispenserUpgrades[i];
            }
        }
    }

    /// <summary>
    /// Sets the sound scene for the restaurant, waits 0.6 seconds, then runs the first matching
    /// tutorial in the chain below. If a tutorial starts, canCreateNewCustomer stays false, so no
    /// customer arrives until AllowCustomerCreation sets it. Otherwise customers may come at once.
    /// The served-check loop starts either way.
    /// </summary>
    IEnumerator StartGame()
    {
        // A restaurant index outside 0 to 4 leaves the sound scene unchanged.
        switch (MapController.selectedRestaurant)
        {
            case 0:
                AudioController.currentSoundScene = AudioController.CurrentSoundScene.Restaurant1;
                break;
            case 1:
                AudioController.currentSoundScene = AudioController.CurrentSoundScene.Restaurant2;
                break;
            case 2:
                AudioController.currentSoundScene = AudioController.CurrentSoundScene.Restaurant3;
                break;
            case 3:
                AudioController.currentSoundScene = AudioController.CurrentSoundScene.Restaurant4;
                break;

            case 4:
                AudioController.currentSoundScene = AudioController.CurrentSoundScene.Restaurant5;
                break;
        }
        Debug.Log("LevelCotroller.SelectedLevel: " + LevelsController.selectedLevel);
        Debug.Log("Unlock Side Order at Level: " + GameData.unlockSideOrderAtLevel);
        Debug.Log("TutorialCompleted: " + PlayerPrefs.GetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 2]));
        yield return new WaitForSeconds(0.6f);
        
        // Only restaurant indexes 0 to 4 enter the tutorial chain; any other index lets customers
        // come at once.
        if (MapController.selectedRestaurant == 0
            || MapController.selectedRestaurant == 1
            || MapController.selectedRestaurant == 2
            || MapController.selectedRestaurant ==3
            || MapController.selectedRestaurant == 4)
        {
            Debug.LogError("TUTORIAL CHECK");
            // The basic tutorial runs only on level index 0, and only until its completion flag
            // for this restaurant is set.
            if (LevelsController.selectedLevel == 0 && PlayerPrefs.GetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 0], 0) == 0)
            {
                Debug.Log("run basic tutorial on first level");
                // Adds 30 seconds to gameTimer and marks the timer as stopped while the tutorial
                // plays.
                PauseTimeDuringTutorial();
                tutorialManager = GameObject.Find("TutorialManager");
                // Restaurants 0, 2 and 4 use the cooking tutorial controller, and 1 and 3 use the
                // baking one, each with its own step IDs.
                if (MapController.selectedRestaurant == 0 ||
                    MapController.selectedRestaurant == 2 ||
                    MapController.selectedRestaurant == 4)
                {
                    // While this flag is "true", the level screen and upgrade buttons do nothing
                    // and processGameFinish skips the rate or ad prompt. processGameFinish sets it
                    // back to "false".
                    PlayerPrefs.SetString("UGTutorialEnabled", "true");
                    tutorialManager.GetComponent<TutorialControllerCook>().stepID = 1;
                    tutorialManager.GetComponent<TutorialControllerCook>().ShowTutorialWithID(TutorialControllerCook.TutorialType.Tut_Basic);
                }
                else if (MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3)
                {
                    PlayerPrefs.SetString("UGTutorialEnabled", "true");
                    tutorialManager.GetComponent<TutorialControllerBake>().stepID = 1;
                    tutorialManager.GetComponent<TutorialControllerBake>().ShowTutorialWithID(TutorialControllerBake.TutorialType.Tut_Basic);
                }
            }
            else if (LevelsController.selectedLevel == GameData.unlockMainDishDressing1AtLevel && PlayerPrefs.GetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 1], 0) == 0)
            {
                Debug.Log("run dressing1 tutorial");
                tutorialManager = GameObject.Find("TutorialManager");

                if (MapController.selectedRestaurant == 0 ||
                    MapController.selectedRestaurant == 2 ||
                    MapController.selectedRestaurant == 4)
                {
                    tutorialManager.GetComponent<TutorialControllerCook>().stepID = 13;
                    tutorialManager.GetComponent<TutorialControllerCook>().ShowTutorialWithID(TutorialControllerCook.TutorialType.Tut_Basic);
                }
                else if (MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3)
                {
                    tutorialManager.GetComponent<TutorialControllerBake>().stepID = 21;
                    tutorialManager.GetComponent<TutorialControllerBake>().ShowTutorialWithID(TutorialControllerBake.TutorialType.Tut_Basic);
                }
            }
            else if (LevelsController.selectedLevel == GameData.unlockMainDishDressing2AtLevel && MapController.selectedRestaurant != 4 && PlayerPrefs.GetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 3], 0) == 0)
            {
                Debug.Log("run dressing2 tutorial");
                tutorialManager = GameObject.Find("TutorialManager");

                if (MapController.selectedRestaurant == 0 ||
                    MapController.selectedRestaurant == 2 ||
                    MapController.selectedRestaurant == 4)
                {
                    tutorialManager.GetComponent<TutorialControllerCook>().stepID = 14;
                    tutorialManager.GetComponent<TutorialControllerCook>().ShowTutorialWithID(TutorialControllerCook.TutorialType.Tut_Basic);
                }
                else if (MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3)
                {
                    tutorialManager.GetComponent<TutorialControllerBake>().stepID = 22;
                    tutorialManager.GetComponent<TutorialControllerBake>().ShowTutorialWithID(TutorialControllerBake.TutorialType.Tut_Basic);
                }
            }
            else if (LevelsController.selectedLevel == GameData.unlockAppetizerDressingAtLevel && PlayerPrefs.GetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 4], 0) == 0)
            {
                Debug.Log("run dressing3 tutorial");
                tutorialManager = GameObject.Find("TutorialManager");

                if (MapController.selectedRestaurant == 0 ||
                    MapController.selectedRestaurant == 2 ||
                    MapController.selectedRestaurant == 4)
                {
                    tutorialManager.GetComponent<TutorialControllerCook>().stepID = 15;
                    tutorialManager.GetComponent<TutorialControllerCook>().ShowTutorialWithID(TutorialControllerCook.TutorialType.Tut_Basic);
                }
                else if (MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3)
                {
                    tutorialManager.GetComponent<TutorialControllerBake>().stepID = 23;
                    tutorialManager.GetComponent<TutorialControllerBake>().ShowTutorialWithID(TutorialControllerBake.TutorialType.Tut_Basic);
                }
            }
            else if (LevelsController.selectedLevel == GameData.unlockSideOrderAtLevel
                && PlayerPrefs.GetString(SharedPreferences.SideOrderTut[MapController.selectedRestaurant],"false") != "true")
            {
                Debug.LogError("run sideOrder tutorial");
                tutorialManager = GameObject.Find("TutorialManager");

                if (MapController.selectedRestaurant == 0 ||
                    MapController.selectedRestaurant == 2 ||
                    MapController.selectedRestaurant == 4)
                {
                    tutorialManager.GetComponent<TutorialControllerCook>().stepID = 16;
                    tutorialManager.GetComponent<TutorialControllerCook>().ShowTutorialWithID(TutorialControllerCook.TutorialType.Tut_Basic);
                }
                else if (MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3)
                {
                    tutorialManager.GetComponent<TutorialControllerBake>().stepID = 24;
                    tutorialManager.GetComponent<TutorialControllerBake>().ShowTutorialWithID(TutorialControllerBake.TutorialType.Tut_Basic);
                }

            }
            else
            {
                canCreateNewCustomer = true;
            }
        }
        else { canCreateNewCustomer = true; }

        // The served check starts only after the tutorial choice, so a level cannot end during the
        // start popup.
        StartCoroutine(CheckIfAllCustomersServed());

        Debug.Log("Side Order Tut: " + PlayerPrefs.GetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 2], 0));
    }

    /// <summary>
    /// Lifts the block that StartGame leaves in place while a tutorial runs.
    /// </summary>
    void AllowCustomerCreation()
    {
        canCreateNewCustomer = true;
    }

    void Update()
    {
        // This starts a new coroutine every frame. Each one checks the ad-reward flag on the next
        // frame, also while a popup holds time at 0, and the first check that sees the flag
        // clears it, so the reward is granted once.
        StartCoroutine(RewardGemsAfterAd());

        // Rebuilt every frame from PlayerPrefs so the popup always shows the current count.
        achievementsMessage = "You have done your " + PlayerPrefs.GetInt(SharedPreferences.CollectableAchievements) + " Achievements. Go and share with your Firneds.";

        // 22 matches the number of achievement flags counted in checkWhichAchievementAvailable.
        achievementsText.text = PlayerPrefs.GetInt(SharedPreferences.totalAchievementsGot, 0).ToString() + " / 22";
        achievTextonPopup.text = achievementsMessage;
        if (PlayerPrefs.GetInt(SharedPreferences.AchievementsGotNow) > 0)
        {
            achievementsBubbleText.text = PlayerPrefs.GetInt(SharedPreferences.AchievementsGotNow).ToString();
        }
        else
        {
            // Nothing in this class reactivates the text or bubble, so once hidden they stay
            // hidden for the rest of the level.
            canvas.transform.Find("InGameUI").transform.Find("AchievementBackground").transform.Find("Text").gameObject.SetActive(false);
            canvas.transform.Find("InGameUI").transform.Find("AchievementBackground").transform.Find("bubble").gameObject.SetActive(false);
        }

        NoOfCustomerText.text = PlayerPrefs.GetInt(SharedPreferences.NoOfRemainingCustomers, 0).ToString();


        // Rings the bell when 1 to 10 whole seconds are left. For example, with gameTimer at 90,
        // the ceiling at 80.4 seconds is 10, so the bell starts. The AudioSource's enabled state
        // serves as the latch, so Play is called once.
        if (Mathf.CeilToInt(MainGameController.gameTimer - Time.timeSinceLevelLoad) <= 10 && Mathf.CeilToInt(MainGameController.gameTimer - Time.timeSinceLevelLoad) > 0)
        {
            if (GameObject.Find("TimeEndBell").GetComponent<AudioSource>().enabled == false)
            {
                GameObject.Find("TimeEndBell").GetComponent<AudioSource>().enabled = true;
                GameObject.Find("TimeEndBell").GetComponent<AudioSource>().Play();
            }
        }

        // Stops the bell once the ceiling reaches exactly 0.
        if (Mathf.CeilToInt(MainGameController.gameTimer - Time.timeSinceLevelLoad) == 0)
        {
            Debug.Log("BELLSTOP");
            if (GameObject.Find("TimeEndBell").GetComponent<AudioSource>().enabled == true)
            {
                GameObject.Find("TimeEndBell").GetComponent<AudioSource>().enabled = false;
                GameObject.Find("TimeEndBell").GetComponent<AudioSource>().Stop();
            }
        }

        if (deliveryQueueItems >= maxSlotState)
        {
            deliveryQueueIsFull = true;
        }
        else
        {
            deliveryQueueIsFull = false;
        }
        // Clock, labels and stars stop updating once the level is finished, so they keep their
        // final values.
        if (!gameIsFinished)
        {
            manageClock();
            manageGuiTexts();
            ManageGuiStars();
        }

        // didAllCustomersCome is the latch that makes processGameFinish start only once.
        if (gameIsFinished && !didAllCustomersCome)
        {
            didAllCustomersCome = true;
            StartCoroutine(processGameFinish());
        }
        // ALLOW NEXT CUSTOMER TO COME
        if (canCreateNewCustomer && !gameIsFinished && monitorAvailableSeats() != 0 && currentCustomerID < totalCustomers - 1)
        {
            createCustomer(freeSeatIndex[UnityEngine.Random.Range(0, freeSeatIndex.Count)]);
        }
        // Runs on every frame, even after the level finishes.
        ShowCoinsWhenCustomerLeft();
    }

    /// <summary>
    /// Shows the coins of at most one leaving seat per frame, lowest seat first, and clears that
    /// seat's flag. Other seats with the flag set are handled on the following frames.
    /// </summary>
    public void ShowCoinsWhenCustomerLeft()
    {
        if (PlayerPrefs.GetString(SharedPreferences.isCustomerLeaving[0]) == "true")
        {
            PlayerPrefs.SetString(SharedPreferences.isCustomerLeaving[0], "false");
            CollectableCoins[0].SetActive(true);
            GameObject.Find("PickCoins").gameObject.transform.Find("Coins00").gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetString(SharedPreferences.isCustomerLeaving[1]) == "true")
        {
            PlayerPrefs.SetString(SharedPreferences.isCustomerLeaving[1], "false");
            CollectableCoins[1].SetActive(true);
            GameObject.Find("PickCoins").gameObject.transform.Find("Coins01").gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetString(SharedPreferences.isCustomerLeaving[2]) == "true")
        {
            PlayerPrefs.SetString(SharedPreferences.isCustomerLeaving[2], "false");
            CollectableCoins[2].SetActive(true);
            GameObject.Find("PickCoins").gameObject.transform.Find("Coins02").gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetString(SharedPreferences.isCustomerLeaving[3]) == "true")
        {
            PlayerPrefs.SetString(SharedPreferences.isCustomerLeaving[3], "false");
            CollectableCoins[3].SetActive(true);
            GameObject.Find("PickCoins").gameObject.transform.Find("Coins03").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Every 4.5 seconds, any coin still showing is scheduled for removal 2.1 seconds later.
    /// Removal marks that seat's coins as collected, which lets createCustomer use the seat again.
    /// Waits use scaled time, so they stall while Time.timeScale is 0.
    /// </summary>
    IEnumerator ShowMsgtoPickCoins()
    {
        yield return new WaitForSeconds(4.5f);

        if (CollectableCoins[0].activeSelf)
        {
            StartCoroutine(RemoveCoinsIfUserDontPick(1));
        }
        if (CollectableCoins[1].activeSelf)
        {
            StartCoroutine(RemoveCoinsIfUserDontPick(2));
        }
        if (CollectableCoins[2].activeSelf)
        {
            StartCoroutine(RemoveCoinsIfUserDontPick(3));
        }
        if (CollectableCoins[3].activeSelf)
        {
            StartCoroutine(RemoveCoinsIfUserDontPick(4));
        }

        // Starting a fresh copy repeats the check every 4.5 seconds for as long as this object
        // lives.
        StopCoroutine(ShowMsgtoPickCoins());
        StartCoroutine(ShowMsgtoPickCoins());
    }

    /// <summary>
    /// The id is the seat index plus one, 1 to 4, and any other id only waits. After 2.1 seconds it
    /// marks the seat's coins as collected, spawns a sparkle and hides both coin objects. Seats 0
    /// and 1 use AnimSparkle offset 3 units on x, and seats 2 and 3 use AnimSparkleOpposite with no
    /// x offset and a different rotation.
    /// </summary>
    IEnumerator RemoveCoinsIfUserDontPick(int id)
    {
        yield return new WaitForSeconds(0.1f);

        if (id == 1)
        {
            yield return new WaitForSeconds(2f);
            PlayerPrefs.SetString(SharedPreferences.isCoinsCollected[0], "true");
            Instantiate(AnimSparkle, CollectableCoins[0].gameObject.transform.position + new Vector3(3f, 1.33f, -0.8f), Quaternion.Euler(270, 180, 0));
            CollectableCoins[0].SetActive(false);
            GameObject.Find("PickCoins").gameObject.transform.Find("Coins00").gameObject.SetActive(false);

        }
        else if (id == 2)
        {
            yield return new WaitForSeconds(2f);
            PlayerPrefs.SetString(SharedPreferences.isCoinsCollected[1], "true");
            Instantiate(AnimSparkle, CollectableCoins[1].gameObject.transform.position + new Vector3(3f, 1.33f, -0.8f), Quaternion.Euler(270, 180, 0));
            CollectableCoins[1].SetActive(false);
            GameObject.Find("PickCoins").gameObject.transform.Find("Coins01").gameObject.SetActive(false);
        }
        else if (id == 3)
        {
            yield return new WaitForSeconds(2f);
            PlayerPrefs.SetString(SharedPreferences.isCoinsCollected[2], "true");
            Instantiate(AnimSparkleOpposite, CollectableCoins[2].gameObject.transform.position + new Vector3(0f, 1.33f, -0.8f), Quaternion.Euler(270, 270, 0));
            CollectableCoins[2].SetActive(false);
            GameObject.Find("PickCoins").gameObject.transform.Find("Coins02").gameObject.SetActive(false);
        }
        else if (id == 4)
        {
            yield return new WaitForSeconds(2f);
            PlayerPrefs.SetString(SharedPreferences.isCoinsCollected[3], "true");
            Instantiate(AnimSparkleOpposite, CollectableCoins[3].gameObject.transform.position + new Vector3(0f, 1.33f, -0.8f), Quaternion.Euler(270, 270, 0));
            CollectableCoins[3].SetActive(false);
            GameObject.Find("PickCoins").gameObject.transform.Find("Coins03").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every 2 seconds, ends the level when no object tagged "customer" remains and the last
    /// customer ID has been used. For example, with 8 customers this needs currentCustomerID to be
    /// 7. It keeps looping after that; further true writes are harmless, since Update's latch
    /// starts the finish once.
    /// </summary>
    IEnumerator CheckIfAllCustomersServed()
    {
        yield return new WaitForSeconds(2);
        availableCustomers = GameObject.FindGameObjectsWithTag("customer");
        if (availableCustomers.Length <= 0 && currentCustomerID >= totalCustomers - 1)
        {
            Debug.Log("All Customers Served");
            gameIsFinished = true;
        }

        // Restarting itself turns the single check into a loop that runs every 2 seconds.
        StartCoroutine(CheckIfAllCustomersServed());
    }

    /// <summary>
    /// Seats a customer only if the seat's coins flag is "true"; otherwise it returns,
    /// canCreateNewCustomer stays true, and Update tries again on the next frame. On success it
    /// blocks spawning for delay seconds, picks a prefab in turn, marks the seat taken and
    /// instantiates the customer at a start point. It then gives the customer its seat, destination
    /// and ID.
    /// </summary>
    void createCustomer(int _seatIndex)
    {

        if (PlayerPrefs.GetString(SharedPreferences.isCoinsCollected[_seatIndex]) == "true")
        {
            // Clearing the flag keeps this seat from being reused until the coins are picked up or
            // expire.
            PlayerPrefs.SetString(SharedPreferences.isCoinsCollected[_seatIndex], "false");
            canCreateNewCustomer = false;
            StartCoroutine(reactiveCustomerCreation());
            // This random pick stands only when the stored index is above the prefab count; the
            // branches below replace it otherwise.
            GameObject customer = customers[UnityEngine.Random.Range(0, customers.Length)];

            // Cycles through the prefabs in order. For example, with 3 prefabs a stored 1 picks
            // prefab 1 and stores 2, and a stored 3 wraps to prefab 0 and stores 1.
            int customerPrefabIndex = PlayerPrefs.GetInt("lastCustomer", 0);
            if (customerPrefabIndex < customers.Length)
            {
                customer = customers[customerPrefabIndex];
                customerPrefabIndex++;
                PlayerPrefs.SetInt("lastCustomer", customerPrefabIndex);
            }
            else if (customerPrefabIndex == customers.Length)
            {
                customerPrefabIndex = 0;
                customer = customers[customerPrefabIndex];
                customerPrefabIndex++;
                PlayerPrefs.SetInt("lastCustomer", customerPrefabIndex);
            }

            Vector3 customerDestination = seatPositions[_seatIndex];
            availableSeatForCustomers[_seatIndex] = false;
            // Every customer starts at the same x and y; the z differs by 0.05 per seat.
            int startXValue = -11;

            if (_seatIndex == 0)
            {
                newCustomer = Instantiate(customer, new Vector3(startXValue, 0.5f, 0.2f), Quaternion.Euler(0, 180, 0)) as GameObject;
            }
            else if (_seatIndex == 1)
            {
                newCustomer = Instantiate(customer, new Vector3(startXValue, 0.5f, 0.25f), Quaternion.Euler(0, 180, 0)) as GameObject;
            }
            else if (_seatIndex == 2)
            {
                newCustomer = Instantiate(customer, new Vector3(startXValue, 0.5f, 0.3f), Quaternion.Euler(0, 180, 0)) as GameObject;
            }
            else if (_seatIndex == 3)
            {
                newCustomer = Instantiate(customer, new Vector3(startXValue, 0.5f, 0.35f), Quaternion.Euler(0, 180, 0)) as GameObject;
            }
            // Incremented before assignment, so the first customer gets ID 0.
            currentCustomerID++;
            newCustomer.GetComponent<CustomerController>().mySeat = _seatIndex;
            newCustomer.GetComponent<CustomerController>().destination = customerDestination;
            newCustomer.GetComponent<CustomerController>().customerID = currentCustomerID;
            // Sent after seat, destination and ID are set, so the customer's order setup can use
            // them.
            newCustomer.SendMessage("SetCustomerOrder");
        }
 
    }

    IEnumerator reactiveCustomerCreation()
    {
        yield return new WaitForSeconds(delay);
        canCreateNewCustomer = true;
    }

    /// <summary>
    /// Rebuilt by every call to monitorAvailableSeats; Update reads it right after that call.
    /// </summary>
    List<int> freeSeatIndex = new List<int>();

    /// <summary>
    /// Collects the indexes of free seats into freeSeatIndex and returns -1 when any seat is free
    /// or 0 when none is. Update only tests the result against 0.
    /// </summary>
    int monitorAvailableSeats()
    {
        freeSeatIndex = new List<int>();
        for (int i = 0; i < availableSeatForCustomers.Length; i++)
        {
            if (availableSeatForCustomers[i])
            { // == true
                freeSeatIndex.Add(i);
            }
        }

        if (freeSeatIndex.Count > 0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// For example, with 40 earned and a mission of 75 the money label reads "$40/$75". The time
    /// label shows "Freezed" while isTimerStopped is "true".
    /// </summary>
    void manageGuiTexts()
    {
        moneyText.GetComponent<UnityEngine.UI.Text>().text = "$" + totalMoneyMade.ToString() + "/$" + mission.ToString();

        if (PlayerPrefs.GetString(SharedPreferences.isTimerStopped) != "true")
        {
            timeText.GetComponent<UnityEngine.UI.Text>().text = remainingTime;
        }
        else
        {
            timeText.GetComponent<UnityEngine.UI.Text>().text = "Freezed";
        }
    }

    /// <summary>
    /// Star 1 needs mission, and stars 2 and 3 need columns 1 and 2 of this level's
    /// levelMissionsRequirement row. Stars are only ever switched on here; ResetTopBarStars turns
    /// them off at the start.
    /// </summary>
    void ManageGuiStars()
    {
        int missionRequirment1 = mission;
        int missionRequirment2 = GameData.levelMissionsRequirement[LevelsController.selectedLevel, 1];
        int missionRequirment3 = GameData.levelMissionsRequirement[LevelsController.selectedLevel, 2];

        if (totalMoneyMade >= missionRequirment1)
        {
            TopbarStars[0].GetComponent<Image>().sprite = OnStar;
        }

        if (totalMoneyMade >= missionRequirment2)
        {
            TopbarStars[1].GetComponent<Image>().sprite = OnStar;
        }

        if (totalMoneyMade >= missionRequirment3)
        {
            TopbarStars[2].GetComponent<Image>().sprite = OnStar;
        }
    }

    /// <summary>
    /// With gameTimer at 90, the ceiling is 2 at 88.3 seconds and 1 at 89.2 seconds, so the end is
    /// decided one second before zero. Below the mission, time stops and the add-time popup opens;
    /// otherwise the level ends. This repeats on every frame that the value is 1.
    /// </summary>
    void manageClock()
    {
        seconds = Mathf.CeilToInt(gameTimer - Time.timeSinceLevelLoad);
        if (seconds == 1)
        {
            if (totalMoneyMade < mission)
            {
                Time.timeScale = 0;
                canvas.gameObject.transform.Find("AddTime-Popup").gameObject.SetActive(true);
            }
            else
            {
                // Update's latch starts processGameFinish, once.
                gameIsFinished = true;
            }
        }

        remainingTime = (seconds).ToString();
    }

    /// <summary>
    /// A button name starting with "AddTime" costs 2 diamonds for 30 more seconds. For example, 5
    /// diamonds become 3 and gameTimer goes from 90 to 120, leaving about 31 seconds. Without 2
    /// diamonds the store opens and time stays stopped. Any other button name resumes time and ends
    /// the level.
    /// </summary>
    public void OnAddTimePopupButtons(string BtnName)
    {
        if (BtnName.StartsWith("AddTime"))
        {
            if (PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0) >= 2)
            {
                int diamondsCount = PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0);
                diamondsCount -= 2;
                PlayerPrefs.SetInt(SharedPreferences.diamondsCount, diamondsCount);
                gameTimer += 30;
                Time.timeScale = 1f;
                canvas.gameObject.transform.Find("AddTime-Popup").gameObject.SetActive(false);
            }
            else
            {
                canvas.gameObject.transform.Find("DiamondStore").gameObject.SetActive(true);
            }
        }
        else
        {
            Time.timeScale = 1f;
            canvas.gameObject.transform.Find("AddTime-Popup").gameObject.SetActive(false);
            gameIsFinished = true;
        }
    }

    /// <summary>
    /// Uses PlayOneShot so overlapping effects do not cut each other off.
    /// </summary>
    void playSfx(AudioClip _sfx)
    {
        GetComponent<AudioSource>().PlayOneShot(_sfx);
    }

    /// <summary>
    /// Ends the level once. A win first plays the win sound and snow for 3.5 seconds. Both paths
    /// update the counters, show the matching result popup and send remaining customers away. A win
    /// then saves stars, coins, XP and unlocks, while a loss spends a life and saves only coins and
    /// totals. Finally it chooses between the rate prompt and an ad, and may start the kitchen
    /// upgrade tutorial.
    /// </summary>
    IEnumerator processGameFinish()
    {

        if (totalMoneyMade >= mission)
        {
            Debug.Log("Game Win Animation Starts");
            playSfx(winSfx);
            AnimSnow.SetActive(true);
            yield return new WaitForSeconds(3.5f);
        }

        // Hides all four refill bars so none can be used behind the result popup.
        for (int i = 0; i < 4; i++)
        {
            RefillBars[i].SetActive(false);
        }

        // Read before the guarded increment, then written back below, so each level adds at most
        // one to each counter.
        int gameOverCounter = PlayerPrefs.GetInt(SharedPreferences.gameOverCounter, 0);
        int gameOverCounterSo = PlayerPrefs.GetInt(SharedPreferences.gameOverCounterSO, 0);
        int AdsPopupCounter = PlayerPrefs.GetInt(SharedPreferences.newRemoveAdsCounter, 0);

        // The guard keeps the game-over counters from growing twice in the same level.
        if (!gameOverCounterUpdated)
        {
            gameOverCounter++;
            gameOverCounterSo++;
            gameOverCounterUpdated = true;
        }
        // Sets "forAchievements" for later use and clears the count, so the next level's badge
        // starts from 0.
        if (PlayerPrefs.GetInt(SharedPreferences.AchievementsGotNow) > 0)
        {
            PlayerPrefs.SetString("forAchievements", "true");
            PlayerPrefs.SetInt(SharedPreferences.AchievementsGotNow, 0);
        }
        PlayerPrefs.SetInt(SharedPreferences.gameOverCounter, gameOverCounter);
        PlayerPrefs.SetInt(SharedPreferences.gameOverCounterSO, gameOverCounterSo);
        playSfx(timeEndSfx);

        StopCoroutine(CheckIfAllCustomersServed());
        yield return new WaitForSeconds(1.5f);
        inGameUI.SetActive(false);
        Text GameEndTextMoney;
        Text GameEndTextGem;

        if (totalMoneyMade >= mission)
        {
            GameEndTextMoney = gameWinPopup.transform.Find("Background").transform.Find("Money").gameObject.transform.GetChild(0).gameObject.GetComponent<Text>();
            GameEndTextGem = gameWinPopup.transform.Find("Background").transform.Find("Gem").gameObject.transform.GetChild(0).gameObject.GetComponent<Text>();

            Debug.LogError("GameFinished");
            FreezButton.SetActive(false);
            facebookCanvas.gameObject.SetActive(true);
            gameWinPopup.SetActive(true);
            int levelNum = PlayerPrefs.GetInt(SharedPreferences.selectedLevel);
            gameWinPopup.transform.GetChild(0).Find("LevelLable").GetComponent<Text>().text = (levelNum).ToString();
            // Stored level number 3 also loads the special offer popup from Resources onto the
            // canvas.
            if (levelNum == 3)
            {
                GameObject go = Instantiate(Resources.Load<GameObject>("SpecialOfferPopUp")) as GameObject;
                go.transform.SetParent(canvas.transform, false);
            }
            StartCoroutine(ShowHappyGirlAtGameWin());
            FacebookManager.Instance.FBAnalyticsQuitGame("Game_Over", "Congrass! You won the Game.", "GameWin");
        }
        else
        {
            GameEndTextMoney = endGamePopup.transform.Find("Background").transform.Find("Money").gameObject.transform.GetChild(0).gameObject.GetComponent<Text>();
            GameEndTextGem = endGamePopup.transform.Find("Background").transform.Find("Gem").gameObject.transform.GetChild(0).gameObject.GetComponent<Text>();
            Debug.LogError("GameFinished");
            FreezButton.SetActive(false);
            facebookCanvas.gameObject.SetActive(true);
            endGamePopup.SetActive(true);
            Girl_Sad.SetActive(true);
            int levelNum = PlayerPrefs.GetInt(SharedPreferences.selectedLevel);
            endGamePopup.transform.GetChild(0).Find("LevelLable").GetComponent<Text>().text = (levelNum).ToString();
            if (levelNum == 3)
            {
                GameObject go = Instantiate(Resources.Load<GameObject>("SpecialOfferPopUp")) as GameObject;
                go.transform.SetParent(canvas.transform, false);
            }
            // Only a loss spends a life.
            InitScript.Instance.SpendLife(1);
            FacebookManager.Instance.FBAnalyticsQuitGame("Game_Over", "Better Luck Next time.", "Game Loose");

        }
        pauseGameUI.SetActive(true);
        Debug.Log("game is finished");

        // Every customer still in the scene is told to leave, so none stays after the result
        // shows.
        GameObject[] customersInScene = GameObject.FindGameObjectsWithTag("customer");
        if (customersInScene.Length > 0)
        {
            foreach (GameObject customer in customersInScene) { customer.GetComponent<CustomerController>().leave(); }
        }

        if (totalMoneyMade >= mission)
        {
            Debug.Log("We beat the mission :))))");
            playSfx(winSfx);

            GameEndTextMoney.text = "$" + moneyMade.ToString();
            GameEndTextGem.text = 0.ToString();

            #region LEVELS AND PERFORMANCE

            // Stored star state for this restaurant and level, read before it may be raised below.
            int missionCompletedLevelState = PlayerPrefs.GetInt(SharedPreferences.restaurantAndLevels[MapController.selectedRestaurant, LevelsController.selectedLevel]);
            // Same table as ManageGuiStars: column 2 is the three-star threshold and column 1 the
            // two-star one.
            int missionRequirment2 = GameData.levelMissionsRequirement[LevelsController.selectedLevel, 2];
            int missionRequirment1 = GameData.levelMissionsRequirement[LevelsController.selectedLevel, 1];
            int newTotalCoinsEarned = PlayerPrefs.GetInt(SharedPreferences.totalCoinsEarned, 0);
            newTotalCoinsEarned += moneyMade;
            PlayerPrefs.SetInt(SharedPreferences.totalCoinsEarned, newTotalCoinsEarned);
            Debug.LogError("***TOTAL COINS EARNED***\t" + newTotalCoinsEarned);

            int newTotalTipsEarned = PlayerPrefs.GetInt(SharedPreferences.totalTipEarned, 0);
            newTotalTipsEarned += tipEarned;
            PlayerPrefs.SetInt(SharedPreferences.totalTipEarned, newTotalTipsEarned);
            Debug.LogError("***TOTAL TIPS EARNED***\t" + newTotalTipsEarned);

            // For example, with thresholds of 120 and 160 and 130 earned, the popup shows
            // gameWinStar[1]; with 170 it shows gameWinStar[2].
            if (totalMoneyMade >= missionRequirment2)
            {
                gameWinPopup.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = gameWinStar[2];
            }
            else if (totalMoneyMade >= missionRequirment1 && totalMoneyMade < missionRequirment2)
            {
                gameWinPopup.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = gameWinStar[1];
            }
            else
            {
                gameWinPopup.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = gameWinStar[0];
            }

            // PERFORMANCE: save the stars earned for this level
            if (totalMoneyMade >= missionRequirment2 && missionCompletedLevelState <= 3)
            {
                PlayerPrefs.SetInt(SharedPreferences.restaurantAndLevels[MapController.selectedRestaurant, LevelsController.selectedLevel], 3);
                GameEndTextMoney.text = "$" + moneyMade.ToString();
                GameEndTextGem.text = 1.ToString();
                // Written before diamondsCount is read again below, so the XP bonus is added on
                // top of this diamond.
                PlayerPrefs.SetInt(SharedPreferences.diamondsCount, PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0) + 1);
            }
            else if (totalMoneyMade >= missionRequirment1 && missionCompletedLevelState <= 2)
            {
                PlayerPrefs.SetInt(SharedPreferences.restaurantAndLevels[MapController.selectedRestaurant, LevelsController.selectedLevel], 2);
                GameEndTextMoney.text = "$" + moneyMade.ToString();
                GameEndTextGem.text = 0.ToString();
            }
            else if (missionCompletedLevelState <= 1)
            {
                PlayerPrefs.SetInt(SharedPreferences.restaurantAndLevels[MapController.selectedRestaurant, LevelsController.selectedLevel], 1);
                GameEndTextMoney.text = "$" + moneyMade.ToString();
                GameEndTextGem.text = 0.ToString();
            }
            FacebookManager.Instance.FBAnalyticsWorlsAndLevels("Level_Finished", "this is telling us what level player has player and finished it with sucess", MapController.selectedRestaurant, LevelsController.selectedLevel + 1);
            int totalCoinsPlayer = PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0);
            int totalXPPoints = PlayerPrefs.GetInt(SharedPreferences.xpCount, 0);
            int totalDiamonds = PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0);

            // The coin balance gets totalMoneyMade, while the statistics above use moneyMade.
            totalCoinsPlayer += totalMoneyMade;

            #region Update Restaurant Xp
            int totalRestaurantxp = PlayerPrefs.GetInt(SharedPreferences.individualRestaurantsXp[MapController.selectedRestaurant], 0);
            totalRestaurantxp += 10;

            PlayerPrefs.SetInt(SharedPreferences.individualRestaurantsXp[MapController.selectedRestaurant], totalRestaurantxp);
            #endregion

            // Each win adds 10 XP, and reaching a multiple of 100 adds 5 diamonds; e.g. 90 becomes
            // 100 and pays the bonus.
            totalXPPoints += 10;
            if (totalXPPoints % 100 == 0)
            {
                totalDiamonds += 5;

            }
            PlayerPrefs.SetInt(SharedPreferences.coinsCount, totalCoinsPlayer);
            PlayerPrefs.SetInt(SharedPreferences.xpCount, totalXPPoints);
            PlayerPrefs.SetInt(SharedPreferences.diamondsCount, totalDiamonds);
            // PERFORMANCE: unlock the new level state, when the current mission was completed
            int futureLevelNum = LevelsController.selectedLevel + 1;
            // A state of -1 means locked; it becomes 0, unlocked with no stars. Any other state is
            // left as it is.
            int futureLevelState = PlayerPrefs.GetInt(SharedPreferences.restaurantAndLevels[MapController.selectedRestaurant, futureLevelNum]);
            if (futureLevelState == -1)
            {
                PlayerPrefs.SetInt(SharedPreferences.restaurantAndLevels[MapController.selectedRestaurant, futureLevelNum], 0);
            }
            #endregion
            // The fallback depends on canRate: with "NO" and nothing stored it is 3. Winning level
            // index 29 in that restaurant then stores 4, unlocking the next restaurant.
            int latestRestroUnlocked = 3;
            if (PlayerPrefs.GetString(SharedPreferences.canRate) == "YES")
            {
                latestRestroUnlocked = PlayerPrefs.GetInt(SharedPreferences.latestUnlockedRestaurant, 4);
            }
            else if (PlayerPrefs.GetString(SharedPreferences.canRate) == "NO")
            {
                latestRestroUnlocked = PlayerPrefs.GetInt(SharedPreferences.latestUnlockedRestaurant, 3);
            }

            if (LevelsController.selectedLevel == 29 && MapController.selectedRestaurant == latestRestroUnlocked)
            {
                PlayerPrefs.SetInt(SharedPreferences.latestUnlockedRestaurant, latestRestroUnlocked + 1);
            }
            #region FacebookPopup
            // The level number is shown 1-based in the share title.
            PlayerPrefs.SetString("title", "Hey! I've Just Completed the Level # " + (LevelsController.selectedLevel + 1) + " of Restaurant " + PlayerPrefs.GetString(SharedPreferences.restaurantName[MapController.selectedRestaurant]));
            Debug.LogError("* " + PlayerPrefs.GetString("title"));
            PlayerPrefs.SetString(SharedPreferences.AchievementsMessageFB, "I have completed " + PlayerPrefs.GetInt(SharedPreferences.totalAchievementsGot) + " Achievements in " + PlayerPrefs.GetString(SharedPreferences.GameTitle));
            #endregion
            AdManager.Instance.ShowAdsAtGameEnd();
        }
        else
        {
            Debug.Log("better luck next time :((((");
            playSfx(loseSfx);
            GameEndTextMoney.text = "$" + moneyMade.ToString();
            GameEndTextGem.text = 0.ToString();
            #region LEVELS AND PERFORMANCE
            int totalCoinsPlayer = PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0);
            totalCoinsPlayer += totalMoneyMade;
            PlayerPrefs.SetInt(SharedPreferences.coinsCount, totalCoinsPlayer);
            int newTotalCoinsEarned = PlayerPrefs.GetInt(SharedPreferences.totalCoinsEarned, 0);
            newTotalCoinsEarned += moneyMade;
            PlayerPrefs.SetInt(SharedPreferences.totalCoinsEarned, newTotalCoinsEarned);
            Debug.Log("***TOTAL COINS EARNED***\t" + newTotalCoinsEarned);

            int newTotalTipsEarned = PlayerPrefs.GetInt(SharedPreferences.totalTipEarned, 0);
            newTotalTipsEarned += tipEarned;
            PlayerPrefs.SetInt(SharedPreferences.totalTipEarned, newTotalTipsEarned);
            Debug.Log("***TOTAL TIPS EARNED***\t" + newTotalTipsEarned);
            #endregion
        }

        // Tells PauseManager to refresh its score display after the totals have been saved.
        pauseGameManager.SendMessage("UpdateUIScore");

        #region Show Rate Us Popup
        // If the player pressed No on the rate prompt, the interval comes from alertcounterafterno
        // instead of rateCounter.
        int comparableCount = 0;
        if (PlayerPrefs.GetString(SharedPreferences.RateUsNoPressed) == "true")
        {
            comparableCount = PlayerPrefs.GetInt(SharedPreferences.alertcounterafterno);
        }
        else
        {
            comparableCount = PlayerPrefs.GetInt(SharedPreferences.rateCounter);
        }
        Debug.Log("Comparable Cunter for RateUs: " + comparableCount);
        Debug.Log("AdsPopup Counter is: " + AdsPopupCounter);
        Debug.Log("GameOverCounter is: " + gameOverCounter);
        // PopupAlreadyCalled, cleared in Awake, limits the rate-or-ad choice to once per level;
        // any later pass only shows the ad.
        if (PlayerPrefs.GetString("PopupAlreadyCalled") != "true")
        {
            PlayerPrefs.SetString("PopupAlreadyCalled", "true");
            if (PlayerPrefs.GetString(SharedPreferences.canRate) == "YES" && PlayerPrefs.GetString("UGTutorialEnabled") != "true")
            {
                // The interval is used as a divisor, so it must be nonzero. For example, with an
                // interval of 3, game-over counts 3, 6 and 9 show the rate prompt if the game is
                // not yet rated.
                if (gameOverCounter % comparableCount == 0 && PlayerPrefs.GetString(SharedPreferences.rateUs) != "true")
                {
                    Debug.Log("Inside RateUS Popup Counter");

                    // This local canvas is looked up by name and hides the field of the same name
                    // inside this block.
                    Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
                    GameObject popUp = Resources.Load<GameObject>("SBR_PopUp");
                    GameObject rateUsPopup = Instantiate(popUp);
                    rateUsPopup.transform.SetParent(canvas.gameObject.transform, false);
                }
                else
                {
                    AdManager.Instance.ShowAdsAtGameEnd();
                }
            }
            else if (PlayerPrefs.GetString("UGTutorialEnabled") != "true")
            {
                AdManager.Instance.ShowAdsAtGameEnd();
            }
        }
        else
        {
            AdManager.Instance.ShowAdsAtGameEnd();
        }
        #endregion

        // Both tutorial flags are reset so the level screen and upgrade buttons work again.
        PlayerPrefs.SetString("UGTutorialEnabled", "false");
        PlayerPrefs.SetString("kitchenUGTut", "false");
        // On the set level, once per restaurant, the player gets 1000 coins and the kitchen
        // upgrade tutorial starts.
        if (LevelsController.selectedLevel == GameData.RunKitchenUpgradeTutorialAtLevel && PlayerPrefs.GetString(SharedPreferences.KitchUpgradeTut[MapController.selectedRestaurant]) != "true")
        {
            int coins = PlayerPrefs.GetInt(SharedPreferences.coinsCount);
            coins += 1000;
            PlayerPrefs.SetInt(SharedPreferences.coinsCount, coins);
            GameObject.Find("Tutorial-KitchenUpgrade").gameObject.GetComponent<TutorialKitchenUpgrade>().startUGTutorial();
            PlayerPrefs.SetString("kitchenUGTut", "true");
            PlayerPrefs.SetString(SharedPreferences.KitchUpgradeTut[MapController.selectedRestaurant], "true");
        }
    }
    /// <summary>
    /// Waits 0.1 seconds of scaled time, then asks the ad manager for the pause ad.
    /// </summary>
    IEnumerator showAdsAfterDelay()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.LogError("NOW SHOW ADS");
        AdManager.Instance.ShowAdsAtPause();
    }
    /// <summary>
    /// Does nothing while the upgrade tutorial flag is "true". SceneToBeLoaded is stored before the
    /// splash is shown and the level screen loads.
    /// </summary>
    public void TakeBackToLevelScreen()
    {
        if (PlayerPrefs.GetString("UGTutorialEnabled", "false") != "true")
        {
            Debug.Log("TakeBackToLevelScreen");
            PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "LevelsLayer");
            loadingsplash.SetActive(true);
            Application.LoadLevel("LevelsLayer");
        }
    }
    /// <summary>
    /// Opens the upgrade popup over the result, unless the upgrade tutorial flag is "true". It
    /// stores 0 for a loss popup and 1 for a win popup so CrossClicked can restore the right one.
    /// If neither popup is active, the stored value from before is kept.
    /// </summary>
    public void UpgradeClicked()
    {
        if (PlayerPrefs.GetString("UGTutorialEnabled", "false") != "true")
        {
            FacebookManager.Instance.FBAnalyticsUpgradeKitchen("Kitchen Upgrade", "Kitchen upgrade button was clicked", PlayerPrefs.GetInt(SharedPreferences.selectedRestaurant), true, string.Empty);
            Debug.Log("Upgrade Clicked");
            if (endGamePopup.activeInHierarchy)
            {
                Debug.LogError("-> Upgrade from GameOver");
                PlayerPrefs.SetInt("UpgradeClicked", 0);
                Girl_Sad.SetActive(false);
            }
            else if (gameWinPopup.activeInHierarchy)
            {
                PlayerPrefs.SetInt("UpgradeClicked", 1);
                Girl_Happy.SetActive(false);
            }
            UpgradeKitchenPopup.SetActive(true);
        }
    }

    /// <summary>
    /// Same as UpgradeClicked but skips the tutorial guard and also hides the result popup.
    /// </summary>
    public void UpgradeClickedFromKitchenUGTutorial()
    {

        Debug.Log("UpgradeClickedFromKitchenUGTutorial");
        if (endGamePopup.activeInHierarchy)
        {
            Debug.LogError("-> Upgrade from GameOver");
            PlayerPrefs.SetInt("UpgradeClicked", 0);
            endGamePopup.SetActive(false);
            Girl_Sad.SetActive(false);
        }
        else if (gameWinPopup.activeInHierarchy)
        {
            PlayerPrefs.SetInt("UpgradeClicked", 1);
            gameWinPopup.SetActive(false);
            Girl_Happy.SetActive(false);
        }
        UpgradeKitchenPopup.SetActive(true);

    }

    /// <summary>
    /// Closes the upgrade popup and reopens the result popup recorded by UpgradeClicked, along with
    /// its sad or happy girl.
    /// </summary>
    public void CrossClicked()
    {
        Debug.Log("Cross Clicked");
        UpgradeKitchenPopup.SetActive(false);

        if (PlayerPrefs.GetInt("UpgradeClicked") == 0)
        {

            endGamePopup.SetActive(true);
            Girl_Sad.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("UpgradeClicked") == 1)
        {
            gameWinPopup.SetActive(true);
            StartCoroutine(ShowHappyGirlAtGameWin());
        }
    }

    public void SBRButtonAction(int id)
    {

    }

    /// <summary>
    /// Counts how many of the 22 achievement flags read "canGet" and stores the count in
    /// AchievementsGotNow. Update shows that count on the badge, and processGameFinish clears it.
    /// </summary>
    public void checkWhichAchievementAvailable()
    {
        Debug.Log("***CheckIfAchievementAvailable***");
        // The count starts at 0, so with no achievement ready the stored value is 0.
        int count = 0;
        if (PlayerPrefs.GetString(SharedPreferences.A_10Customer, string.Empty) == "canGet")
        {
            count++;
        }

        if (PlayerPrefs.GetString(SharedPreferences.A_100Customer, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Customer, string.Empty) == "canGet")
        {
            count++;
        }

        if (PlayerPrefs.GetString(SharedPreferences.A_10000Customer, string.Empty) == "canGet")
        {
            count++;
        }

        if (PlayerPrefs.GetString(SharedPreferences.A_10Drinks, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_100Drinks, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Drinks, string.Empty) == "canGet")
        {
            count++;
        }

        if (PlayerPrefs.GetString(SharedPreferences.A_10Dishes, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_100Dishes, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_500Dishes, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Dishes, string.Empty) == "canGet")
        {
            count++;
        }

        if (PlayerPrefs.GetString(SharedPreferences.A_100Coins, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Coins, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_10000Coins, string.Empty) == "canGet")
        {
            count++;
        }

        if (PlayerPrefs.GetString(SharedPreferences.A_100Tips, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_500Tips, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_1000Tips, string.Empty) == "canGet")
        {
            count++;
        }

        if (PlayerPrefs.GetString(SharedPreferences.A_1LoseCust, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_10LoseCust, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_50LoseCust, string.Empty) == "canGet")
        {
            count++;
        }

        if (PlayerPrefs.GetString(SharedPreferences.A_10BurntDishes, string.Empty) == "canGet")
        {
            count++;
        }
        if (PlayerPrefs.GetString(SharedPreferences.A_50BurntDishes, string.Empty) == "canGet")
        {
            count++;
        }
        PlayerPrefs.SetInt(SharedPreferences.AchievementsGotNow, count);
    }

    /// <summary>
    /// Opens the first child of the achievements canvas and logs the press to analytics.
    /// </summary>
    public void onAchievementButtonInsideRestaurants() // NEW achievements start
    {
        GameObject.Find("Achievements-Canvas").gameObject.transform.GetChild(0).gameObject.SetActive(true);
        FacebookManager.Instance.FBAnalyticsAchievementButton("Achievements", "Achievement Button Pressed.");
    }

    /// <summary>
    /// Closes the in-level achievements popup before opening the achievements canvas.
    /// </summary>
    public void openAchievements()
    {
        canvas.gameObject.transform.Find("AchievementsPopup").gameObject.SetActive(false);
        GameObject.Find("Achievements-Canvas").gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }
    // NEW achievements end

    #region Refills and freezes

    public void ResetAllRefillBarItems()
    {
        // Called from Awake, so refill, gem-refill, empty-dish and freeze flags left from a
        // previous level all start as "false".
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetString(SharedPreferences.isRefillBarActive[i], "false");
            PlayerPrefs.SetString(SharedPreferences.RefillWithGems[i], "false");
        }

        PlayerPrefs.SetString(SharedPreferences.isDish01Empty, "false");
        PlayerPrefs.SetString(SharedPreferences.isDish02Empty, "false");
        PlayerPrefs.SetString(SharedPreferences.isDish03Empty, "false");
        PlayerPrefs.SetString(SharedPreferences.isDish04Empty, "false");

        PlayerPrefs.SetString(SharedPreferences.isPatienceFreezed, "false");
        PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "false");
    }

    /// <summary>
    /// Indexes 0 to 2, so TopbarStars needs at least three elements.
    /// </summary>
    public void ResetTopBarStars()
    {
        for(int i = 0; i < 3; i++)
        {
            TopbarStars[i].GetComponent<Image>().sprite = OffStar;
        }
        
    }

    /// <summary>
    /// With enough gems it closes the popup, which restores time, and deducts the cost. It then
    /// sets isPatienceFreezed, enables FreezeClock and schedules the unfreeze after
    /// NoOfSecondsToFreezeCustomerPatience seconds. Without enough gems it swaps to the buy-gems
    /// popup, and time stays stopped.
    /// </summary>
    public void FreezeCustomerPatience()
    {
        
        int gemsInHand = PlayerPrefs.GetInt(SharedPreferences.diamondsCount);
        if (gemsInHand >= GameData.NoOfGemsRequiredToFreezePatience)
        {
            // Closing first restores Time.timeScale, so the scaled wait in
            // UnFreezeCustomerPatience can run.
            OnPopupCloseButtons(1);
            gemsInHand -= GameData.NoOfGemsRequiredToFreezePatience;
            PlayerPrefs.SetInt(SharedPreferences.diamondsCount, gemsInHand);
            PlayerPrefs.SetString(SharedPreferences.isPatienceFreezed, "true");
            Debug.Log("Patience Freeeeze Pressed.");
            GetComponent<FreezeClock>().enabled = true;
            StartCoroutine(UnFreezeCustomerPatience());
        }
        else
        {
            FreezePatiencePopup.SetActive(false);
            BuyGemsPopupForPatience.SetActive(true);
        }
    }

    /// <summary>
    /// Clears the freeze flag and turns FreezeClock off after the paid duration.
    /// </summary>
    IEnumerator UnFreezeCustomerPatience()
    {
        yield return new WaitForSeconds(GameData.NoOfSecondsToFreezeCustomerPatience);
        Debug.Log("Patience UnFREEZED.");
        PlayerPrefs.SetString(SharedPreferences.isPatienceFreezed, "false");
        this.GetComponent<FreezeClock>().enabled = false;
    }


    /// <summary>
    /// Adds the freeze length to gameTimer, so the countdown ends that many seconds later. The
    /// label reads "Freezed" until UnFreezeTimer clears the flag. For example, a 10 second freeze
    /// bought with 40 seconds left means 50 seconds when it ends. Without enough gems it swaps to
    /// the buy-gems popup.
    /// </summary>
    public void FreezeTime()
    {
        int gemsInHand = PlayerPrefs.GetInt(SharedPreferences.diamondsCount);
        if (gemsInHand >= GameData.NoOfGemsRequiredToStopTimer)
        {
            OnPopupCloseButtons(2);

            gemsInHand -= GameData.NoOfGemsRequiredToStopTimer;
            PlayerPrefs.SetInt(SharedPreferences.diamondsCount, gemsInHand);

            MainGameController.gameTimer += GameData.NoOfSecondsToStopGameTimer;
            PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "true");
            GetComponent<TimerClock>().enabled = true;
            StartCoroutine(UnFreezeTimer());
        }
        else
        {
            FreezeTimerPopup.SetActive(false);
            BuyGemsPopupForTimer.SetActive(true);
        }
    }

    /// <summary>
    /// Waits exactly as long as the seconds added to gameTimer, then clears the stopped flag and
    /// the TimerClock.
    /// </summary>
    IEnumerator UnFreezeTimer()
    {
        yield return new WaitForSeconds(GameData.NoOfSecondsToStopGameTimer);
        PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "false");
        this.GetComponent<TimerClock>().enabled = false;
    }

    /// <summary>
    /// Adds 30 seconds so the tutorial does not eat into play time. No coroutine clears
    /// isTimerStopped here, so the label reads "Freezed" until the flag is set back to "false".
    /// </summary>
    public void PauseTimeDuringTutorial()
    {
        MainGameController.gameTimer += 30;
        PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "true");

    }

    /// <summary>
    /// Expects ShowPopups to have run first, since savedTimeScale is only set there. id 1 closes
    /// the patience popup and id 2 the timer popup.
    /// </summary>
    public void OnPopupCloseButtons(int id)
    {
        Time.timeScale = savedTimeScale;
        if (id == 1)
        {
            FreezePatiencePopup.SetActive(false);
        }
        else if (id == 2)
        {
            FreezeTimerPopup.SetActive(false);
        }
    }

    /// <summary>
    /// Saves the current time scale before stopping time, so closing the popup returns to the speed
    /// that was running.
    /// </summary>
    public void ShowPopups(int id)
    {
        savedTimeScale = Time.timeScale;
        Time.timeScale = 0;

        if (id == 1)
        {
            FreezePatiencePopup.SetActive(true);
        }
        else if (id == 2)
        {
            FreezeTimerPopup.SetActive(true);
        }
    }

    /// <summary>
    /// "Cross" restores time and closes the popup, and "Buy" opens the diamond store with time
    /// still stopped. "Ad" marks the reward as a freeze and requests the ad; RewardGemsAfterAd pays
    /// out once isFreezeAdFinished reads "true".
    /// </summary>
    public void ButtonsForPatienceGemsPopup(string btnName)
    {
        if (btnName.StartsWith("Cross"))
        {
            Time.timeScale = savedTimeScale;
            BuyGemsPopupForPatience.SetActive(false);
        }
        else if (btnName.StartsWith("Buy"))
        {
            canvas.gameObject.transform.Find("DiamondStore").gameObject.SetActive(true);
        }
        else if (btnName.StartsWith("Ad"))
        {
            PlayerPrefs.SetString("Reward", "Freeze");
            AdManager.Instance.MoreCoins();
        }
    }

    /// <summary>
    /// Same buttons as the patience version, acting on the timer's buy-gems popup.
    /// </summary>
    public void ButtonsForTimerGemsPopup(string btnName)
    {
        if (btnName.StartsWith("Cross"))
        {
            Time.timeScale = savedTimeScale;
            BuyGemsPopupForTimer.SetActive(false);
        }
        else if (btnName.StartsWith("Buy"))
        {
            canvas.gameObject.transform.Find("DiamondStore").gameObject.SetActive(true);
        }
        else if (btnName.StartsWith("Ad"))
        {
            PlayerPrefs.SetString("Reward", "Freeze");
            AdManager.Instance.MoreCoins();
        }
    }

    /// <summary>
    /// Credits exactly the freeze cost and then calls the freeze, which deducts it again. For
    /// example, with a cost of 3 and 1 diamond, the balance goes to 4 and back to 1 while the
    /// freeze applies.
    /// </summary>
    IEnumerator RewardGemsAfterAd()
    {
        yield return null;
        // Completing the ad pays the gems of the freeze for whichever buy-gems popup is still
        // open, and applies it. The timer popup takes priority if both are open.
        if (PlayerPrefs.GetString(SharedPreferences.isFreezeAdFinished) == "true")
        {
            PlayerPrefs.SetString(SharedPreferences.isFreezeAdFinished, "false");
            if (BuyGemsPopupForTimer.activeInHierarchy)
            {
                Debug.Log("Timer Popup Activated Now.");
                BuyGemsPopupForTimer.SetActive(false);
                PlayerPrefs.SetInt(SharedPreferences.diamondsCount, PlayerPrefs.GetInt(SharedPreferences.diamondsCount) + GameData.NoOfGemsRequiredToStopTimer);
                FreezeTime();
            }
            else if(BuyGemsPopupForPatience.activeInHierarchy)
            {
                Debug.Log("Patience Popup Activated Now.");
                BuyGemsPopupForPatience.SetActive(false);
                PlayerPrefs.SetInt(SharedPreferences.diamondsCount, PlayerPrefs.GetInt(SharedPreferences.diamondsCount) + GameData.NoOfGemsRequiredToFreezePatience);
                FreezeCustomerPatience();
            }
        }
    }

    /// <summary>
    /// Every second, while the time-freeze tutorial is not done, it checks for the unlock level
    /// with exactly 3 remaining customers. When both match, it shows the stop-timer tutorial of the
    /// cook or bake controller for this restaurant.
    /// </summary>
    IEnumerator ShowStopTimeTutorial()
    {
        yield return new WaitForSeconds(1f);
        if (PlayerPrefs.GetString(SharedPreferences.isTimeFreezeTutorialCompleted, "false") != "true" &&
            LevelsController.selectedLevel == GameData.EnableFreezeTimeButtonAtLevel && 
            PlayerPrefs.GetInt(SharedPreferences.NoOfRemainingCustomers) == 3 && 
            PlayerPrefs.GetString("StopTimeCompleted") != "true")
        {


            tutorialManager = GameObject.Find("TutorialManager");
            if (MapController.selectedRestaurant == 0 ||
                MapController.selectedRestaurant == 2 ||
                MapController.selectedRestaurant == 4)
            {
                tutorialManager.GetComponent<TutorialControllerCook>().ShowStopTimerTut();
            }
            else if (MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3)
            {
                tutorialManager.GetComponent<TutorialControllerBake>().ShowStopTimerTut();
            }

        }
        // Starting a fresh copy repeats the check every second for as long as this object lives.
        StopCoroutine(ShowStopTimeTutorial());
        StartCoroutine(ShowStopTimeTutorial());
    }

    /// <summary>
    /// Same polling as ShowStopTimeTutorial, but for the patience freeze: it needs its own unlock
    /// level and exactly 7 remaining customers.
    /// </summary>
    IEnumerator ShowFreezePatienceTutorial()
    {
        yield return new WaitForSeconds(1f);
        if (PlayerPrefs.GetString(SharedPreferences.isPatienceFreezeTutorialCompleted, "false") != "true" &&
            LevelsController.selectedLevel == GameData.EnableFreezePatienceTutAtLevel && 
            PlayerPrefs.GetInt(SharedPreferences.NoOfRemainingCustomers) == 7 && 
            PlayerPrefs.GetString("FreezePatienceCompleted") != "true")
        {
            tutorialManager = GameObject.Find("TutorialManager");
            if (MapController.selectedRestaurant == 0 ||
                MapController.selectedRestaurant == 2 ||
                MapController.selectedRestaurant == 4)
            {
                tutorialManager.GetComponent<TutorialControllerCook>().ShowPatienceTut();
            }
            else if (MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3)
            {
                tutorialManager.GetComponent<TutorialControllerBake>().ShowPatienceTut();
            }

        }
        StopCoroutine(ShowFreezePatienceTutorial());
        StartCoroutine(ShowFreezePatienceTutorial());
    }

    /// <summary>
    /// The 0.25 second delay lets the win popup appear before the happy girl is shown.
    /// </summary>
    IEnumerator ShowHappyGirlAtGameWin()
    {
        yield return new WaitForSeconds(0.25f);
        Girl_Happy.SetActive(true);
    }

    /// <summary>
    /// The argument is inverted: true hides every food item and false shows them.
    /// </summary>
    void DisableAllFoodItems(bool value)
    {
        bool switchBool = !value;

        for(int i = 0; i < AllFoodItems.Length; i++)
        {
            AllFoodItems[i].SetActive(switchBool);
        }
    }

    /// <summary>
    /// Stores the target scene, shows the loading splash and loads the start scene. Unlike
    /// TakeBackToLevelScreen, it has no tutorial guard.
    /// </summary>
    public void OnHomeButtonClick()
    {
        PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "GameStartLayer");
        Debug.Log("Homebutton click on game over");
        loadingsplash.SetActive(true);
        Application.LoadLevel("GameStartLayer");
    }
    #endregion

}
