/*
 * Pause controller for gameplay. Start looks up the pause, in-game, score and life-loss panels by
 * name under the assigned Canvas. P, Escape, or a click on an object named PauseBtn toggles
 * between PLAY and PAUSE. Pausing requests a pause ad, saves and then zeroes Time.timeScale, and
 * swaps the in-game UI for the pause UI; CrossPressed puts the panels back and restores the saved
 * scale. The home button switches the popup to a quit confirmation, and QuitPressed either shows
 * the life-loss popup or loads LevelsLayer when unlimited lives are flagged.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
    //============================================
    #region Variables

    //********************
    public static bool soundEnabled, isPaused;
    /// <summary>
    /// Only PauseGame writes this, so it holds the time scale from the most recent pause.
    /// </summary>
    private float savedTimeScale;
    //********************
    public GameObject pausePlane, loadingsplash, quiteText;
	public Canvas canvas;
    //******************** Pop up vars
	GameObject pausePopUp, inGameUI, pauseGameUI, LooseLifePopup;
	GameObject coinsCountLabel, diamondsCountLabel, xpCountLabel;

	public Button quit, cross, home, resume;
    //********************
   private Page currentPage;
    #endregion
    //============================================
    private enum Page
    {
        PLAY,
        PAUSE,
    };
    //============================================
    #region Start, Awake

    /// <summary>
    /// Called when script is being loaded
    /// </summary>
    void Start()
    {
		// Children are found by exact name; the three score labels are the first child of
		// PauseGameUI's first, second and third children, for coins, gems and XP in that order.
		pausePopUp = canvas.transform.Find("PausePopup").gameObject;
		inGameUI = canvas.transform.Find("InGameUI").gameObject;
		pauseGameUI = canvas.transform.Find("PauseGameUI").gameObject;
		loadingsplash = canvas.transform.Find("LoadiungBG").gameObject;
		coinsCountLabel = pauseGameUI.transform.GetChild(0).transform.GetChild(0).gameObject;
		diamondsCountLabel = pauseGameUI.transform.GetChild(1).transform.GetChild(0).gameObject;
		xpCountLabel = pauseGameUI.transform.GetChild(2).transform.GetChild(0).gameObject;
		LooseLifePopup = canvas.transform.Find("LooseLifePopup").gameObject;
    }
    /// <summary>
    /// Called when the game is being loaded before the Start function
    /// </summary>
    void Awake()
    {
        // Static fields and Time.timeScale persist across scene loads, so Awake resets them and
        // each level starts unpaused at normal speed.
        soundEnabled = true;
        isPaused = false;
        Time.timeScale = 1;
    }
    #endregion
    //============================================
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        touchManager();

        // P is read on key-down and Escape on key-up; on the PAUSE page either key resumes through
        // CrossPressed.
        if(Input.GetKeyDown(KeyCode.P) || Input.GetKeyUp(KeyCode.Escape))
        {
            switch(currentPage)
            {
                case Page.PLAY:
                    PauseGame();
					break;
				case Page.PAUSE:
					CrossPressed();
                    break;
                default:
                    currentPage = Page.PLAY;
                    break;
            }
        }
		if (Input.GetKeyDown(KeyCode.R)) {
			Application.LoadLevel(Application.loadedLevelName);
		}
		// Update still runs while timeScale is 0, so the labels refresh every frame, including
		// during a pause.
		UpdateUIScore();
    }
    /// <summary>
    /// Update the game status according to the mouse activity
    /// </summary>
    void touchManager()
    {
        // Uses a 3D physics raycast on mouse release, so the pause button needs a 3D collider and
        // the name PauseBtn; any other hit is ignored.
        if (Input.GetMouseButtonUp(0))
        {
			
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                switch (hit.transform.gameObject.name)
                {
                    case "PauseBtn":
                        switch (currentPage)
                        {
                            case Page.PLAY:
                                PauseGame();
                                break;
                            default:
                                CrossPressed();
                                break;
                        }
                        break;
                }
            }
        }
    }
    //============================================
    #region Pause / Unpause Functions

    /// <summary>
    /// Called when the game is paused
    /// </summary>
    public void PauseGame()
    {
        print("Game in Paused...");
        Debug.Log("--> Calling Show Ads <--");
		AdManager.Instance.ShowAdsAtPause();
        isPaused = true;
        // With timeScale 1, savedTimeScale becomes 1 and time stops; UnPauseGame later writes the
        // 1 back.
        savedTimeScale = Time.timeScale;
        Time.timeScale = 0;
        currentPage = Page.PAUSE;
		inGameUI.SetActive (false);
		pauseGameUI.SetActive (true);

		pausePopUp.SetActive (true);

		UpdateUIScore ();

		// The start-level popup is looked up by name on every pause and hidden.
		canvas.transform.Find ("StartLevel-Popup").gameObject.SetActive (false);

    }

	public void UpdateUIScore () {
		// Update score
		coinsCountLabel.GetComponent<Text>().text = PlayerPrefs.GetInt (SharedPreferences.coinsCount, 0).ToString ();
		diamondsCountLabel.GetComponent<Text>().text = PlayerPrefs.GetInt (SharedPreferences.diamondsCount, 0).ToString ();
		xpCountLabel.GetComponent<Text>().text = PlayerPrefs.GetInt (SharedPreferences.xpCount, 0).ToString ();

	}


    /// <summary>
    /// Called when we need to resume the game
    /// </summary>
    void UnPauseGame()
    {
        print("Unpause");
        isPaused = false;
        Time.timeScale = savedTimeScale;
        currentPage = Page.PLAY;
    }
    public void CrossPressed()
    {
		// If the quit confirmation is showing, its controls are swapped back to home and resume,
		// so the next pause opens on the normal popup.
		if (quit.gameObject.activeInHierarchy) {
			home.gameObject.SetActive (true);
			resume.gameObject.SetActive (true);
			quit.gameObject.SetActive (false);
			cross.gameObject.SetActive (false);
			quiteText.SetActive (false);
		}
		pauseGameUI.SetActive (false);

		pausePopUp.SetActive (false);
		inGameUI.SetActive (true);
        UnPauseGame();
    }

    public void QuitPressed()
    {
		FacebookManager.Instance.FBAnalyticsQuitGame ("Game_Over","Game play is closed from Pause button.", "GameLoose_Return_To_MM");
		// Without the unlimited-life flag, quitting shows LooseLifePopup and time stays frozen.
		// With the flag, the target is saved to SceneToBeLoaded and timeScale is set to 1, so
		// LevelsLayer does not load frozen.
		if (PlayerPrefs.GetString (SharedPreferences.isUnlimitedLifePurchased) != "true") {
			pausePopUp.SetActive (false);
			LooseLifePopup.SetActive (true);

		} else {
			pausePopUp.SetActive (false);
			PlayerPrefs.SetString (SharedPreferences.SceneToBeLoaded, "LevelsLayer");
			loadingsplash.SetActive (true);
			Time.timeScale = 1;
			Application.LoadLevel ("LevelsLayer");
		}
    }

	public void HomeButtonPressed () {
		// timeScale is set to 1 and then back to 0 in the same call, so it ends at 0 and the game
		// stays paused while home and resume are swapped for quit and cross.
		Time.timeScale = 1;

		home.gameObject.SetActive (false);
		resume.gameObject.SetActive (false);
		quit.gameObject.SetActive (true);
		cross.gameObject.SetActive (true);

		quiteText.SetActive (true);
		Time.timeScale = 0;
	}

    #endregion
}
