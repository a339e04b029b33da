/*
 * Store screen that hides the StaticSceneObjects root while it exists, refreshes the coin and gem
 * labels from PlayerPrefs every frame, and disables each combo button whose purchased flag is
 * "true". Purchases go to Purchaser by id. For rewarded ads, the reward type is saved to
 * PlayerPrefs first and Unity Ads is asked to show an ad; the result callback reads that type back
 * and grants 100 coins or 2 gems. HideStore shows the hidden root again and destroys the store.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class CoinsStore : MonoBehaviour {
	private GameObject ObjectsToDisable;

	public Text coinsText, GemsText;

	// Use this for initialization
	void Awake () {
		// Ads are initialized in Awake, before any button can call GetStoreReward; the false
		// argument leaves Unity Ads test mode off.
		if (Advertisement.isSupported) {
			Advertisement.Initialize(GameDataUniversalPlugin.Instance.unityAdID , false);	
		} else {
			Debug.Log("Platform not supported");
		}
	}

    void Start()
    {
        ObjectsToDisable = GameObject.Find("StaticSceneObjects").transform.gameObject;
        ObjectsToDisable.SetActive(false);
    }

    void Update()
    {
        // Checked every frame, so a combo bought while the store is open is disabled on the next
        // frame.
        if (PlayerPrefs.GetString(SharedPreferences.Combo_1_Purchased) == "true")
        {
            GameObject.Find("Combo1").GetComponentInChildren<Button>().interactable = false;
        }
        if (PlayerPrefs.GetString(SharedPreferences.Combo_2_Purchased) == "true")
        {
            GameObject.Find("Combo2").GetComponentInChildren<Button>().interactable = false;
        }
        if (PlayerPrefs.GetString(SharedPreferences.Combo_3_Purchased) == "true")
        {
            GameObject.Find("Combo3").GetComponentInChildren<Button>().interactable = false;
        }

        UpdateCoinsAndGems();

    }

	public void BuyIAP(int id) {
        Debug.LogError("Product  ID For Clicked Button is : " + id );
	    Purchaser.insatnce.BuyItesms(id);
	}

    void UpdateCoinsAndGems()
    {
        coinsText.text = PlayerPrefs.GetInt(SharedPreferences.coinsCount).ToString();
        GemsText.text = PlayerPrefs.GetInt(SharedPreferences.diamondsCount).ToString();
    }

	public void HideStore () {
		ObjectsToDisable.SetActive (true);
        Destroy(this.gameObject);
	}


    public void GetStoreReward(string RewardType)
	{
        Debug.Log("^^^ CALLING MORE COINS ^^^");
        // The reward type is stored under the StoreReward key instead of a field, and
        // AdCallbackhanler reads it back from the same key after the ad.
        PlayerPrefs.SetString("StoreReward", RewardType);
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler;
        if (Advertisement.IsReady())
        {
            Debug.LogError("- Advertisement.isReady is True ");
            Advertisement.Show(null, options);
        }
        else {
            Debug.LogError("- Advertisement.isReady is FALSE ");

            // When no ad is ready, no reward is granted; a NoAdsPopUp prefab is loaded from
            // Resources and parented to the Canvas, and the false argument keeps its local layout
            // values.
            GameObject noAds = Instantiate(Resources.Load<GameObject>("NoAdsPopUp"));
            noAds.transform.SetParent(GameObject.Find("Canvas").transform, false);
        }
    }


    void AdCallbackhanler (ShowResult result) {
        switch (result)
        {
            // Only a finished ad pays out: "coin" adds 100 to coinsCount (250 becomes 350), "gems"
            // adds 2 to diamondsCount, and any other stored type grants nothing.
            case ShowResult.Finished:
                Debug.Log("-- Ad Finished. Rewarding player...");

                if (PlayerPrefs.GetString("StoreReward", string.Empty) == "coin")
                {
                    int Coins;
                    Coins = PlayerPrefs.GetInt(SharedPreferences.coinsCount, 0);
                    Coins += 100;
                    PlayerPrefs.SetInt(SharedPreferences.coinsCount, Coins);

                }
                else if (PlayerPrefs.GetString("StoreReward", string.Empty) == "gems")
                {
                    int Gems;
                    Gems = PlayerPrefs.GetInt(SharedPreferences.diamondsCount, 0);
                    Gems += 2;
                    PlayerPrefs.SetInt(SharedPreferences.diamondsCount, Gems);

                }


                break;
            // Skipped and failed ads only log and give no reward.
            case ShowResult.Skipped:
                Debug.Log("-- Ad Skipped");

                break;
            case ShowResult.Failed:
                Debug.Log("-- Ad failed");

                break;
        }
    }
}
