/*
 * Popup that hides the StaticSceneObjects root while open, starts purchase id 16 through
 * Purchaser, and shows the root again when closed.
 */
using UnityEngine;

public class AWPopup : MonoBehaviour {

	private GameObject ObjectsToDisable;
	// Use this for initialization
	void Start () {
		ObjectsToDisable = GameObject.Find ("StaticSceneObjects").transform.gameObject;
		ObjectsToDisable.SetActive (false);
	}
	
	public void BuyAllWorld () {
		Purchaser.insatnce.BuyItesms (16);
	}
	public void CloseAwPopup () {
		ObjectsToDisable.SetActive (true);
		this.gameObject.SetActive (false);
	}
}
