/*
 * Popup that starts purchase 11 through Purchaser, or destroys itself when closed.
 */
using UnityEngine;

public class SpPopup : MonoBehaviour {

	public void BuySpecialOffer () {
        Debug.LogError("BUY SPECIAL OFFER");
		Purchaser.insatnce.BuyItesms (11);
	}
	public void CloseSpPopup () {
		Destroy (this.gameObject);
	}
}
