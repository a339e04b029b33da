using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Singleton that survives scene loads and shows the game's ads: interstitials at startup, game end
/// and pause (none once ads are removed), and the rewarded ad that pays for a freeze.
/// </summary>
public class AdManager : MonoBehaviour
{
	public static AdManager Instance { get; private set; }

	void Awake ()
	{
		if (Instance != null)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void ShowStartupAds ()
	{
		ShowInterstitial();
	}

	public void ShowAdsAtGameEnd ()
	{
		ShowInterstitial();
	}

	public void ShowAdsAtPause ()
	{
		ShowInterstitial();
	}

	/// <summary>
	/// A finished rewarded ad with the "Freeze" reward marks the freeze as paid; MainGameController
	/// applies it.
	/// </summary>
	public void MoreCoins ()
	{
		if (!Ready())
		{
			return;
		}
		ShowOptions options = new ShowOptions();
		options.resultCallback = RewardedAdResult;
		Advertisement.Show("rewardedVideo", options);
	}

	void RewardedAdResult (ShowResult result)
	{
		if (result == ShowResult.Finished && PlayerPrefs.GetString("Reward") == "Freeze")
		{
			PlayerPrefs.SetString(SharedPreferences.isFreezeAdFinished, "true");
		}
	}

	void ShowInterstitial ()
	{
		if (PlayerPrefs.GetString(SharedPreferences.removeAds) == "true" || !Ready())
		{
			return;
		}
		Advertisement.Show("video", null);
	}

	bool Ready ()
	{
		if (!Advertisement.isInitialized)
		{
			Advertisement.Initialize(GameDataUniversalPlugin.Instance.unityAdID, false);
		}
		return Advertisement.IsReady();
	}
}
