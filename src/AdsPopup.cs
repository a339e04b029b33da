/*
 * Popup that shows text saved in PlayerPrefs under newRemoveAdsText, falling back to a built-in
 * message, starts purchase 10 after flagging fromAdsPopup, and on close requests the end-of-game
 * ad before destroying itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsPopup : MonoBehaviour {

	public Text AdsPopupText;
	// Use this for initialization
	void Start () {
		AdsPopupText.text = PlayerPrefs.GetString (SharedPreferences.newRemoveAdsText, "We'r displaying Ads in order to keep Our Bistro Food Game FREE to play. You can remove ads forever and support our efforts for only $0.99.");
	}

	public void BuyRemoveAds () {
		PlayerPrefs.SetString ("fromAdsPopup", "true");
		Purchaser.insatnce.BuyItesms (10);
	}
	public void CloseAdsPopup () {
		AdManager.Instance.ShowAdsAtGameEnd ();
		Destroy (this.gameObject);
	}
}
