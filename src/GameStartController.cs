/*
 * Drives the title screen. On launch it logs a first-install event, resets per-session tutorial
 * flags, and uses PlayerPrefs counters and flags to decide which popups to show: a login prompt, a
 * rate prompt and a configurable promotion. Buttons play a click through playButtonSound before
 * acting, and PlayGameButton loads the restaurant selection scene after a short delay. Nearly all
 * state lives in PlayerPrefs, so settings such as mute, rating done or popup dismissed persist
 * across launches until ResetButtonClicked wipes them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameStartController : MonoBehaviour
{

    public Canvas canvas;
    GameObject gameStartUI;

    public GameObject RemoveAdsBtn;
    public GameObject restorePopup;
    public GameObject loadingBg;
    public AudioClip ButtonPressed;
    private AudioSource audio;
    private bool isAudioOff;
    public Image audioImager;
    public Sprite audioOnImage;
    public Sprite audioOffImage;
    bool doneUpdating;
    public Text CustomPopup_Text, CustomPopup_Title;
    public GameObject CustomPopup;
    public GameObject RatePopup;
    int counter;
    int rateInterval;
    void Awake()
    {
        // The "true" default applies only while the key is missing, so the install event fires on
        // the first run and again after ResetButtonClicked deletes all keys.
        if (PlayerPrefs.GetString("GameInstalledFirstTime", "true") == "true")
        {
            FacebookManager.Instance.FBAnalyticsDownloadsCount("Game_is_Downloaded", "Sucessfully installed and Run the game for first time");
            PlayerPrefs.SetString("GameInstalledFirstTime", "false");
        }
    }

    void Start()
    {
        // These freeze-tutorial and ad flags are cleared on every launch, so each lasts for one
        // session only.
        PlayerPrefs.SetString(SharedPreferences.isTimeFreezeTutorialCompleted, "false");
        PlayerPrefs.SetString(SharedPreferences.isPatienceFreezeTutorialCompleted, "false");
        PlayerPrefs.SetString(SharedPreferences.isFreezeAdFinished, "false");
        // The login popup needs PlayCount to be exactly 4, the upgrade tutorial off, no login and
        // no earlier showing. FBPoupatStart then keeps it from appearing again.
        if (PlayerPrefs.GetString("UGTutorialEnabled") != "true" && PlayerPrefs.GetString("FBLogin") != "true" && PlayerPrefs.GetString("FBPoupatStart") != "true" && PlayerPrefs.GetInt("PlayCount", 0) == 4)
        {
            Debug.Log("FBStartPopup Shown");
            GameObject.Find("Canvas").transform.Find("FBStartPopup").gameObject.SetActive(true);
            PlayerPrefs.SetString(SharedPreferences.FBStartPopup, "true");
            PlayerPrefs.SetString("FBPoupatStart", "true");
        }
        gameStartUI = canvas.transform.Find("GameStartUI").gameObject;
        PlayerPrefs.SetString(SharedPreferences.levels1stOrder, "YES");
        PlayerPrefs.SetInt(SharedPreferences.upgradeFrom, 0);
        PlayerPrefs.SetString("UGTutorialEnabled", "false");
        audio = GetComponent<AudioSource>();
        // The saved mute setting is applied at launch, so the toggle survives restarts.
        if (PlayerPrefs.GetString(SharedPreferences.IsAudioOff, "false") == "true")
        {
            AudioListener.volume = 0;
            audioImager.sprite = audioOffImage;
        }

        // A stored "YES" opens the store at once; StoreButton resets the key to "NO", so this
        // happens once per request.
        if (PlayerPrefs.GetString("ShowStore", "NO") == "YES")
        {
            StoreButton();
        }
        Invoke("LoadingScreenDisapear", 3f);
        ShowRate();
        ShowCustomPopup();
    }
    public void ShowRate()
    {
        counter = PlayerPrefs.GetInt(SharedPreferences.rateCounter);
        rateInterval = 2;
        if (PlayerPrefs.GetString(SharedPreferences.rateUs) != "true")
        {
            // The counter is read before it is incremented, so stored values 2, 4 and 6 show the
            // popup on the 3rd, 5th and 7th launches. Counting stops once RateBtn stores rateUs as
            // "true".
            if ((counter % rateInterval == 0) && (counter != 0))
            {
                RatePopup.SetActive(true);
            }
            PlayerPrefs.SetInt(SharedPreferences.rateCounter, PlayerPrefs.GetInt(SharedPreferences.rateCounter) + 1);
        }
    }
    private void LoadingScreenDisapear()
    {

        loadingBg.SetActive(false);
    }
    void LateUpdate()
    {
        if (!doneUpdating)
        {
        }
    }

    void Update()
    {

        // While the popup stays active, a new closing coroutine starts every frame; the first one
        // to finish hides the popup about one second after it appeared.
        if (restorePopup.activeInHierarchy)
        {
            StartCoroutine(closeRestorePopup());
        }
        iTween.PunchScale(RemoveAdsBtn.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 1.5f);
        if (RemoveAdsBtn.activeInHierarchy && PlayerPrefs.GetString(SharedPreferences.removeAds) == "true")
        {
            RemoveAdsBtn.SetActive(false);
        }
        
    }

    public void PlayGameButton()
    {
        playButtonSound();

        StartCoroutine(playGame());
    }

    public void MoreGamesButton()
    {
        playButtonSound();
        ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
    }

    public void StoreButton()
    {
        playButtonSound();
        PlayerPrefs.SetString("ShowStore", "NO");
        // The prefab is loaded from Resources and parented with worldPositionStays false, so it
        // keeps its own UI layout under the canvas found by name.
        Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        GameObject storePoPpref = Resources.Load<GameObject>("StorePopUpNew");

        GameObject StorePopUp_GO = Instantiate(storePoPpref);

        StorePopUp_GO.transform.SetParent(canvas.gameObject.transform, false);
    }

    public void StoreCloseButton()
    {
        playButtonSound();
        gameStartUI.SetActive(true);
    }

    private void playButtonSound()
    {
        // An effects volume of 0 skips the click entirely; any other value plays it at that stored
        // volume.
        if (PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1f) != 0f)
            audio.PlayOneShot(ButtonPressed, PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn, 1f));
    }

    IEnumerator playGame()
    {
        // The short wait lets the click sound start before the scene is replaced.
        yield return new WaitForSeconds(0.1f);
        PlayerPrefs.SetString(SharedPreferences.SceneToBeLoaded, "RestaurantsLayer");
        Application.LoadLevel("RestaurantsLayer");
    }
    public void HideChef()
    {
        GameObject.Find("Canvas").transform.Find("Chef").gameObject.SetActive(false);
    }

    public void CloseFBPopup()
    {
        playButtonSound();
        GameObject.Find("FBStartPopup").gameObject.SetActive(false);
        PlayerPrefs.SetString(SharedPreferences.FBStartPopup, "false");
    }

    IEnumerator closeRestorePopup()
    {
        yield return new WaitForSeconds(1f);
        restorePopup.SetActive(false);
    }

    public void ShowCustomPopup()
    {
        var popuptext = PlayerPrefs.GetString(SharedPreferences.customPopupText, "2017 Soccer Physics game for those who love Soccer and looking for exciting entertainment");
        var popuptitle = PlayerPrefs.GetString(SharedPreferences.customPopupTitle, "2017 Soccer physics 2");
        var isPopupAvailable = PlayerPrefs.GetString(SharedPreferences.canShowCustomPopup, "NO");
        CustomPopup_Text.text = popuptext;
        CustomPopup_Title.text = popuptitle;


        // Texts are filled in even while the popup is hidden. It shows only when the stored flag
        // is "YES" and no earlier YES press has marked it done.
        if (isPopupAvailable == "YES" && PlayerPrefs.GetString(SharedPreferences.CustomPopupDone) != "true")
        {
            CustomPopup.SetActive(true);
        }
    }
    public void OnCustomPopupButtons(string btnName)
    {
        string url = PlayerPrefs.GetString(SharedPreferences.customPopupURL, "https://apps.example/app/promo-game/id0000000000");
        playButtonSound();
        // Only a button name starting with YES opens the link and marks the popup done. Any other
        // button just closes it, so the popup can show again on the next launch.
        if (btnName.StartsWith("YES"))
        {
            Application.OpenURL(url);
            PlayerPrefs.SetString(SharedPreferences.CustomPopupDone, "true");

        }
        CustomPopup.SetActive(false);
    }
    public void RateBtn()
    {
        Debug.LogError("RateBtn");
        PlayerPrefs.SetString(SharedPreferences.rateUs, "true");
        Application.OpenURL(GameDataUniversalPlugin.Instance.packageURL);
        FacebookManager.Instance.FBAnalyticsRated("Rate Us", "RateUs Button Pressed");
    }

    public void ResetButtonClicked()
    {
        // Deletes every key, including volumes, mute, rating and the first-install flag.
        PlayerPrefs.DeleteAll();
    }
    public void AudioBtnPressed()
    {
        // The stored setting, not the field, decides the toggle. AudioListener.volume mutes every
        // sound, background music included.
        isAudioOff = PlayerPrefs.GetString(SharedPreferences.IsAudioOff, "false") == "true";

        if (isAudioOff)
        {
            isAudioOff = false;
            AudioListener.volume = 1;
            PlayerPrefs.SetString(SharedPreferences.IsAudioOff, "false");
            audioImager.sprite = audioOnImage;
        }
        else if (!isAudioOff)
        {
            isAudioOff = true;
            AudioListener.volume = 0;
            PlayerPrefs.SetString(SharedPreferences.IsAudioOff, "true");
            audioImager.sprite = audioOffImage;
        }
    }
}
