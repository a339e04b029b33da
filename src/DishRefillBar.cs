/*
 * Runs the refill cycle for four ingredient trays: 0 is main dish part 1, 1 is appetizer part 1, 2
 * is main dish part 2 and 3 is appetizer part 2. A refill press only sets a PlayerPrefs flag;
 * Update sees it, shows that tray's bar, starts FillLoadingbar and clears the flag so each request
 * starts one coroutine. When the bar fills, AddRequiredItems restocks the tray through
 * DishCounter, while showRefillButton runs every frame to show buttons and empty-tray markers for
 * counts below 1. Paying gems sets a second flag that the running coroutine reads to speed up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class DishRefillBar : MonoBehaviour {
	public GameObject[] FillingBar;
	public GameObject[] MainRefillBar;
	public GameObject[] RefillBtn;
	public GameObject[] GemsBtn;
	public GameObject[] EmptyTray;
	/// <summary>
	/// Found by name in Start and used only for the first-refill tutorial in showRefillButton.
	/// </summary>
	GameObject tutorialManager; 
	bool areRefillButtonsActive = false;
	/// <summary>
	/// Counts saved by the first ShowAllRefillButtons call and written back by the second.
	/// </summary>
	int M1;
	int M2;
	int A1;
	int A2;
	// Use this for initialization
	void Start () {
		tutorialManager=GameObject.Find("TutorialManager");
			// Every per-tray array is indexed 0 to 3, so each one needs at least four entries.
			for (int i = 0; i < 4; i++) 
			{
				FillingBar[i].GetComponent<Image> ().fillAmount = 0;
				EmptyTray[i].SetActive(false);
			}

		
	}
	// Update is called once per frame
	void Update () {
		showRefillButton ();
		if (PlayerPrefs.GetString(SharedPreferences.isRefillBarActive[0],"false") == "true")
        {
			RefillBtn[0].SetActive(false);
			MainRefillBar[0].SetActive (true);
			StartCoroutine (FillLoadingbar (0));
            // Clearing the flag right after starting the coroutine stops the next frame from
            // starting a second fill for the same tray.
            PlayerPrefs.SetString(SharedPreferences.isRefillBarActive[0], "false");
        }

		if (PlayerPrefs.GetString(SharedPreferences.isRefillBarActive[1],"false") == "true")
        {
			RefillBtn[1].SetActive(false);
			MainRefillBar[1].SetActive (true);
			StartCoroutine (FillLoadingbar (1));
            PlayerPrefs.SetString(SharedPreferences.isRefillBarActive[1], "false");
        }

		if (PlayerPrefs.GetString(SharedPreferences.isRefillBarActive[2],"false") == "true")
        {
			RefillBtn[2].SetActive(false);
			MainRefillBar[2].SetActive (true);
			StartCoroutine (FillLoadingbar (2));
            PlayerPrefs.SetString(SharedPreferences.isRefillBarActive[2], "false");
        }

		if (PlayerPrefs.GetString(SharedPreferences.isRefillBarActive[3],"false") == "true")
        {
			RefillBtn[3].SetActive(false);
			MainRefillBar[3].SetActive (true);
			StartCoroutine (FillLoadingbar (3));
            PlayerPrefs.SetString(SharedPreferences.isRefillBarActive[3], "false");
        }
	}
		
	/// <summary>
	/// Adds 0.01 of fill per step up to a full bar: about 100 steps, roughly 10 seconds at 0.1 s,
	/// much faster once paid with gems.
	/// </summary>
	IEnumerator FillLoadingbar(int index)
	{   
		float loadingAmount=0.0f;
		float fullAmount = 1.0f;
		float Speed = 0.1f;
		// Items are added once, when the bar completes.


		while (loadingAmount <=fullAmount)
		{
			// The flag is checked on every step, so paying mid-fill speeds up only the remaining
			// steps. WaitForSeconds(0.001) still lasts at least one frame, so those steps run
			// about one per frame.
			if (PlayerPrefs.GetString (SharedPreferences.RefillWithGems [index]) == "true") {
				
				Speed = 0.001f;
			}
			yield return new WaitForSeconds(Speed);
			FillingBar[index].GetComponent<Image> ().fillAmount = FillingBar[index].GetComponent<Image>().fillAmount +0.01f;
			// loadingAmount only bounds the loop; completion is detected from the image's own
			// fillAmount reaching 1.
			loadingAmount = loadingAmount + 0.01f;
			if( FillingBar[index].GetComponent<Image> ().fillAmount >= 1.0f)
			{


				yield return new WaitForSeconds (0.1f);
				// Both flags are reset here, so the tray's next refill starts at normal speed and
				// Update does not restart this one.
				FillingBar[index].GetComponent<Image>().fillAmount = 0f;
				MainRefillBar[index].SetActive(false);
                PlayerPrefs.SetString(SharedPreferences.isRefillBarActive[index], "false");
				PlayerPrefs.SetString (SharedPreferences.RefillWithGems [index], "false");
				AddRequiredItems (index);
				RefillBtn[index].SetActive(false);
				GemsBtn[index].SetActive(false);
				EmptyTray[index].SetActive(false);
			}
		}
	}
	/// <summary>
	/// A refill button (RefillButtons/Refill0N, tray index order) asks for a refill; its gems button
	/// pays to make the running refill fast.
	/// </summary>
	public void RefillButtonPressed(int index)
	{
		// A second press while the bar is already filling does nothing, so no extra coroutine or
		// tutorial lesson is triggered.
		if (MainRefillBar[index].activeSelf) return;
		PlayerPrefs.SetString(SharedPreferences.isRefillBarActive[index], "true");
		GemsBtn[index].SetActive(true);
		IngredientsController.Lesson("refill", 0);
	}

	public void GemsButtonPressed(int index)
	{
		int gems = PlayerPrefs.GetInt(SharedPreferences.diamondsCount);
		// Nothing is charged unless this tray's bar is running and the player holds enough gems.
		// For example, with 12 gems and a cost of 5, 7 are stored.
		if (!MainRefillBar[index].activeSelf || gems < GameData.NoOfGemsRequiredToRefillFAST) return;
		PlayerPrefs.SetInt(SharedPreferences.diamondsCount, gems - GameData.NoOfGemsRequiredToRefillFAST);
		PlayerPrefs.SetString(SharedPreferences.RefillWithGems[index], "true");
	}

	public void AddRequiredItems(int index)
	{
			if (index == 0) 
			{
				DishCounter.RefillMainDishPart01 ();
			}
			if (index == 1) 
			{
				DishCounter.RefillAppetizerPart01 ();
			}

			if (index == 2) 
			{
				DishCounter.RefillMainDishPart02 ();
			}

			if (index == 3) 
			{
				DishCounter.RefillAppetizerPart02 ();
			}
	}

	public void showRefillButton ()
	{
		// Counts are read fresh every frame, so a restock from AddRequiredItems shows up on the
		// next Update.
		int getMainDishPart1=DishCounter.GetMainDishPart01 ();
		int getMainDishPart2=DishCounter.GetMainDishPart02 ();
		int getAppetizerPart1=DishCounter.GetAppetizerPart01 ();
		int getAppetizerPart2=DishCounter.GetAppetizerPart02 ();

		// A tray's refill button stays hidden while its bar fills.
		if (getMainDishPart1 < 1)
        {
			RefillBtn[0].SetActive(!MainRefillBar[0].activeSelf);
			EmptyTray [0].SetActive(true);
        }
  else
		{
			RefillBtn[0].SetActive(false);
			EmptyTray [0].SetActive(false);
		}
				
        
		if (getAppetizerPart1 < 1) {
			RefillBtn[1].SetActive(!MainRefillBar[1].activeSelf);
			EmptyTray [1].SetActive(true);
		} 
		else
		{
			RefillBtn[1].SetActive(false);
			EmptyTray [1].SetActive(false);
		}
        

		if (getMainDishPart2 < 1) 
		{
			RefillBtn[2].SetActive(!MainRefillBar[2].activeSelf);
			EmptyTray [2].SetActive(true);
		} 
		else
		{
			RefillBtn[2].SetActive(false);
			EmptyTray [2].SetActive(false);
		}
       

		if (getAppetizerPart2 <1)
        {
			RefillBtn[3].SetActive(!MainRefillBar[3].activeSelf);
			EmptyTray [3].SetActive(true);
        }
  else
		{
			RefillBtn[3].SetActive(false);
			EmptyTray [3].SetActive(false);
		}
        
		if(getMainDishPart1 < 1 || getMainDishPart2 < 1 || getAppetizerPart1 < 1 || getAppetizerPart2 < 1)
		{
			// The FirstTimeRefill flag limits this tutorial to the first time any tray runs empty.
			// Restaurants 0, 2 and 4 open the cook tutorial at step 11; restaurants 1 and 3 open
			// the bake tutorial at step 19.
			if (PlayerPrefs.GetString (SharedPreferences.FirstTimeRefill) != "true") 
			{
				PlayerPrefs.SetString (SharedPreferences.FirstTimeRefill, "true");
				if(MapController.selectedRestaurant == 0 || MapController.selectedRestaurant == 2 || MapController.selectedRestaurant == 4)
				{
					tutorialManager.GetComponent<TutorialControllerCook> ().stepID = 11;
					tutorialManager.GetComponent<TutorialControllerCook> ().ShowTutorialWithID (TutorialControllerCook.TutorialType.Tut_Basic);
				}
				else if(MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3 )
				{
					tutorialManager.GetComponent<TutorialControllerBake> ().stepID = 19;
					tutorialManager.GetComponent<TutorialControllerBake> ().ShowTutorialWithID (TutorialControllerBake.TutorialType.Tut_Basic);
				}
			}
		}

	}

	public void ShowAllRefillButtons()
	{
		// Acts as a toggle. The first call saves the four counts and subtracts 5 so the trays read
		// as empty and their buttons appear; for example, a count of 3 becomes -2. The second call
		// restores the saved counts and refreshes the buttons.
		if(areRefillButtonsActive == false)
		{
			areRefillButtonsActive = true; 
			M1 = DishCounter.GetMainDishPart01 ();
			M2 = DishCounter.GetMainDishPart02 ();
			A1 = DishCounter.GetAppetizerPart01 ();
			A2 = DishCounter.GetAppetizerPart02 ();

			DishCounter.AddMainDishPart01 (-5);
			DishCounter.AddMainDishPart02 (-5);
			// Appetizer trays are emptied only once the selected level has unlocked them.
			if (LevelsController.selectedLevel >= GameData.unlockMainDishDressing1AtLevel) 
			{
				DishCounter.AddAppetizerPart01 (-5);
				DishCounter.AddAppetizerPart02 (-5);
			}
		}
		else 
		{
			areRefillButtonsActive = false;

			DishCounter.SetMainDishPart01 (M1);
			DishCounter.SetMainDishPart02 (M2);
			DishCounter.SetAppetizerPart01 (A1);
			DishCounter.SetAppetizerPart02 (A2);
			showRefillButton ();
		}
	}

}
