/*
 * Rate-us popup: each button logs a Facebook analytics event, records the choice in PlayerPrefs
 * and destroys the popup; the no and later buttons also request the end-of-game ad.
 */
using UnityEngine;

public class SBRPopup : MonoBehaviour {

	public void OnRateUsPressed () {
		PlayerPrefs.SetString (SharedPreferences.rateUs, "true");
		Debug.LogError ("InCAse Url needs to be changed.");
		Application.OpenURL (PlayerPrefs.GetString (SharedPreferences.packageURL));
		FacebookManager.Instance.FBAnalyticsSbrRate ("Sbr Rate Us", "RateUs Button Pressed", true, false);
		int coins = PlayerPrefs.GetInt (SharedPreferences.coinsCount, 0);
		// Reward amounts come from PlayerPrefs, with defaults of 500 coins and 10 gems, and are
		// added to the saved totals; with the defaults, 120 coins becomes 620.
		coins += PlayerPrefs.GetInt(SharedPreferences.SBR_coins, 500);
		PlayerPrefs.SetInt (SharedPreferences.coinsCount, coins);
		int gems = PlayerPrefs.GetInt (SharedPreferences.diamondsCount, 0);
		gems += PlayerPrefs.GetInt(SharedPreferences.SBR_gems, 10);
		PlayerPrefs.SetInt (SharedPreferences.diamondsCount, gems);
		Destroy (this.gameObject);
	}
	public void OnNoPressed () {
		FacebookManager.Instance.FBAnalyticsSbrRate ("Sbr Rate Us", "RateUs is closed with cross button", false, true);
		PlayerPrefs.SetString (SharedPreferences.RateUsNoPressed, "true");
		Destroy (this.gameObject);
		AdManager.Instance.ShowAdsAtGameEnd ();
	}
	public void OnLaterPressed () {
		FacebookManager.Instance.FBAnalyticsSbrRate ("Sbr Rate Us", "RateUs is closed with later butten", false, true);
		// Later sets the same RateUsNoPressed flag as No.
		PlayerPrefs.SetString (SharedPreferences.RateUsNoPressed, "true");
		Destroy (this.gameObject);
		AdManager.Instance.ShowAdsAtGameEnd ();
	}
}
