/*
 * Handles store buttons, purchase restore and rewarded ads. Awake initialises Unity Ads with the
 * ad ID from GameDataUniversalPlugin when the platform supports ads. Buy buttons play a click
 * sound and log the chosen item, while remove-ads and restore go through Purchaser. GetStoreReward
 * saves the requested reward type in PlayerPrefs before showing an ad, and AdCallbackhanler reads
 * it back to grant coins or gems.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class StoreController : MonoBehaviour
{

    /// <summary>
    /// Row picked through SelectedRow, starting at 1, and logged by BuyButtonPressed.
    /// </summary>
    private int selectedInApp;

    public Canvas canvas;

    private GameObject descriptionImage;

    public AudioClip ButtonPressed;

    private AudioSource audioS;

    private void Awake()
    {
        if (Advertisement.isSupported)
            Advertisement.Initialize(GameDataUniversalPlugin.Instance.unityAdID, false);
        else
            Debug.Log("Platform not supported");
    }

    void Start()
    {
        audioS = GetComponent<AudioSource>();
        selectedInApp = 1;
        UpdateUI(selectedInApp);
    }

    void UpdateUI(int inAppID)
    {
    }

    public void SelectedRow(int rowNumber)
    {
        selectedInApp = rowNumber;
        UpdateUI(selectedInApp);
    }

    /// <summary>
    /// Logs the ID passed by the button instead of selectedInApp.
    /// </summary>
    public void BuyButtonClicked(int inAppID)
    {
        playButtonSound();
        Debug.Log("*!*!	SelectedInApp: " + inAppID);
    }

    public void BuyButtonPressed()
    {
        playButtonSound();
        Debug.Log("*!*!	SelectedInApp: " + selectedInApp); ;
    }


    public void BuyRemoveAds()
    {
        playButtonSound();
        Debug.LogError("*!*!	REMOVE ADS ");
        Purchaser.insatnce.BuyItesms(10);
    }

    public void CallRestore()
    {
        playButtonSound();
        Debug.LogError("*!*!	RESTORE PURCHASES CLICKED ");

        // GetString returns an empty string for a missing key, so any value other than the exact
        // string "true" shows the popup.
        if (PlayerPrefs.GetString(SharedPreferences.InappIsPurchases) == "true")
        {
            Purchaser.insatnce.RestorePurchases();
        }
        else
        {
            GameObject _NoRestoreAvailablePopUp = (GameObject)Instantiate(Resources.Load("NoRestoreAvailablePopUp"));
            // Passing false keeps the popup's local layout relative to the canvas instead of its
            // world position.
            _NoRestoreAvailablePopUp.transform.SetParent(FindObjectOfType<Canvas>().transform, false);
            // The restore popup removes itself after 5 seconds.
            Destroy(_NoRestoreAvailablePopUp, 5.0f);
        }

    }

    void playButtonSound()
    {
        // An effects volume of 0 skips the sound. Otherwise the saved volume, default 1, is the
        // PlayOneShot volume scale.
        if (PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1) != 0)
        {
            Debug.LogError("......");
            audioS.PlayOneShot(ButtonPressed, PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1));
        }
    }

    public void GetStoreReward(string RewardType)
    {
        Debug.Log("^^^ CALLING MORE COINS ^^^");
        // The reward type is stored so that the ad callback, which only receives a ShowResult,
        // knows what to grant.
        PlayerPrefs.SetString("StoreReward", RewardType);
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler;
        // Passing null as the placement shows the default ad placement.
        if (Advertisement.IsReady())
        {
            Debug.LogError("- Advertisement.isReady is True "); Advertisement.Show(null, options);
        }
        else
        {
            Debug.LogError("- Advertisement.isReady is FALSE ");
            GameObject _NoAdsPopUp = (GameObject)Instantiate(Resources.Load("NoAdsPopUp"));
            // Unlike the restore popup, this popup is not destroyed on a timer.
            _NoAdsPopUp.transform.SetParent(GameObject.Find("Canvas").transform, false);
        }
    }

    private void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("-- Ad Finished. Rewarding player...");
                // Only a finished ad grants a reward, and only for the types "coin" or "gems". Any
                // other stored value grants nothing.
                if (PlayerPrefs.GetString("StoreReward", string.Empty) == "coin")
                {
                    int _Coins = PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0);
                    // A saved balance of 120 becomes 170.
                    _Coins = _Coins + 50;
                    PlayerPrefs.SetInt(SharedPreferences.coinsCount, _Coins);
                }
                else if (PlayerPrefs.GetString("StoreReward", string.Empty) == "gems")
                {
                    int _Diamonds = PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0);
                    _Diamonds = _Diamonds + 1;
                    PlayerPrefs.SetInt(SharedPreferences.diamondsCount, _Diamonds);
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
