/*
 * Runs a step-by-step in-game cooking tutorial by blocking input on a configured set of objects,
 * then for each step switching one target back on, moving a highlight layer and a world-space
 * arrow onto it and writing an instruction that varies with the selected restaurant. The public
 * entry points share the stepID counter and the UI references cached in Awake. These are
 * ShowTutorialWithID, PropogateToNextStep, RunBasicTutorialWithStepID, the stove highlighters and
 * Dish1Cooked/Dish2Cooked. Pop-up steps stop time with PauseTime and are dismissed through
 * OnOKButton, which branches on TutName. Endings are chains of coroutines that restore input, set
 * the time scale back to 1, send AllowCustomerCreation to the game controller and write completion
 * flags to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialControllerBake : MonoBehaviour {
	
	/// <summary>
	/// Set true by ShowTutorialWithID and set back to false by every teardown path: LetsEnd,
	/// FinishRefillButtonTut and the Remove/Stop methods.
	/// </summary>
	public bool isTutorialActive = false;
	/// <summary>
	/// Selects the case run by RunBasicTutorialWithStepID and PropogateToNextStep. It is raised by
	/// one in PropogateToNextStep and in RunBasicTutorialFinishingSteps, and Dish2 sets it straight
	/// to 26. The numbers are not contiguous, and an id with no case just clears the instruction
	/// text.
	/// </summary>
	public int stepID;
	/// <summary>
	/// Positioned two world units above each target. The finishing steps hide its child 0 and give
	/// child 1's SpriteRenderer a new sprite.
	/// </summary>
	public GameObject tutorialArrow;
	public TutorialType tutorialType;

	/// <summary>
	/// While a tutorial runs, every MonoBehaviour on these objects is switched off, and individual
	/// steps switch single targets back on.
	/// </summary>
	public GameObject[] allTouchableObjects;

	/// <summary>
	/// Set to -1 in Start; otherwise it holds the int value of the running TutorialType. The
	/// dressing type is only recorded here after the unlock pop-up is tapped.
	/// </summary>
	private int tutorialTypeID = 0;
	/// <summary>
	/// Holds the scale that was in effect before the last PauseTime.
	/// </summary>
	private float savedTimeScale;

	/// <summary>
	/// Each target is looked up by scene path inside the step that highlights it.
	/// PropogateToNextStep switches its scripts off again, skipping any target that is still null.
	/// </summary>
	private GameObject mainIngredientPart1;
	private GameObject mainIngredientPart2;
	private GameObject mainIngredientPart2Movement;
	private GameObject mainIngredientDressing;

	/// <summary>
	/// The entree counterparts of the main-ingredient targets. Step 18 relies on
	/// entreeIngPart2Movement having been found by step 13.
	/// </summary>
	private GameObject entreeIngPart1;
	private GameObject entreeIngPart2;
	private GameObject entreeIngPart2Movement;
	private GameObject entreeIngDressing;

	private GameObject sideOrder;

	/// <summary>
	/// Found by tag in Awake. Each tutorial ending sends it AllowCustomerCreation.
	/// </summary>
	private GameObject gameController;

	private GameObject DrinkGlass;

    private GameObject RefillBtn;
	private GameObject FreezeTimeBtn;
	private GameObject FreezePatienceBtn;
	private GameObject Dressing01;
    private GameObject Dressing02;
    private GameObject Dressing03;

	/// <summary>
	/// Shown by pop-up steps 21 to 24 and hidden when the player dismisses the pop-up.
	/// </summary>
	public GameObject OKBtn;
	/// <summary>
	/// A single panel shared by step 25, ShowPatienceTut and ShowStopTimerTut, which each rewrite
	/// its text before showing it.
	/// </summary>
	public GameObject PatienceTut;

	/// <summary>
	/// The values are cast to int for tutorialTypeID.
	/// </summary>
	public enum TutorialType
	{
		Tut_Basic = 0,
		Tut_Dressing = 1,
		Tut_SideOrder = 2,
		Tut_Default = 3
	}

    /// <summary>
    /// Chooses the dismissal branch in OnOKButton: "dressing", "patience", "sideorder" or
    /// "stopTimer". The initial "tutorial" matches none of them, so OK then only restores the time
    /// scale.
    /// </summary>
    private string TutName;

	private Canvas CT;
	private GameObject TutorialImgTopRight;
	private GameObject TextBoxTopRight;
	private GameObject TutorialImgMid;
	private GameObject TextBoxMid;
	/// <summary>
	/// A highlight layer over the current target, usually placed through anchoredPosition in canvas
	/// units. dressingUnlocked and demoUI place it by world position instead.
	/// </summary>
	private RectTransform bright;
	/// <summary>
	/// A UI arrow for drag steps; per-restaurant length (sizeDelta) and z-rotation are set for each
	/// drag.
	/// </summary>
	private RectTransform dragArrow;
	private GameObject genArrow;
	private GameObject pauseBtn;
	private GameObject timer;
	private GameObject money;
    private GameObject xp;
	private Camera Cam;
	private RectTransform CanvasRect;
	private GameObject NextBtn;

	/// <summary>
	/// Index of the top-bar demo page. It starts at 0 and is only ever incremented, by NextStep.
	/// </summary>
	int demoUIID;

	/// <summary>
	/// Kitchen objects "3_1" and "4_1", which HighLight1stStove and HighLight2ndStove point at.
	/// </summary>
	private GameObject StoveMain;
	private GameObject StoveEntree;

	void Awake()
	{
		// Time.timeScale is global and survives scene loads, so the scale is reset here in case
		// the scene is entered with time stopped or slowed.
		Time.timeScale = 1;
		gameController = GameObject.FindGameObjectWithTag ("GameController");
		Cam = GameObject.Find ("Main Camera").GetComponent<Camera>();
		// The tutorial canvas is found by its "CT" tag, and the tutorial pieces are located by
		// child name under it. Transform.Find returns null for a missing child, so a renamed
		// object fails in Awake when .gameObject or GetComponent is read.
		CT = GameObject.FindGameObjectWithTag ("CT").GetComponent<Canvas>();
		TutorialImgTopRight = CT.gameObject.transform.Find("TutImageTopRight").gameObject;
		TextBoxTopRight = TutorialImgTopRight.transform.Find ("TutTextTopRight").gameObject;
		TutorialImgMid = CT.gameObject.transform.Find("TutImageMid").gameObject;
		TextBoxMid = TutorialImgMid.transform.Find ("TutTextMid").gameObject;
		CanvasRect = CT.GetComponent<RectTransform> ();
		NextBtn = CT.gameObject.transform.Find ("NextStep").gameObject;
		bright = CT.gameObject.transform.Find ("BrightLayer").GetComponent<RectTransform> ();
		dragArrow = CT.gameObject.transform.Find ("DragArrow").GetComponent<RectTransform>();
		genArrow = CT.gameObject.transform.Find ("GeneralArrow").gameObject;
		// These lookups go through the scene objects named "Canvas" and "InGameUI". demoUI later
		// positions the arrow and highlight relative to timer and money.
		pauseBtn = GameObject.Find ("Canvas").transform.Find ("InGameUI").gameObject.transform.Find("Pause-Button").gameObject;
		timer = GameObject.Find ("Canvas").transform.Find ("InGameUI").gameObject.transform.Find("TimerBackground").gameObject;
		money = GameObject.Find ("Canvas").transform.Find ("InGameUI").gameObject.transform.Find("MoneyBackground").gameObject;
		StoveMain = GameObject.Find ("KitchenWare").transform.Find ("3_1").gameObject;
		StoveEntree = GameObject.Find ("KitchenWare").transform.Find ("4_1").gameObject;
        TutName = "tutorial";
	}

	// Use this for initialization
	void Start () {
		// Start runs after Awake, so no tutorial type is selected until ShowTutorialWithID is
		// called.
		isTutorialActive = false;
		tutorialType = TutorialType.Tut_Default;
		tutorialTypeID = -1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Stores the current time scale before stopping time so UnPauseTime can restore it. A second
	/// PauseTime before UnPauseTime keeps the scale stored by the first, so UnPauseTime still
	/// resumes time.
	/// </summary>
	public void PauseTime()
	{
		if (Time.timeScale != 0)
			savedTimeScale = Time.timeScale;
		Time.timeScale = 0.0f;
	}

	/// <summary>
	/// Restores the scale saved by the most recent PauseTime. If PauseTime has never run,
	/// savedTimeScale still holds its default of 0, so this call stops time.
	/// </summary>
	public void UnPauseTime()
	{
		Time.timeScale = savedTimeScale;
	}

	/// <summary>
	/// Slows the game rather than stopping it, so scaled-time waits in the finishing coroutines
	/// still complete, just ten times slower in real time.
	/// </summary>
	void PauseTimeForFinishingSteps()
	{
		Time.timeScale = 0.1f;
	}
	/// <summary>
	/// Forces normal speed no matter what PauseTime saved.
	/// </summary>
	void UnPauseTimeForFinishingSteps()
	{
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// Does the shared setup first: it shows the arrow and the top-right panel, marks the tutorial
	/// active and blocks all touchable objects. It then starts the chosen type at the current
	/// stepID. Tut_Default stops after the shared setup.
	/// </summary>
	public void ShowTutorialWithID(TutorialType type)
	{
		isTutorialActive = true;
		tutorialArrow.SetActive (true);
		TutorialImgTopRight.SetActive (true);
		tutorialType = type;
		DisableAllTouchableObjects (true);
		switch(tutorialType)
		{
		case TutorialType.Tut_Basic:
			tutorialTypeID = (int)TutorialType.Tut_Basic;
			RunBasicTutorialWithStepID (stepID);
			break;
		
		// Dressing starts with a mid-screen pop-up, and its steps only begin in
		// TapOnDressingPopUp.
		case TutorialType.Tut_Dressing:
			dressingUnlocked ();
			break;
		
		case TutorialType.Tut_SideOrder:
			tutorialTypeID = (int)TutorialType.Tut_SideOrder;
			RunSideOrderTutorialWithStepID (stepID);
			break;
		
		case TutorialType.Tut_Default:
			break;
		
		default:
				break;
		}
	}

	void dressingUnlocked()
	{
		bright.gameObject.SetActive (true);
		// Puts the highlight over the mid panel by world position, not by anchoredPosition.
		bright.gameObject.transform.position = new Vector3 (TutorialImgMid.transform.position.x, TutorialImgMid.transform.position.y, TutorialImgMid.transform.position.z);
		TutorialImgTopRight.SetActive (false);
		TutorialImgMid.SetActive (true);
		TutorialImgMid.transform.Find ("dressingUnlock").gameObject.SetActive (true);
        TextBoxMid.GetComponent<Text>().text = "Congratulations! you just unlocked new topping ingredient"+"\n"+"Tap me to Continue";
	}
	/// <summary>
	/// Reverses the visibility changes made in dressingUnlocked and then runs the basic step
	/// sequence at the current stepID. tutorialType stays Tut_Dressing, so the finishing sequence
	/// later shows the dressing message.
	/// </summary>
	public void TapOnDressingPopUp()
	{
		TutorialImgMid.transform.Find ("dressingUnlock").gameObject.SetActive (false);
		TutorialImgMid.SetActive (false);
		bright.gameObject.SetActive (false);
		TutorialImgTopRight.SetActive (true);
		tutorialTypeID = (int)TutorialType.Tut_Dressing;
		RunBasicTutorialWithStepID (stepID);
	}
	/// <summary>
	/// The argument is inverted: true switches every MonoBehaviour on each listed object off, and
	/// false switches them all back on. For example, DisableAllTouchableObjects(true) sets enabled
	/// = false.
	/// </summary>
	void DisableAllTouchableObjects(bool value)
	{
		bool valueToSet = !value;
		for (int x = 0; x < allTouchableObjects.Length; x++) {
			MonoBehaviour[] mono = allTouchableObjects [x].GetComponents<MonoBehaviour> ();
			for (int i = 0; i < mono.Length; i++) {
				mono [i].enabled = valueToSet;
			}
		}
	}

	/// <summary>
	/// Each case finds its target, moves the highlight onto it, enables only that target's scripts
	/// and picks text for MapController.selectedRestaurant. Restaurants 3 and 4 get their own text,
	/// and any other value gets the third text. The text and the arrow position are applied once
	/// after the switch.
	/// </summary>
	public void RunBasicTutorialWithStepID(int id)
	{
		// Starts from the arrow's current position, so a case that sets no target leaves the arrow
		// where it is.
		Vector3 arrowPosition = tutorialArrow.transform.position;
		string textToSet = string.Empty;
		// Saved as the string "false" in PlayerPrefs on every step; the teardown methods write
		// "true".
		PlayerPrefs.SetString (SharedPreferences.canTimeStart,"false");
        MonoBehaviour[] mono;
        Vector2 screenCord;
        Vector2 temp;
        switch (id)
		{
			case 1:
                    TutorialImgTopRight.SetActive (true);

                    mainIngredientPart1 = GameObject.Find ("IngredientsHolder/Ingredient-01");

                        // Converts the world position to canvas units measured from the canvas
                        // centre. For example, viewport (0.25, 0.5) on a 1280×720 canvas gives
                        // (0.25·1280 − 640, 0.5·720 − 360) = (−320, 0).
                        screenCord = 	      Cam.WorldToViewportPoint (mainIngredientPart1.transform.position);
                        temp = new Vector2 (screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
                            screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                        bright.anchoredPosition = temp;

                    // The highlight may still be hidden from an earlier pop-up or teardown.
                    if(!bright.gameObject.activeInHierarchy)
					        bright.gameObject.SetActive (true);

                        // Only this target's scripts come back on, so it is the only listed object
                        // the player can use during the step.
                        mono = mainIngredientPart1.GetComponents<MonoBehaviour> ();
				for (int i = 0; i < mono.Length; i++) {
					mono [i].enabled = true;
				}

				// Keeps the arrow's own z so its depth ordering does not change; y + 2 puts it
				// above the target.
				arrowPosition = new Vector3 (mainIngredientPart1.transform.position.x, mainIngredientPart1.transform.position.y + 2, tutorialArrow.transform.position.z);

				if (MapController.selectedRestaurant == 3){
					textToSet = "Click the dough to place inside the pan";
				} else if (MapController.selectedRestaurant == 4){
					textToSet = "Click the banana leaves to place inside the bamboo sheet";
				}else {
					textToSet = "Click the dough to place inside the pan";
				}
				break;
			
			case 2:
				// The tap target for the second ingredient. Its scripts are switched off again by
				// PropogateToNextStep case 2.
				mainIngredientPart2 = GameObject.Find ("IngredientsHolder/Ingredient-03");

				screenCord = Cam.WorldToViewportPoint (mainIngredientPart2.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

				mono = mainIngredientPart2.GetComponents<MonoBehaviour> ();
				for (int i = 0; i < mono.Length; i++) {
					mono [i].enabled = true;
				}

				arrowPosition = new Vector3 (mainIngredientPart2.transform.position.x, mainIngredientPart2.transform.position.y + 2, tutorialArrow.transform.position.z);

				if (MapController.selectedRestaurant == 3){
					textToSet = "Click on the chicken to fill the pizza";
				} else if (MapController.selectedRestaurant == 4){
					textToSet = "Click the rice to fill the leaves";
				}
				else{
					textToSet = "Click the chocolate topping to fill the cake";
				}
				break;
			case 3:
				// Unlike steps 1 and 2, this step does not enable the target's scripts, and
				// PropogateToNextStep case 3 does nothing to it.
				mainIngredientPart2Movement = GameObject.Find ("KitchenWare/1_1").gameObject;

				screenCord = Cam.WorldToViewportPoint (mainIngredientPart2Movement.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

				arrowPosition = new Vector3 (mainIngredientPart2Movement.transform.position.x, mainIngredientPart2Movement.transform.position.y + 2, tutorialArrow.transform.position.z);


				screenCord = Cam.WorldToViewportPoint (mainIngredientPart2Movement.transform.position);
			temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				dragArrow.anchoredPosition = temp;
				dragArrow.gameObject.SetActive (true);
				

				// The drag arrow is shaped for each restaurant through its sizeDelta and
				// z-rotation. Restaurant 4 hides it, leaving only the highlight and the tap arrow.
				if (MapController.selectedRestaurant == 3){
					dragArrow.sizeDelta = new Vector2 (46, 235);
					dragArrow.transform.localRotation = Quaternion.Euler (0f, 0f, 115f); 
				} else if (MapController.selectedRestaurant == 4){
					dragArrow.gameObject.SetActive (false);

					screenCord = Cam.WorldToViewportPoint (mainIngredientPart2Movement.transform.position);
					temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
						 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
					bright.anchoredPosition = temp;

					arrowPosition = new Vector3 (mainIngredientPart2Movement.transform.position.x, mainIngredientPart2Movement.transform.position.y + 2, tutorialArrow.transform.position.z);

				}
				else {
					dragArrow.sizeDelta = new Vector2 (46, 142);
					dragArrow.transform.localRotation = Quaternion.Euler (0f, 0f, 280f); 
				}

				if (MapController.selectedRestaurant == 3){
					textToSet = "Drag the Pizza into the large oven";
				} else if (MapController.selectedRestaurant == 4){
					textToSet = "Rolling up the sushi for few seconds";
				}
				else {
					textToSet = "Drag the cake into the large oven";
				}
				break;

			case 8:
				// Uses mainIngredientPart2Movement, which is only assigned in step 3, so step 3
				// must have run before this one.
				screenCord = Cam.WorldToViewportPoint (mainIngredientPart2Movement.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

				arrowPosition = new Vector3 (mainIngredientPart2Movement.transform.position.x, mainIngredientPart2Movement.transform.position.y + 2, tutorialArrow.transform.position.z);

				if(!dragArrow.gameObject.activeInHierarchy)
					dragArrow.gameObject.SetActive (false);
				

				screenCord = Cam.WorldToViewportPoint (mainIngredientPart2Movement.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				dragArrow.anchoredPosition = temp;
				dragArrow.gameObject.SetActive (true);

				if (MapController.selectedRestaurant == 3){
					dragArrow.sizeDelta = new Vector2 (46, 202);
					dragArrow.transform.localRotation = Quaternion.Euler (0f, 0f, 305f); 
				} else if (MapController.selectedRestaurant == 4){
					dragArrow.gameObject.SetActive (false);
				} else {
					dragArrow.sizeDelta = new Vector2 (46, 190);
					dragArrow.transform.localRotation = Quaternion.Euler (0f, 0f, 98f); 
				}

				if (MapController.selectedRestaurant == 3){
					textToSet = "Pizza is baked. Drag back to its place or deliver to customer";
				} else if (MapController.selectedRestaurant == 4){
					textToSet = "Sushi is ready. Tap it to proceed";
				}
				else {
					textToSet = "Cake is baked. Drag back to its place or deliver to customer";
				}
				break;

			case 11:
				// Hides the drag arrow that step 8 left visible.
				dragArrow.gameObject.SetActive (false);
				entreeIngPart1 = GameObject.Find ("IngredientsHolder/Ingredient-02");

				screenCord = Cam.WorldToViewportPoint (entreeIngPart1.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

				if(!bright.gameObject.activeInHierarchy)
					bright.gameObject.SetActive (true);
				mono = entreeIngPart1.GetComponents<MonoBehaviour> ();
				for (int i = 0; i < mono.Length; i++) {
					mono [i].enabled = true;
				}

				arrowPosition = new Vector3 (entreeIngPart1.transform.position.x, entreeIngPart1.transform.position.y + 2, tutorialArrow.transform.position.z);


				if (MapController.selectedRestaurant == 3){
					textToSet = "Click the Pasta to place inside the pan";
				} else if (MapController.selectedRestaurant == 4){
					textToSet = "Click the soup to place inside the bowl";
				}
				else{
					textToSet = "Click the batter to place inside the cup";
				}
				break;
			
			case 12:

				entreeIngPart2 = GameObject.Find ("IngredientsHolder/Ingredient-04");

				screenCord = Cam.WorldToViewportPoint (entreeIngPart2.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

				mono = entreeIngPart2.GetComponents<MonoBehaviour> ();
				for (int i = 0; i < mono.Length; i++) {
					mono [i].enabled = true;
				}

				arrowPosition = new Vector3 (entreeIngPart2.transform.position.x, entreeIngPart2.transform.position.y + 2, tutorialArrow.transform.position.z);

				if (MapController.selectedRestaurant == 3){
					textToSet = "Click the Sausages to fill the pasta";
				}else if (MapController.selectedRestaurant == 4){
					textToSet = "Click the vegetable to fill the soup";
				}
				else {
					textToSet = "Click the icing to fill the cupcake";
				}
				break;

			case 13:
				// Restaurant 4 targets the first child of "KitchenWare/4_1" and enables its
				// scripts. Other restaurants target "KitchenWare/2_1" and leave its scripts as
				// they are.
				if (MapController.selectedRestaurant == 4) {
					entreeIngPart2Movement = GameObject.Find ("KitchenWare/4_1").transform.GetChild(0).gameObject;
					mono = entreeIngPart2Movement.GetComponents<MonoBehaviour> ();
					for (int i = 0; i < mono.Length; i++) {
						mono [i].enabled = true;
					}

					arrowPosition = new Vector3 (entreeIngPart2Movement.transform.position.x, entreeIngPart2Movement.transform.position.y + 2, tutorialArrow.transform.position.z);

				} else {
					entreeIngPart2Movement = GameObject.Find ("KitchenWare/2_1").gameObject;
					arrowPosition = new Vector3 (entreeIngPart2Movement.transform.position.x, entreeIngPart2Movement.transform.position.y + 2, tutorialArrow.transform.position.z);
				}

				screenCord = Cam.WorldToViewportPoint (entreeIngPart2Movement.transform.position);
					temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
						screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
					bright.anchoredPosition = temp;

				screenCord = Cam.WorldToViewportPoint (entreeIngPart2Movement.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				dragArrow.anchoredPosition = temp;
				dragArrow.gameObject.SetActive (true);

				if (MapController.selectedRestaurant == 3){
					dragArrow.sizeDelta = new Vector2 (46, 310);
					dragArrow.transform.localRotation = Quaternion.Euler (0f, 0f, 105f); 
				} else if (MapController.selectedRestaurant == 4){
					dragArrow.sizeDelta = new Vector2 (46, 230);
					dragArrow.transform.localRotation = Quaternion.Euler (0f, 0f, 90f); 
				}
				else {
					dragArrow.sizeDelta = new Vector2 (46, 310);
					dragArrow.transform.localRotation = Quaternion.Euler (0f, 0f, 105f); 
				}


				if (MapController.selectedRestaurant == 3){
					textToSet = "Drag the Pasta into the oven";
				} else if (MapController.selectedRestaurant == 4){
					textToSet = "Drag the soup into the stove";
				}
				else {
					textToSet = "Drag the cupcake into the oven";
				}
				break;

			case 18:
				// Uses entreeIngPart2Movement, which is only assigned in step 13, so step 13 must
				// have run before this one.
				screenCord = Cam.WorldToViewportPoint (entreeIngPart2Movement.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

				arrowPosition = new Vector3 (entreeIngPart2Movement.transform.position.x, entreeIngPart2Movement.transform.position.y + 2, tutorialArrow.transform.position.z);

				if(!dragArrow.gameObject.activeInHierarchy)
					dragArrow.gameObject.SetActive (false);

				screenCord = Cam.WorldToViewportPoint (entreeIngPart2Movement.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				dragArrow.anchoredPosition = temp;
				dragArrow.gameObject.SetActive (true);

				if (MapController.selectedRestaurant == 3){
					dragArrow.sizeDelta = new Vector2 (46, 310);
					dragArrow.transform.localRotation = Quaternion.Euler (0f, 0f, 289f); 
				} else {
					dragArrow.sizeDelta = new Vector2 (46, 310);
					dragArrow.transform.localRotation = Quaternion.Euler (0f, 0f, 289f); 
				}

				if (MapController.selectedRestaurant == 3){
					textToSet = "Pasta is baked. Drag back to its place or deliver to customer";
				} else {
					textToSet = "Cupcake is baked. Drag back to its place or deliver to customer";
				}
				// The last step of the basic flow switches every touchable object back on, so the
				// player has full control for the rest of the sequence.
				DisableAllTouchableObjects(false);
				break;
			
			case 19:
				// Points at the restock button of the first tray that has run out.
				int Dish1 = DishCounter.GetMainDishPart01 ();
				int Dish2 = DishCounter.GetMainDishPart02 ();
				// The button is chosen in this order: Refill01 if main part 1 is below 1, else
				// Refill03 if main part 2 is below 1, else Refill02 if appetizer part 1 is below
				// 1, otherwise Refill04.
				if (Dish1 < 1) {
					RefillBtn = GameObject.Find ("RefillButtons/Refill01").gameObject;
					
				} else if (Dish2 < 1) {
					RefillBtn = GameObject.Find ("RefillButtons/Refill03").gameObject;
				} else {
					RefillBtn = GameObject.Find (DishCounter.GetAppetizerPart01 () < 1 ? "RefillButtons/Refill02" : "RefillButtons/Refill04").gameObject;
				}	

				screenCord = Cam.WorldToViewportPoint (RefillBtn.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

				if(!bright.gameObject.activeInHierarchy)
					bright.gameObject.SetActive (true);
				MonoBehaviour[] RefillBtnMono = RefillBtn.GetComponents<MonoBehaviour> ();
				for (int i = 0; i < RefillBtnMono.Length; i++) {
					RefillBtnMono [i].enabled = true;
				}

				// The arrow sits half a unit left of the button and two units above it.
				arrowPosition = new Vector3 (RefillBtn.transform.position.x - 0.5f, RefillBtn.transform.position.y + 2, tutorialArrow.transform.position.z);

				textToSet = "You have run out of an Ingredient! Tap the Restock Button.";
				break;

                        case 20:
                                // Dish1, Dish2 and RefillBtnMono were declared in case 19; C#
                                // scopes them to the whole switch block, so this case only assigns
                                // them.
                                Dish1 = DishCounter.GetMainDishPart01();
                                Dish2 = DishCounter.GetMainDishPart02();
                                if (Dish1 < 1)
                                {
                                        RefillBtn = GameObject.Find("RefillButtons/Refill01").gameObject;

                                }
                                else if (Dish2 < 1)
                                {
                                        RefillBtn = GameObject.Find("RefillButtons/Refill03").gameObject;
                                }

                                screenCord = Cam.WorldToViewportPoint(RefillBtn.transform.position);
                                temp = new Vector2(screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
                                         screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                                bright.anchoredPosition = temp;

                                if (!bright.gameObject.activeInHierarchy)
                                        bright.gameObject.SetActive(true);
                                RefillBtnMono = RefillBtn.GetComponents<MonoBehaviour>();
                                for (int i = 0; i < RefillBtnMono.Length; i++)
                                {
                                        RefillBtnMono[i].enabled = true;
                                }

                                arrowPosition = new Vector3(RefillBtn.transform.position.x - 0.5f, RefillBtn.transform.position.y + 2, tutorialArrow.transform.position.z);

                                textToSet = "Food Takes Time to Restock. If You need it immediately, You can Tap This. Try It!";
                                break;

                        case 21:
			// Stops time for the unlock pop-up. The OK button then leads, through TutName
			// "dressing", to RemoveDressingTutorial.
			PauseTime ();
			OKBtn.SetActive (true);
			TutName = "dressing";
			Dressing01 = GameObject.Find ("DressingsHolder/Dressing1").gameObject;

				screenCord = Cam.WorldToViewportPoint (Dressing01.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

			if(!bright.gameObject.activeInHierarchy)
				bright.gameObject.SetActive (true);
			MonoBehaviour[] Dressing01Mono = Dressing01.GetComponents<MonoBehaviour> ();
			for (int i = 0; i < Dressing01Mono.Length; i++) {
				Dressing01Mono [i].enabled = true;
			}

			arrowPosition = new Vector3 (Dressing01.transform.position.x - 0.5f, Dressing01.transform.position.y + 2, tutorialArrow.transform.position.z);

			// Only restaurants 1 and 3 set text here, so any other restaurant leaves the
			// instruction box empty.
			if (MapController.selectedRestaurant == 1) {
				textToSet = "Congratz! You just Unlocked Chocolate For Cake.";
			} else if (MapController.selectedRestaurant == 3) {
				textToSet = "Congratz! You just Unlocked Olives for Your Pizza.";
			}

			// RemoveDressingTutorial reads this value to decide which completion flag to record; 1
			// maps to tutorialCompleted column 1.
			PlayerPrefs.SetInt (SharedPreferences.DressingNumber, 1);
				break;

                        case 22:
			PauseTime ();
			OKBtn.SetActive (true);
			TutName = "dressing";
			Dressing02 = GameObject.Find ("DressingsHolder/Dressing2").gameObject;

				screenCord = Cam.WorldToViewportPoint (Dressing02.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

			if(!bright.gameObject.activeInHierarchy)
				bright.gameObject.SetActive (true);
			MonoBehaviour[] Dressing02Mono = Dressing02.GetComponents<MonoBehaviour> ();
			for (int i = 0; i < Dressing02Mono.Length; i++) {
				Dressing02Mono [i].enabled = true;
			}

			arrowPosition = new Vector3 (Dressing02.transform.position.x - 0.5f, Dressing02.transform.position.y + 2, tutorialArrow.transform.position.z);

			if (MapController.selectedRestaurant == 1) {
				textToSet = "Congratz! Now You can Add Cherries to Your Cake.";
			} else {
				textToSet = "Congratz! You just Unlocked Tomato Toppings for Pizza.";
			}

			// Maps to tutorialCompleted column 3 when the pop-up is dismissed.
			PlayerPrefs.SetInt (SharedPreferences.DressingNumber, 2);

				break;

                        case 23:
			PauseTime ();
			OKBtn.SetActive (true);
			TutName = "dressing";
			Dressing03 = GameObject.Find ("DressingsHolder/Dressing3").gameObject;

				screenCord = Cam.WorldToViewportPoint (Dressing03.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

			if(!bright.gameObject.activeInHierarchy)
				bright.gameObject.SetActive (true);
			MonoBehaviour[] Dressing03Mono = Dressing03.GetComponents<MonoBehaviour> ();
			for (int i = 0; i < Dressing03Mono.Length; i++) {
				Dressing03Mono [i].enabled = true;
			}

			arrowPosition = new Vector3 (Dressing03.transform.position.x - 0.5f, Dressing03.transform.position.y + 2, tutorialArrow.transform.position.z);

			if (MapController.selectedRestaurant == 1) {
				textToSet = "Congratz! Now You can Add Strawberry to Your CupCake.";
			} else {
				textToSet = "Congratz! You just Unlocked Tomato ketchup for Pasta.";
			}
			// Maps to tutorialCompleted column 4 when the pop-up is dismissed.
			PlayerPrefs.SetInt (SharedPreferences.DressingNumber, 3);
				break;

                        case 24:
                                PauseTime ();
                                OKBtn.SetActive (true);
                                // With "sideorder", OnOKButton hides OK and calls
                                // StopSideOrderTutorial.
                                TutName = "sideorder";
                                sideOrder = GameObject.Find ("SideOrder/SideOrderDish");

                                        screenCord = Cam.WorldToViewportPoint (sideOrder.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

                                if(!bright.gameObject.activeInHierarchy)
                                        bright.gameObject.SetActive (true);
                                MonoBehaviour[] sideOrderMono = sideOrder.GetComponents<MonoBehaviour> ();
                                for (int i = 0; i < sideOrderMono.Length; i++) {
                                        sideOrderMono [i].enabled = true;
                                }

                                arrowPosition = new Vector3 (sideOrder.transform.position.x - 0.5f, sideOrder.transform.position.y + 2, tutorialArrow.transform.position.z);

                                if (MapController.selectedRestaurant == 1) {
                                textToSet = "Congratz! You have Unlocked Donuts.";
                                } else {
                                textToSet = "Congratz! You just Unlocked SideOrder.";
                                }
                                break;

                        case 25:
                                // Shows only the shared patience panel; textToSet stays empty, so
                                // the top-right instruction box is cleared.
                                PauseTime ();
                                TutName = "patience";
                                PatienceTut.SetActive (true);
                                break;

                        case 26:
                                dragArrow.gameObject.SetActive (false);
				// This step highlights the drink and unlocks it, as step 27 does.
				DrinkGlass = GameObject.Find("DrinksHolder/0");

				screenCord = Cam.WorldToViewportPoint (DrinkGlass.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

				if(!bright.gameObject.activeInHierarchy)
					bright.gameObject.SetActive (true);
				mono = DrinkGlass.GetComponents<MonoBehaviour> ();
				for (int i = 0; i < mono.Length; i++) {
					mono [i].enabled = true;
				}

				arrowPosition = new Vector3 (DrinkGlass.transform.position.x - 0.5f, DrinkGlass.transform.position.y + 2, tutorialArrow.transform.position.z);

				// Restaurants other than 1 and 3 get no text, which clears the instruction box.
				if (MapController.selectedRestaurant == 1) {
				textToSet = "Click the Cup to Fill it!";
                } else if (MapController.selectedRestaurant == 3){
				textToSet = "Click the Glass to Fill it!";
                }
                break;

                        case 27:
                                dragArrow.gameObject.SetActive (false);
				DrinkGlass = GameObject.Find("DrinksHolder/0");

				screenCord = Cam.WorldToViewportPoint (DrinkGlass.transform.position);
				temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
					 screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
				bright.anchoredPosition = temp;

				if(!bright.gameObject.activeInHierarchy)
					bright.gameObject.SetActive (true);
				MonoBehaviour[] DrinkGlassMono = DrinkGlass.GetComponents<MonoBehaviour> ();
				for (int i = 0; i < DrinkGlassMono.Length; i++) {
					DrinkGlassMono [i].enabled = true;
				}

				arrowPosition = new Vector3 (DrinkGlass.transform.position.x - 0.5f, DrinkGlass.transform.position.y + 2, tutorialArrow.transform.position.z);

				if (MapController.selectedRestaurant == 1) {
					textToSet = "Wait to Refill the Cup!";
				} else if (MapController.selectedRestaurant == 3){
					textToSet = "Wait to Refill the Glass!";
        			}
                break;

			default:
				break;
		}

       

       
		// Applied after every case, including ids with no case, which clear the text.
		TextBoxTopRight.GetComponent<Text>().text = textToSet;
		tutorialArrow.transform.position = arrowPosition;
	}

	/// <summary>
	/// Only step 7 is defined: it enables the side-order dish and points the arrow at it, with no
	/// highlight or text.
	/// </summary>
	public void RunSideOrderTutorialWithStepID(int id)
	{
		Vector3 arrowPosition = tutorialArrow.transform.position;
		switch (id)
		{
			case 7:
				sideOrder = GameObject.Find ("SideOrder/SideOrderDish");
				MonoBehaviour[] mono = sideOrder.GetComponents<MonoBehaviour> ();
				for (int i = 0; i < mono.Length; i++) {
					mono [i].enabled = true;
				}
				arrowPosition = new Vector3 (sideOrder.transform.position.x, sideOrder.transform.position.y + 2, tutorialArrow.transform.position.z);
				break;

			default:
				break;
		}
		tutorialArrow.transform.position = arrowPosition;
	}

	/// <summary>
	/// Switches off the scripts of the current step's target (steps 1, 2, 6, 11, 12, 16) and then
	/// increments stepID. It does not show the next step, so a later RunBasicTutorialWithStepID
	/// call must do that.
	/// </summary>
	public void PropogateToNextStep()
	{
		switch(stepID)
		{
			case 1:
				if (mainIngredientPart1 != null) {
					MonoBehaviour[] mono = mainIngredientPart1.GetComponents<MonoBehaviour> ();
					for (int i = 0; i < mono.Length; i++) {
						mono [i].enabled = false;
					}
				}
				break;

			case 2:
				if (mainIngredientPart2 != null) {
					MonoBehaviour[] mono = mainIngredientPart2.GetComponents<MonoBehaviour> ();
					for (int i = 0; i < mono.Length; i++) {
						mono [i].enabled = false;
					}
				}
				break;

			// These steps need no cleanup here; their targets' scripts were never enabled, or they
			// end the flow.
			case 3:
				if (mainIngredientPart2Movement != null) {
				}
				break;

			case 6:
				if (mainIngredientDressing != null) {
					MonoBehaviour[] mono = mainIngredientDressing.GetComponents<MonoBehaviour> ();
					for (int i = 0; i < mono.Length; i++) {
						mono [i].enabled = false;
					}
				}
				break;

			case 8:
				
				break;

			case 11:
				if (entreeIngPart1 != null) {
					MonoBehaviour[] mono = entreeIngPart1.GetComponents<MonoBehaviour> ();
					for (int i = 0; i < mono.Length; i++) {
						mono [i].enabled = false;
					}
				}
				break;

			case 12:
				if (entreeIngPart2 != null) {
					MonoBehaviour[] mono = entreeIngPart2.GetComponents<MonoBehaviour> ();
					for (int i = 0; i < mono.Length; i++) {
						mono [i].enabled = false;
					}
				}
				break;

			case 13:
				if (entreeIngPart2Movement != null) {
				}
				break;

			case 16:
				if (entreeIngDressing != null) {
					MonoBehaviour[] mono = entreeIngDressing.GetComponents<MonoBehaviour> ();
					for (int i = 0; i < mono.Length; i++) {
						mono [i].enabled = false;
					}
				}
				break;
			
			case 18:
				
				break;
			
			default:
				break;
		}
		stepID ++;
	}

	/// <summary>
	/// The arrow is hidden during the wait and shown again when the finishing step begins.
	/// </summary>
	public void FinishTutorialSteps()
	{
		tutorialArrow.SetActive (false);
		StartCoroutine (AddDelay (1.5f));
	}

	/// <summary>
	/// The 1.5 s wait uses the current time scale. Only the basic and dressing types continue with
	/// finishing steps; the others just stay at 0.1 time scale with the arrow shown.
	/// </summary>
	IEnumerator AddDelay(float delay) {
		dragArrow.gameObject.SetActive (false);
		yield return new WaitForSeconds(delay);
		PauseTimeForFinishingSteps ();
		tutorialArrow.SetActive (true);
		switch (tutorialType) {
		case TutorialType.Tut_Basic:
			RunBasicTutorialFinishingSteps ();
			break;
		
		case TutorialType.Tut_Dressing:
			RunBasicTutorialFinishingSteps ();
			break;
		
		case TutorialType.Tut_SideOrder:
			break;
		
		case TutorialType.Tut_Default:
			break;
		}
	}

	/// <summary>
	/// Moves the mid panel and the highlight onto the object tagged "trashbin". The message depends
	/// on whether tutorialType is basic or dressing.
	/// </summary>
	void RunBasicTutorialFinishingSteps()
	{
		TutorialImgTopRight.SetActive (false);
		TutorialImgMid.SetActive (true);
		GameObject trashBin = GameObject.FindGameObjectWithTag("trashbin");
		Vector2 screenCord = Cam.WorldToViewportPoint (trashBin.transform.position);
		Vector2 temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
			screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
		bright.anchoredPosition = temp;

		string textToSet = string.Empty;

        if (tutorialType == TutorialType.Tut_Basic)
        {
            textToSet = "Burn something need to throw in trash";
        }
        else
            textToSet = "Wrong dressing need to throw item in trash";

		tutorialArrow.transform.position = new Vector3 (trashBin.transform.position.x, trashBin.transform.position.y + 2, tutorialArrow.transform.position.z);
		TextBoxMid.GetComponent<Text>().text = textToSet;
		stepID++;
		// Time scale is already 0.1 here, so this 0.5 s wait takes about 5 real seconds. The later
		// 0.05 s and 0.3 s waits take about 0.5 s and 3 s, and then LetsEnd sets the scale back to
		// 1.
		StartCoroutine (ChangeBasicTutorialFinishingStep (0.5f));
	}

	IEnumerator ChangeBasicTutorialFinishingStep(float delay) {
		yield return new WaitForSeconds(delay);
		bright.gameObject.SetActive (false);
		// Shifts the panel down 50 units in world space once the highlight is hidden.
		TutorialImgMid.GetComponent<RectTransform> ().position = new Vector3 (TutorialImgMid.GetComponent<RectTransform> ().position.x, TutorialImgMid.GetComponent<RectTransform> ().position.y - 50.0f, TutorialImgMid.GetComponent<RectTransform> ().position.z);
		tutorialArrow.transform.GetChild (0).gameObject.SetActive (false);

        StartCoroutine (TutorialFinished (0.05f));
	}

	/// <summary>
	/// Slows time, swaps the arrow's child-1 sprite for a description image and points at the
	/// side-order dish. The image path is built like
	/// "GUI/Restaurant-3/Tutorial/Bake/tutorialDescription7" for restaurant 3 at step 7.
	/// Resources.Load returns null for a missing path, which leaves the sprite empty.
	/// </summary>
	public void RunSideOrderTutorialFinishingSteps ()
	{
		PauseTimeForFinishingSteps ();
		GameObject sideOrderDish = GameObject.Find ("SideOrder/SideOrderDish");
		string imgPath = "GUI/Restaurant-" + MapController.selectedRestaurant + "/Tutorial/Bake/tutorialDescription" + stepID;
		tutorialArrow.transform.GetChild (0).gameObject.SetActive (false);
		tutorialArrow.transform.GetChild (1).transform.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite>(imgPath);
		tutorialArrow.transform.position = new Vector3 (sideOrderDish.transform.position.x, sideOrderDish.transform.position.y + 2, tutorialArrow.transform.position.z);
		StartCoroutine (TutorialFinished (0.5f));
	}

	/// <summary>
	/// Waits in scaled time, so with the scale at 0.1 a 0.5 s delay lasts about 5 real seconds.
	/// </summary>
	IEnumerator TutorialFinished(float delay) {
		yield return new WaitForSeconds(delay);
		TextBoxMid.GetComponent<Text>().text = "Hurray! You have completed the training. Here come your first Customer";
        StartCoroutine(LetsEnd());
    }

    /// <summary>
    /// Shows one page of the top-bar demo. Page 0 covers the timer, page 1 the coins, and page 2
    /// ends the tutorial. Every call first resets the panels and restarts the Next button fill. An
    /// id with no case only does that reset, showing the general arrow and Next button again.
    /// </summary>
    public void demoUI(int id)
    {
        tutorialArrow.SetActive (false);
        TutorialImgTopRight.SetActive (false);
        TutorialImgMid.SetActive (false);
        genArrow.SetActive (true);
        NextBtn.SetActive (true);
        TutorialImgMid.SetActive (true);
        NextButtonStyle ();
        switch (id) {
        case 0:
            // The general arrow and the highlight are placed by world position, relative to the
            // timer UI element.
            genArrow.transform.position = new Vector3 (timer.transform.position.x + 15, timer.transform.position.y - 105, timer.transform.position.z);
            TextBoxMid.GetComponent<Text> ().text = "Time! You need to serve Customers before it reaches Zero";
            bright.gameObject.transform.position = new Vector3 (timer.transform.position.x, timer.transform.position.y, timer.transform.position.z);
            break;

        case 1:
            genArrow.transform.position = new Vector3 (money.transform.position.x + 15, money.transform.position.y - 105, money.transform.position.z);
            TextBoxMid.GetComponent<Text> ().text = "Coins! You need to Earn target coins to unlock next level";
            bright.gameObject.transform.position = new Vector3 (money.transform.position.x, money.transform.position.y, money.transform.position.z);
            break;

        case 2:
            bright.gameObject.SetActive (false);
            NextBtn.SetActive (false);
            genArrow.SetActive (false);
            // Moves the panel by (−40, +150) in world space for the closing message.
            TutorialImgMid.GetComponent<RectTransform>().position = new Vector3 (TutorialImgMid.GetComponent<RectTransform>().position.x - 40, TutorialImgMid.GetComponent<RectTransform>().position.y + 150, TutorialImgMid.GetComponent<RectTransform>().position.z);
            TextBoxMid.GetComponent<Text> ().text = "Hurray! You have completed the training. Here come your first Customer";
            // A literal key, unlike the SharedPreferences keys used elsewhere.
            PlayerPrefs.SetString ("TopBarTutCompleted", "true");
            StartCoroutine (LetsEnd ());
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// demoUIID starts at 0, so the first press shows page 1 and the second shows page 2.
    /// </summary>
    public void NextStep()
    {
        demoUIID = demoUIID + 1;
        demoUI (demoUIID);
    }


	/// <summary>
	/// Shared ending for the basic flow and the demo pages. It records completion in column 0 of
	/// tutorialCompleted for the selected restaurant, or in column 5 when isDishTwoActive is
	/// "true". It then restores normal speed and lets customers and the timer start.
	/// </summary>
	IEnumerator LetsEnd()
	{
        yield return new WaitForSeconds(0.3f);
        dragArrow.gameObject.SetActive (false);
		TutorialImgMid.SetActive (false);
		DisableAllTouchableObjects (false);
		isTutorialActive = false;

            if (PlayerPrefs.GetString (SharedPreferences.isDishTwoActive) != "true") {
                PlayerPrefs.SetInt (SharedPreferences.tutorialCompleted [MapController.selectedRestaurant, 0], 1);
            } else {
                PlayerPrefs.SetInt (SharedPreferences.tutorialCompleted [MapController.selectedRestaurant, 5], 1);
            }

		// The time scale goes back to 1 before customer creation is allowed.
		UnPauseTimeForFinishingSteps();
		gameController.SendMessage ("AllowCustomerCreation");
		PlayerPrefs.SetString (SharedPreferences.canTimeStart,"true");
		PlayerPrefs.SetString (SharedPreferences.isTimerStopped, "false");
	}


	/// <summary>
	/// Moves the arrow and highlight onto the first stove but does not activate the highlight, so
	/// it stays hidden if it was hidden before.
	/// </summary>
	public void HighLight1stStove()
	{

		dragArrow.gameObject.SetActive (false);
		Vector2 screenCord = Cam.WorldToViewportPoint (StoveMain.transform.position);
		Vector2 temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
			screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);

		tutorialArrow.transform.position = new Vector3 (StoveMain.transform.position.x - 0.5f, StoveMain.transform.position.y + 2, tutorialArrow.transform.position.z);
		bright.anchoredPosition = temp;
		TextBoxTopRight.GetComponent<Text>().text = "Wait Its Baking";
	}

	public void HighLight2ndStove()
	{

		dragArrow.gameObject.SetActive (false);
		Vector2 screenCord = Cam.WorldToViewportPoint (StoveEntree.transform.position);
		Vector2 temp = new Vector2 ( screenCord.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
			screenCord.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);

		tutorialArrow.transform.position = new Vector3 (StoveEntree.transform.position.x - 0.5f, StoveEntree.transform.position.y + 2, tutorialArrow.transform.position.z);
		bright.anchoredPosition = temp;
		TextBoxTopRight.GetComponent<Text>().text = "Wait Its Baking";
	}

	/// <summary>
	/// Hides the drag arrow and, after a short delay, reruns the current step.
	/// </summary>
	public void Dish1Cooked()
	{
		dragArrow.gameObject.SetActive (false);
		StartCoroutine (Dish1());

	}

	/// <summary>
	/// Highlights child 0 of "KitchenWare" and shows "Done". After 0.7 s of scaled time it reruns
	/// the current stepID without changing it.
	/// </summary>
	IEnumerator Dish1()
	{
		Vector2 ViewportPosition = Cam.WorldToViewportPoint (GameObject.Find ("KitchenWare").transform.GetChild (0).gameObject.transform.position);
		Vector2 WorldObject_ScreenPosition = new Vector2 ( ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
			ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
		bright.anchoredPosition = WorldObject_ScreenPosition;
		TextBoxTopRight.GetComponent<Text> ().text = "Done";
		yield return new WaitForSeconds (0.7f);
		RunBasicTutorialWithStepID (stepID);

	}

	/// <summary>
	/// Unlike Dish1Cooked, this does not hide the drag arrow.
	/// </summary>
	public void Dish2Cooked()
	{
		StartCoroutine (Dish2());
	}

	/// <summary>
	/// Highlights child 3 of "KitchenWare". After a very short wait it jumps straight to step 26,
	/// skipping any steps in between.
	/// </summary>
	IEnumerator Dish2()
	{
		Vector2 ViewportPosition = Cam.WorldToViewportPoint (GameObject.Find ("KitchenWare").transform.GetChild (3).gameObject.transform.position);
		Vector2 WorldObject_ScreenPosition = new Vector2 ( ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,
			ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
		bright.anchoredPosition = WorldObject_ScreenPosition;
		TextBoxTopRight.GetComponent<Text> ().text = "Done";
		yield return new WaitForSeconds (0.01f);
		stepID = 26;
		RunBasicTutorialWithStepID (stepID);

	}


	/// <summary>
	/// The Next button starts empty and cannot be pressed until fillIt has filled it.
	/// </summary>
	void NextButtonStyle() {
		NextBtn.GetComponent<Image> ().fillAmount = 0;
		NextBtn.GetComponent<Button>().interactable = false;
		StartCoroutine (fillIt ());
	}

	/// <summary>
	/// Each 0.02 s tick adds 0.2, so the button fills in about five ticks. WaitForSeconds uses
	/// scaled time, so the fill only advances while time is running.
	/// </summary>
	IEnumerator fillIt() {
		while (NextBtn.GetComponent<Image> ().fillAmount != 1) {
			yield return new WaitForSeconds (0.02f);
			NextBtn.GetComponent<Image> ().fillAmount = NextBtn.GetComponent<Image> ().fillAmount + 0.2f;
		}
		NextBtn.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Ends the refill step immediately: it hides the panels, restores input and normal speed, and
	/// lets customers and the timer start. It records no completion flag and leaves the tutorial
	/// arrow visible.
	/// </summary>
	public void FinishRefillButtonTut()
	{
		TutorialImgMid.SetActive (false);
		TutorialImgTopRight.SetActive (false);
		bright.gameObject.SetActive (false);
		DisableAllTouchableObjects (false);
		isTutorialActive = false;
		UnPauseTimeForFinishingSteps ();
		gameController.SendMessage ("AllowCustomerCreation");
		PlayerPrefs.SetString (SharedPreferences.canTimeStart,"true");
		PlayerPrefs.SetString (SharedPreferences.isTimerStopped, "false");
	}

	/// <summary>
	/// Started by OnOKButton after the time scale has been restored, so the 0.1 s wait can finish.
	/// </summary>
	IEnumerator RemoveDressingTutorial() {
		yield return new WaitForSeconds(0.1f);
		OKBtn.SetActive (false);
		tutorialArrow.SetActive (false);
		TutorialImgMid.SetActive (false);
		TutorialImgTopRight.SetActive (false);
		bright.gameObject.SetActive (false);
		DisableAllTouchableObjects (false);
		isTutorialActive = false;
		UnPauseTimeForFinishingSteps ();
		gameController.SendMessage ("AllowCustomerCreation");

		// Maps the saved dressing number to a completion column: 1 to column 1, 2 to column 3 and
		// 3 to column 4. Any other value records nothing.
		if (PlayerPrefs.GetInt (SharedPreferences.DressingNumber) == 1) {
			PlayerPrefs.SetInt (SharedPreferences.tutorialCompleted [MapController.selectedRestaurant, 1], 1);
		} else if (PlayerPrefs.GetInt (SharedPreferences.DressingNumber) == 2) {
			PlayerPrefs.SetInt (SharedPreferences.tutorialCompleted [MapController.selectedRestaurant, 3], 1);
		} else if (PlayerPrefs.GetInt (SharedPreferences.DressingNumber) == 3) {
			PlayerPrefs.SetInt (SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 4], 1);
		}

		PlayerPrefs.SetString (SharedPreferences.canTimeStart,"true");
		PlayerPrefs.SetString (SharedPreferences.isTimerStopped, "false");
	}
	/// <summary>
	/// Does the same cleanup as StopSideOrderTutorial but only after a 3 s wait in scaled time.
	/// </summary>
	IEnumerator RemoveSideOrderTutorial() {
		yield return new WaitForSeconds(3);
		tutorialArrow.SetActive (false);
		TutorialImgMid.SetActive (false);
		TutorialImgTopRight.SetActive (false);
		bright.gameObject.SetActive (false);
		DisableAllTouchableObjects (false);
		isTutorialActive = false;
		UnPauseTimeForFinishingSteps ();
		gameController.SendMessage ("AllowCustomerCreation");
		PlayerPrefs.SetString (SharedPreferences.SideOrderTut[MapController.selectedRestaurant], "true");
		PlayerPrefs.SetString (SharedPreferences.canTimeStart,"true");
		PlayerPrefs.SetString (SharedPreferences.isTimerStopped, "false");
	}

	/// <summary>
	/// Immediate side-order ending. It marks the selected restaurant's SideOrderTut flag "true" and
	/// restarts time, customers and the timer.
	/// </summary>
	public void StopSideOrderTutorial() {
		tutorialArrow.SetActive (false);
		TutorialImgMid.SetActive (false);
		TutorialImgTopRight.SetActive (false);
		bright.gameObject.SetActive (false);
		DisableAllTouchableObjects (false);
		isTutorialActive = false;
		UnPauseTimeForFinishingSteps ();
		gameController.SendMessage ("AllowCustomerCreation");
		PlayerPrefs.SetString (SharedPreferences.SideOrderTut[MapController.selectedRestaurant], "true");
		PlayerPrefs.SetString (SharedPreferences.canTimeStart,"true");
		PlayerPrefs.SetString (SharedPreferences.isTimerStopped, "false");
	}
	/// <summary>
	/// Shared ending for the patience and stop-timer pop-ups. Both routes also set the
	/// patience-freeze completion flag here.
	/// </summary>
	IEnumerator RemoveFreezePatienceTutorial() {
		yield return new WaitForSeconds(0.1f);
		OKBtn.SetActive (false);
		tutorialArrow.SetActive (false);
		TutorialImgMid.SetActive (false);
		TutorialImgTopRight.SetActive (false);
		bright.gameObject.SetActive (false);
		DisableAllTouchableObjects (false);
		isTutorialActive = false;
		UnPauseTimeForFinishingSteps ();
		gameController.SendMessage ("AllowCustomerCreation");
		PlayerPrefs.SetString (SharedPreferences.isPatienceFreezeTutorialCompleted,"true");
		PlayerPrefs.SetString (SharedPreferences.canTimeStart,"true");
		PlayerPrefs.SetString (SharedPreferences.isTimerStopped, "false");
	}


	public void OnOKButton() {
	// Runs first because the removal coroutines wait with WaitForSeconds, which uses scaled time
	// and would never complete while the scale is 0.
	UnPauseTime ();
		if (TutName == "dressing") {
			StartCoroutine (RemoveDressingTutorial ());
		} else if (TutName == "patience") {

			RemovePatienceTut ();
			PlayerPrefs.SetString (SharedPreferences.isPatienceFreezeTutorialCompleted, "true");
			StartCoroutine (RemoveFreezePatienceTutorial ());

		} else if (TutName == "sideorder") {
			OKBtn.SetActive (false);
			StopSideOrderTutorial ();
		}else if (TutName == "stopTimer"){
			RemovePatienceTut ();
			PlayerPrefs.SetString (SharedPreferences.isTimeFreezeTutorialCompleted, "true");
			StartCoroutine (RemoveFreezePatienceTutorial ());
		}

	}

	/// <summary>
	/// Reuses the shared panel with patience text and stops time until OK is pressed. Its
	/// completion key is written as soon as the panel is shown.
	/// </summary>
	public void ShowPatienceTut () {
		string textSetForPatience = "This customer will not wait more to cook the Food. Tap Here to Freeze Patience.";
		TutName = "patience";
		// Transform.Find also finds inactive children, so the text can be rewritten while the
		// panel is still hidden.
		GameObject.Find ("Canvas").gameObject.transform.Find ("PatienceTut").gameObject.transform.Find ("Image").gameObject.transform.Find ("Text").GetComponent<Text> ().text = textSetForPatience;
		PauseTime ();
		PatienceTut.SetActive (true);
		PlayerPrefs.SetString ("FreezePatienceCompleted","true");
	}
	/// <summary>
	/// Same flow as ShowPatienceTut, but with TutName "stopTimer", so OK records the time-freeze
	/// completion flag.
	/// </summary>
	public void ShowStopTimerTut()
	{
		string textSetForStopTimer = "You don't have more Time to serve All Customers. Tap Here to Freeze Game Timer.";
		GameObject.Find ("Canvas").gameObject.transform.Find ("PatienceTut").gameObject.transform.Find ("Image").gameObject.transform.Find ("Text").GetComponent<Text> ().text = textSetForStopTimer;
		TutName = "stopTimer";
		PauseTime ();
		PatienceTut.SetActive (true);
		PlayerPrefs.SetString ("StopTimeCompleted","true");
	}
	/// <summary>
	/// Restores the scale saved by PauseTime and hides the shared panel. OnOKButton has already
	/// restored the scale, so the second restore sets the same value.
	/// </summary>
	public void RemovePatienceTut() {
		UnPauseTime ();
		PlayerPrefs.SetString ("completed","true");
		PatienceTut.SetActive (false);
	}

}
