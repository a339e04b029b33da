using UnityEngine;

/// <summary>
/// Singleton that survives scene loads: holds the ad id set in the scene, and when it starts saves the
/// settings the game's server sends, each under its SharedPreferences key.
/// </summary>
public class GameDataUniversalPlugin : MonoBehaviour
{
	public static GameDataUniversalPlugin Instance { get; private set; }

	public string unityAdID;
	// The store address is the served one that SBRPopup also reads.
	public string packageURL { get { return PlayerPrefs.GetString(SharedPreferences.packageURL); } }

	static readonly string[] textSettings = { SharedPreferences.canRate, "canDailyRewardShow", SharedPreferences.canShowCustomPopup, SharedPreferences.customPopupTitle, SharedPreferences.customPopupText, SharedPreferences.customPopupURL, SharedPreferences.canShowSpecialOffer, SharedPreferences.newRemoveAdsText, SharedPreferences.GameTitle, SharedPreferences.packageURL };
	static readonly string[] numberSettings = { SharedPreferences.SOcounter, SharedPreferences.alertcounterafterno, SharedPreferences.newRemoveAdsCounter, SharedPreferences.SBR_coins, SharedPreferences.SBR_gems };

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
			SaveSettings();
		}
	}

	// Only the keys the game reads are saved; a key the server does not send keeps its saved value.
	void SaveSettings ()
	{
		var settings = StandInSettingsServer.Fetch();
		foreach (string key in textSettings)
		{
			if (settings.ContainsKey(key)) PlayerPrefs.SetString(key, settings[key]);
		}
		foreach (string key in numberSettings)
		{
			if (settings.ContainsKey(key)) PlayerPrefs.SetInt(key, int.Parse(settings[key]));
		}
	}
}
