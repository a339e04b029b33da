using UnityEngine;

/// <summary>
/// The kitchen-upgrade lesson, on the object "Tutorial-KitchenUpgrade". MainGameController starts
/// it at the end of the lesson level, after adding 1000 coins and setting "kitchenUGTut" to "true"
/// (which keeps the upgrade screen from closing). Its child "UpgradeHint" points at the lesson's
/// upgrade button (MainGameController.UpgradeClickedFromKitchenUGTutorial); once the upgrade screen
/// is open, "BuyHint" points at its upgrade button. The first upgrade bought ends the lesson and
/// lets the upgrade screen close again.
/// </summary>
public class TutorialKitchenUpgrade : MonoBehaviour
{
	GameObject upgradeHint;
	GameObject buyHint;
	GameObject upgradeKitchenPopup;
	int coinsAtStart;
	/// <summary>
	/// 0 no lesson, 1 pointing at the upgrade button, 2 pointing at the buy button.
	/// </summary>
	int step;

	public void startUGTutorial ()
	{
		upgradeHint = transform.Find ("UpgradeHint").gameObject;
		buyHint = transform.Find ("BuyHint").gameObject;
		upgradeKitchenPopup = GameObject.Find ("Canvas").transform.Find ("UpgradeKitchenPopup").gameObject;
		coinsAtStart = PlayerPrefs.GetInt (SharedPreferences.coinsCount);
		upgradeHint.SetActive (true);
		step = 1;
	}

	void Update ()
	{
		if (step == 1 && upgradeKitchenPopup.activeInHierarchy) {
			upgradeHint.SetActive (false);
			buyHint.SetActive (true);
			step = 2;
		} else if (step == 2 && PlayerPrefs.GetInt (SharedPreferences.coinsCount) < coinsAtStart) {
			buyHint.SetActive (false);
			PlayerPrefs.SetString ("kitchenUGTut", "false");
			step = 0;
		}
	}

	/// <summary>
	/// Leaving the level before the first upgrade lifts the upgrade screen's lock as well.
	/// </summary>
	void OnDisable ()
	{
		if (step != 0)
			PlayerPrefs.SetString ("kitchenUGTut", "false");
	}
}
