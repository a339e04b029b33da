/*
 * Runs a step-by-step cooking tutorial on an overlay canvas. When a tutorial starts, every
 * touchable kitchen object is locked. Each step then re-enables the scripts of one target only,
 * moves a highlight layer and an arrow onto it, and shows a hint chosen by
 * MapController.selectedRestaurant. stepID is the step cursor: PropogateToNextStep locks the
 * current target again and increments it, and the cooked-dish coroutines jump it to 7 or 18.
 * Time.timeScale is shared state: pop-ups freeze it through PauseTime/UnPauseTime, and the
 * finishing chains slow it to 0.1. Each teardown routine sets the scale back to 1, unlocks the
 * objects, sends AllowCustomerCreation to the game controller and writes the timer flags to
 * PlayerPrefs. The OK button picks its teardown from TutName.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.iOS;

public class TutorialControllerCook : MonoBehaviour
{
    /// <summary>
    /// Selects what ShowTutorialWithID runs. Tut_Default is the idle value that Start assigns, and
    /// it does nothing in the switch.
    /// </summary>
    public enum TutorialType
    {
        Tut_Basic,
        Tut_Dressing,
        Tut_SideOrder,
        Tut_Default
    }

    /// <summary>
    /// Set true by ShowTutorialWithID and cleared by each teardown routine.
    /// </summary>
    public bool isTutorialActive = false;
    /// <summary>
    /// Current step of the basic tutorial. Only ids with a case in RunBasicTutorialWithStepID show
    /// anything. PropogateToNextStep adds one, while the finishing and cooked-dish routines assign
    /// 4, 7 or 18 directly.
    /// </summary>
    public int stepID;
    /// <summary>
    /// Stays -1 until a type starts. It then holds the enum's int: Basic and SideOrder set it in
    /// ShowTutorialWithID, Dressing only once its pop-up is tapped.
    /// </summary>
    int tutorialTypeID = -1;
    public GameObject tutorialArrow;
    public TutorialType tutorialType = TutorialType.Tut_Default;
    /// <summary>
    /// Objects whose MonoBehaviour components are switched off while a tutorial runs and back on at
    /// the end. Dish1 and Dish2 read entries 0 and 3, so the array needs at least four.
    /// </summary>
    public GameObject[] allTouchableObjects;
    /// <summary>
    /// Scale restored by UnPauseTime. Until PauseTime has run it holds the field default of 0, so
    /// PauseTime must come first for UnPauseTime to resume play.
    /// </summary>
    float savedTimeScale;

    /// <summary>
    /// Targets looked up by scene path when their step runs. They are kept so that
    /// PropogateToNextStep can switch the same object's scripts off again when the step is left.
    /// </summary>
    GameObject mainIngredientPart1;
    GameObject mainIngredientPart2;
    GameObject mainIngredientPart2Movement;
    GameObject mainIngredientDressing;
    GameObject entreeIngPart1;
    GameObject entreeIngPart2;
    GameObject entreeIngPart2Movement;
    GameObject entreeIngDressing;
    GameObject sideOrder;
    GameObject gameController;
    GameObject DrinkGlass;
    GameObject RefillBtn;
    GameObject FreezeTimeBtn;
    GameObject FreezePatienceBtn;
    GameObject Dressing01;
    GameObject Dressing02;
    GameObject Dressing03;
    /// <summary>
    /// Chooses the OnOKButton branch: "dressing", "patience", "sideorder" or "stopTimer". The
    /// "tutorial" value from Awake matches none, so until a step changes it, OK only unpauses.
    /// </summary>
    string TutName;
    /// <summary>
    /// Shown by steps 13 to 16. Hidden by the dressing and patience teardowns and by the side-order
    /// branch of OnOKButton.
    /// </summary>
    public GameObject OKBtn;
    public GameObject PatienceTut;

    /// <summary>
    /// Overlay canvas found by the tag "CT". Its RectTransform size is the basis for converting
    /// world positions into anchored positions.
    /// </summary>
    Canvas CT;
    GameObject TutorialImgTopRight;
    GameObject TextBoxTopRight;
    GameObject TutorialImgMid;
    GameObject TextBoxMid;
    /// <summary>
    /// Highlight layer placed over the current target. Steps set its anchoredPosition from a
    /// projected world position, while dressingUnlocked and demoUI copy transform.position straight
    /// from other UI objects.
    /// </summary>
    RectTransform bright;
    /// <summary>
    /// Shown for the drag steps 3 and 9, where its z rotation and its length (sizeDelta.y) are set
    /// per restaurant. Steps 7, 18 and 19, Dish1Cooked and AddDelay hide it.
    /// </summary>
    RectTransform dragArrow;
    GameObject genArrow;
    GameObject pauseBtn;
    GameObject timer;
    GameObject money;
    GameObject xp;

    Camera Cam;
    RectTransform CanvasRect;

    /// <summary>
    /// Next button of the demoUI walkthrough. Its image fill must refill before it becomes
    /// clickable again.
    /// </summary>
    GameObject NextBtn;
    /// <summary>
    /// The same objects whose first child steps 3 and 9 read. The two HighLight methods point at
    /// these objects themselves.
    /// </summary>
    GameObject StoveMain;
    GameObject StoveEntree;
    /// <summary>
    /// Current demoUI page. It starts at 0 and NextStep increments it before showing, so the first
    /// press shows page 1.
    /// </summary>
    int demoUIID;


    /// <summary>
    /// Resolves every scene object the tutorial uses, by name, path or tag. Each one must exist,
    /// because Find returns null and the chained .transform, .gameObject or GetComponent access
    /// right after it would then throw.
    /// </summary>
    void Awake()
    {
		// Time.timeScale carries over between scene loads. It is set back to 1 here in case a
		// pause or slow-down was still in effect.
		Time.timeScale = 1;
        
        gameController = GameObject.FindGameObjectWithTag("GameController");

        Cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        CT = GameObject.FindGameObjectWithTag("CT").GetComponent<Canvas>();
        TutorialImgTopRight = CT.gameObject.transform.Find("TutImageTopRight").gameObject;
        TextBoxTopRight = TutorialImgTopRight.transform.Find("TutTextTopRight").gameObject;
        TutorialImgMid = CT.gameObject.transform.Find("TutImageMid").gameObject;
        TextBoxMid = TutorialImgMid.transform.Find("TutTextMid").gameObject;
        CanvasRect = CT.GetComponent<RectTransform>();

        NextBtn = CT.gameObject.transform.Find("NextStep").gameObject;
        bright = CT.gameObject.transform.Find("BrightLayer").GetComponent<RectTransform>();
        dragArrow = CT.gameObject.transform.Find("DragArrow").GetComponent<RectTransform>();
        genArrow = CT.gameObject.transform.Find("GeneralArrow").gameObject;
        
        // The timer and money panels under Canvas/InGameUI are the top-bar items that demoUI
        // points its arrow at.
        pauseBtn = GameObject.Find("Canvas").transform.Find("InGameUI").gameObject.transform.Find("Pause-Button").gameObject;
        timer = GameObject.Find("Canvas").transform.Find("InGameUI").gameObject.transform.Find("TimerBackground").gameObject;
        money = GameObject.Find("Canvas").transform.Find("InGameUI").gameObject.transform.Find("MoneyBackground").gameObject;
        StoveMain = GameObject.Find("KitchenWare").transform.Find("3_1").gameObject;
        StoveEntree = GameObject.Find("KitchenWare").transform.Find("4_1").gameObject;
        TutName = "tutorial";
    }
        
        

    // Use this for initialization
    void Start()
    {
        isTutorialActive = false;
        tutorialType = TutorialType.Tut_Default;
        tutorialTypeID = -1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so while this holds the scale at 0, no coroutine wait in
    /// this class can finish.
    /// </summary>
    public void PauseTime()
    {
        // The current scale is saved so UnPauseTime can restore it; a second call while paused
        // keeps the scale saved by the first, so the later restore still resumes the game.
        if (Time.timeScale != 0)
        {
            savedTimeScale = Time.timeScale;
        }
        Time.timeScale = 0;
    }

    /// <summary>
    /// Calling this twice, as the patience OK path does through RemovePatienceTut, just writes the
    /// same saved value again.
    /// </summary>
    public void UnPauseTime()
    {
        Time.timeScale = savedTimeScale;
    }

    /// <summary>
    /// Slows play instead of stopping it, so the finishing coroutines still advance. At 0.1, a
    /// WaitForSeconds(0.5f) lasts about 5 real seconds.
    /// </summary>
    void PauseTimeForFinishingSteps()
    {
        Time.timeScale = 0.1f;
    }

    /// <summary>
    /// Writes a fixed 1 rather than savedTimeScale. Each teardown routine calls this.
    /// </summary>
    void UnPauseTimeForFinishingSteps()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Entry point. It marks the tutorial active, shows the arrow and locks all touchable objects
    /// before the per-type switch, so each step only has to unlock its own target. The step shown
    /// is whatever stepID already holds, because stepID is not reset here.
    /// </summary>
    public void ShowTutorialWithID(TutorialType type)
    {
        Debug.LogError("-->ShowTutorialWithID<--");
		isTutorialActive = true;
        tutorialArrow.SetActive(true);
        tutorialType = type;
        // The argument is inverted inside DisableAllTouchableObjects, so true here means switch
        // the scripts off.
        DisableAllTouchableObjects(true);
        switch (tutorialType)
        {
            case TutorialType.Tut_Basic:

                tutorialTypeID = (int)TutorialType.Tut_Basic;
                Debug.LogError("-->BASIC<--");
                TutorialImgTopRight.SetActive(true);
                RunBasicTutorialWithStepID(stepID);

                break;
            // Dressing first shows an unlock pop-up and waits for TapOnDressingPopUp before any
            // step runs, which is why tutorialTypeID is not assigned here.
            case TutorialType.Tut_Dressing:
                Debug.LogError("-->DRESSING<--");
                dressingUnlocked();
                break;
            case TutorialType.Tut_SideOrder:

                tutorialTypeID = (int)TutorialType.Tut_SideOrder;
                // The step id is passed along but not used by the side-order routine.
                RunSideOrderTutorialWithStepID(stepID);

                break;
            case TutorialType.Tut_Default:

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Centres the highlight on the middle panel and opens its dressingUnlock child with the unlock
    /// text. The tutorial waits on this pop-up until TapOnDressingPopUp.
    /// </summary>
    void dressingUnlocked(){
        bright.gameObject.SetActive(true);
        bright.gameObject.transform.position = new Vector3(TutorialImgMid.transform.position.x, TutorialImgMid.transform.position.y, TutorialImgMid.transform.position.z);
        TutorialImgMid.SetActive(true);
        TutorialImgMid.transform.Find("dressingUnlock").gameObject.SetActive(true);

        TextBoxMid.GetComponent<Text>().text = "Congratulations! you just unlocked new topping ingredient\nTap me to Continue";
    }

    /// <summary>
    /// Closes the pop-up in the reverse order of dressingUnlocked, then continues as a basic
    /// tutorial at the current stepID. tutorialType stays Tut_Dressing, which later selects the
    /// wrong-dressing message in RunBasicTutorialFinishingSteps.
    /// </summary>
    public void TapOnDressingPopUp()
    {
        TutorialImgMid.transform.Find("dressingUnlock").gameObject.SetActive(false);

        TutorialImgMid.SetActive(false);
        bright.gameObject.SetActive(false);
        TutorialImgTopRight.SetActive(true);
        tutorialTypeID = (int)TutorialType.Tut_Dressing;
        RunBasicTutorialWithStepID(stepID);
    }

    /// <summary>
    /// Sets enabled on every MonoBehaviour of each listed object: true switches them off, false
    /// switches them on. Only MonoBehaviours change, so colliders, renderers and other non-script
    /// components keep their state. An empty array does nothing.
    /// </summary>
    void DisableAllTouchableObjects(bool value)
    {
        bool valueToSet = !value;

        for (int i = 0; i < allTouchableObjects.Length; i++)
        {
            MonoBehaviour[] comps = allTouchableObjects[i].GetComponents<MonoBehaviour>();
            for (int j = 0; j < comps.Length; j++)
            {
                comps[j].enabled = valueToSet;
            }
        }
    }

    /// <summary>
    /// Shows one step. Each case finds its target, projects it onto the overlay canvas for the
    /// highlight, unlocks only that target's scripts, and chooses the arrow position and hint. Both
    /// are applied after the switch, so an id with no case (4 to 6, 10, or above 19) leaves the
    /// arrow where it was and blanks the hint.
    /// </summary>
    public void RunBasicTutorialWithStepID(int id)
    {
        // Starts at the arrow's current position, so an id with no case leaves the arrow in place.
        Vector3 desiredTutorialArrowPos = tutorialArrow.transform.position;
        string message = string.Empty;
        // Written on every step. The teardown routines set it back to "true".
        PlayerPrefs.SetString(SharedPreferences.canTimeStart, "false");

        switch (id)
        {
            case 1:
                mainIngredientPart1 = GameObject.Find("IngredientsHolder/Ingredient-01");
                Vector2 ViewportPosition = Cam.WorldToViewportPoint(mainIngredientPart1.transform.position);
                // WorldToViewportPoint gives 0 to 1 across the camera view. Scaling by the canvas
                // size and subtracting half of it gives an offset from the canvas centre. For a
                // 1920×1080 canvas and viewport (0.25, 0.75): x = 480 − 960 = −480 and y = 810 −
                // 540 = 270. Every highlight in this class uses this formula.
                Vector2 WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                // An offset from the centre lines up only when bright's anchors sit at the canvas
                // centre, because anchoredPosition is measured from the anchors.
                bright.anchoredPosition = WorldObject_ScreenPosition;

                // Only the first highlighting step needs to activate the layer; later steps move
                // the same object.
                if (!bright.gameObject.activeInHierarchy)
                {
                    bright.gameObject.SetActive(true);
                }

                MonoBehaviour[] comps;

                // Undoes the lock from ShowTutorialWithID for this object alone, so it responds
                // while the other listed objects stay locked.
                comps = mainIngredientPart1.GetComponents<MonoBehaviour>();
                for (int j = 0; j < comps.Length; j++)
                {
                    comps[j].enabled = true;
                }

                // World-space offset of 0.5 left and 2 up, keeping the arrow's own z. A target at
                // (3, 1) puts the arrow at (2.5, 3).
                desiredTutorialArrowPos = new Vector3(mainIngredientPart1.transform.position.x - 0.5f, mainIngredientPart1.transform.position.y + 2f, tutorialArrow.transform.position.z);

                Debug.Log("-> ->\t" + MapController.selectedRestaurant);
                // Restaurants 2 and 4 have their own wording, and any other value falls to the
                // default text. Most later steps follow the same three-way choice.
                if (MapController.selectedRestaurant == 2)
                {
                    message = "Click on asparagus & hot sauce to place inside the plate";
                }
                else if (MapController.selectedRestaurant == 4)
                {
                    message = "Click on the Baked Potato & Lettuce to place inside the plate.";
                }
                else
                {
                    message = "Click on the bun to place inside the plate";
                }

                break;
            case 2:
                {
                    // Unlike case 1, this case never activates bright. It relies on the highlight
                    // still being active from an earlier step.
                    mainIngredientPart2 = GameObject.Find("IngredientsHolder/Ingredient-03");
                    ViewportPosition = Cam.WorldToViewportPoint(mainIngredientPart2.transform.position);
                    WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                    bright.anchoredPosition = WorldObject_ScreenPosition;
                    MonoBehaviour[] comp = mainIngredientPart2.GetComponents<MonoBehaviour>();

                    for (int j = 0; j < comp.Length; j++)
                    {
                        comp[j].enabled = true;
                    }

                    desiredTutorialArrowPos = new Vector3(mainIngredientPart2.transform.position.x - 0.5f, mainIngredientPart2.transform.position.y + 2f, tutorialArrow.transform.position.z);

                    if (MapController.selectedRestaurant == 2)
                    {
                        message = "Click the fish to place inside the grill and wait for it to cook";
                    }
                    else if(MapController.selectedRestaurant == 4)
                    {
                        message = "Click the fillet to place on the grill and wait for it to cook.";
                    }
                    else
                    {
                        message = "Click on the patty place inside the fryer and wait for cook";
                    }
                }
                break;
            case 3:
                {
                    // GetChild(0) requires KitchenWare/3_1 to have at least one child when this
                    // step runs. That child is the object to be dragged.
                    mainIngredientPart2Movement = GameObject.Find("KitchenWare/3_1").transform.GetChild(0).gameObject;

                    ViewportPosition = Cam.WorldToViewportPoint(mainIngredientPart2Movement.transform.position);
                    WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                    bright.anchoredPosition = WorldObject_ScreenPosition;
                    MonoBehaviour[] comp = mainIngredientPart2Movement.GetComponents<MonoBehaviour>();

                    for (int j = 0; j < comp.Length; j++)
                    {
                        comp[j].enabled = true;
                    }

                    desiredTutorialArrowPos = new Vector3(mainIngredientPart2Movement.transform.position.x - 0.5f, mainIngredientPart2Movement.transform.position.y + 2f, tutorialArrow.transform.position.z);

                    // Repeats the projection with the same input, which gives the same value, and
                    // uses it to place the start of the drag arrow.
                    ViewportPosition = Cam.WorldToViewportPoint(mainIngredientPart2Movement.transform.position);
                    WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                    dragArrow.anchoredPosition = WorldObject_ScreenPosition;
                    dragArrow.gameObject.SetActive(true);

                    Debug.Log("Restaurant Number:\t" + MapController.selectedRestaurant);
                    // The rotation and length are fixed values per restaurant. Restaurant 2 uses
                    // −90° and 395 units, 4 uses 92° and 200, and the rest use 270° and 230.
                    if (MapController.selectedRestaurant == 2)
                    {
                        Debug.LogError("HERE");
                        dragArrow.transform.localRotation = Quaternion.Euler(0,0,-90);
						dragArrow.sizeDelta = new Vector2(46, 395);
                        message = "Drag the fish onto the plate";
                    }
                    else if(MapController.selectedRestaurant == 4)
                    {
                        dragArrow.transform.localRotation = Quaternion.Euler(0,0,92);
                        dragArrow.sizeDelta = new Vector2(46, 200);
                        message = "Drag the Fillet onto the plate.";
                    }
                    else
                    {
                        dragArrow.transform.localRotation = Quaternion.Euler(0,0,270);
                        dragArrow.sizeDelta = new Vector2(46, 230);
                        message = "Drag the patty into the bun";
                    }
                }
                break;
            case 7:
                {
                    // Step 7 is the step that Dish1 jumps to. The drag arrow left over from step 3
                    // is hidden first.
                    dragArrow.gameObject.SetActive(false);
                    entreeIngPart1 = GameObject.Find("IngredientsHolder/Ingredient-02");
                    ViewportPosition = Cam.WorldToViewportPoint(entreeIngPart1.transform.position);
                    WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                    bright.anchoredPosition = WorldObject_ScreenPosition;

                    if (!bright.gameObject.activeInHierarchy)
                    {
                        bright.gameObject.SetActive(true);
                    }

                    // comps was declared in case 1. A switch body is a single C# scope, so the
                    // variable is reused here and assigned before it is read.
                    comps = entreeIngPart1.GetComponents<MonoBehaviour>();
                    for (int j = 0; j < comps.Length; j++)
                    {
                        comps[j].enabled = true;
                    }

                    desiredTutorialArrowPos = new Vector3(entreeIngPart1.transform.position.x - 0.5f, entreeIngPart1.transform.position.y + 2f, tutorialArrow.transform.position.z);

                    if (MapController.selectedRestaurant == 2)
                    {
                        message = "Click the lemon & lettuce to fill the prawn";
                    }
                    else if (MapController.selectedRestaurant == 4)
                    {
                        message = "Click on the tomato and beans to place inside the plate.";
                    }
                    else
                    {
                        message = "Click on the bread to place inside the plate";
                    }
                }
                break;
            case 8:
                {
                    // Like case 2, this case does not activate bright itself.
                    entreeIngPart2 = GameObject.Find("IngredientsHolder/Ingredient-04");
                    ViewportPosition = Cam.WorldToViewportPoint(entreeIngPart2.transform.position);
                    WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                    bright.anchoredPosition = WorldObject_ScreenPosition;
                    MonoBehaviour[] comp = entreeIngPart2.GetComponents<MonoBehaviour>();

                    for (int j = 0; j < comp.Length; j++)
                    {
                        comp[j].enabled = true;
                    }

                    desiredTutorialArrowPos = new Vector3(entreeIngPart2.transform.position.x - 0.5f, entreeIngPart2.transform.position.y + 2f, tutorialArrow.transform.position.z);

                    if (MapController.selectedRestaurant == 2)
                    {
                        message = "Click the Prawn to place on the griller";
                    }
                    else if (MapController.selectedRestaurant == 4)
                    {
                        message = "Click the sausage to place inside the pan and wait for it to cook.";
                    }
                    else
                    {
                        message = "Click on the egg place inside the fryer and wait for cook";
                    }
                }
                break;
            case 9:
                {
                    // Same rule as step 3: KitchenWare/4_1 must have a child at this point.
                    entreeIngPart2Movement = GameObject.Find("KitchenWare/4_1").transform.GetChild(0).gameObject;

                    ViewportPosition = Cam.WorldToViewportPoint(entreeIngPart2Movement.transform.position);
                    WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                    bright.anchoredPosition = WorldObject_ScreenPosition;
                    MonoBehaviour[] comp = entreeIngPart2Movement.GetComponents<MonoBehaviour>();


                    for (int j = 0; j < comp.Length; j++)
                    {
                        comp[j].enabled = true;
                    }

                    desiredTutorialArrowPos = new Vector3(entreeIngPart2Movement.transform.position.x - 0.5f, entreeIngPart2Movement.transform.position.y + 2f, tutorialArrow.transform.position.z);

                    ViewportPosition = Cam.WorldToViewportPoint(entreeIngPart2Movement.transform.position);
                    WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                    dragArrow.anchoredPosition = WorldObject_ScreenPosition;
                    dragArrow.gameObject.SetActive(true);

                    Debug.Log("Restaurant Number:\t" + MapController.selectedRestaurant);
                    // Prawn, sausage and egg drags each get their own length and angle: 80 units
                    // at 285°, 265 at 90°, and 130 at 270°.
                    if (MapController.selectedRestaurant == 2)
                    {
                        dragArrow.sizeDelta = new Vector2(46, 80);
                        dragArrow.transform.localRotation = Quaternion.Euler(0, 0, 285);
                        message = "Drag the Prawn onto plate";
                    }
                    else if (MapController.selectedRestaurant == 4)
                    {
                        dragArrow.sizeDelta = new Vector2(46, 265);
                        dragArrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
                        message = "Drag the sausage onto the plate.";
                    }
                    else
                    {
                        dragArrow.sizeDelta = new Vector2(46, 130);
                        dragArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
                        message = "Drag the egg into the bread";
                    }
                }
                break;
            case 11:
                //Refill Buttons
                int dish1 = DishCounter.GetMainDishPart01();
                int dish2 = DishCounter.GetMainDishPart02();

                // The restock button shown is the one of the first tray that has run out.
                if (dish1 < 1)
                {
                    RefillBtn = GameObject.Find("RefillButtons/Refill01").gameObject;
                }
                else if (dish2 < 1)
                {
                    RefillBtn = GameObject.Find("RefillButtons/Refill03").gameObject;
                }
                else
                {
                    // With both main counts at 1 or more, the appetizer part01 count decides:
                    // below 1 gives Refill02, otherwise Refill04. Refill04 is therefore also
                    // chosen when no count is below 1.
                    RefillBtn = GameObject.Find(DishCounter.GetAppetizerPart01() < 1 ? "RefillButtons/Refill02" : "RefillButtons/Refill04").gameObject;
                }

                ViewportPosition = Cam.WorldToViewportPoint(RefillBtn.transform.position);
                WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                bright.anchoredPosition = WorldObject_ScreenPosition;

                if (!bright.gameObject.activeInHierarchy)
                {
                    bright.gameObject.SetActive(true);
                }

                comps = RefillBtn.GetComponents<MonoBehaviour>();
                for (int j = 0; j < comps.Length; j++)
                {
                    comps[j].enabled = true;
                }

                desiredTutorialArrowPos = new Vector3(RefillBtn.transform.position.x - 0.5f, RefillBtn.transform.position.y + 2f, tutorialArrow.transform.position.z);

                message = "You have run out of an Ingredient! Tap the Restock Button.";

                break;
            case 12:

                dish1 = DishCounter.GetMainDishPart01();
                dish2 = DishCounter.GetMainDishPart02();

                // Only the two main counts are checked here. When neither is below 1, RefillBtn
                // keeps whichever button it was last assigned, such as step 11's.
                if (dish1 < 1)
                {
                    RefillBtn = GameObject.Find("RefillButtons/Refill01").gameObject;
                }
                else if (dish2 < 1)
                {
                    RefillBtn = GameObject.Find("RefillButtons/Refill03").gameObject;
                }

                ViewportPosition = Cam.WorldToViewportPoint(RefillBtn.transform.position);
                WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                bright.anchoredPosition = WorldObject_ScreenPosition;

                if (!bright.gameObject.activeInHierarchy)
                {
                    bright.gameObject.SetActive(true);
                }

                comps = RefillBtn.GetComponents<MonoBehaviour>();
                for (int j = 0; j < comps.Length; j++)
                {
                    comps[j].enabled = true;
                }

                desiredTutorialArrowPos = new Vector3(RefillBtn.transform.position.x - 0.5f, RefillBtn.transform.position.y + 2f, tutorialArrow.transform.position.z);

                message = "Food Takes Time to Restock. If You need it immediately, You can Tap This. Try It!";

                break;

            case 13:
                // Steps 13 to 16 freeze time and show OK. OnOKButton unpauses before it starts the
                // delayed teardown, because a WaitForSeconds never ends at scale 0.
                PauseTime();
                OKBtn.SetActive(true);
                TutName = "dressing";

                Dressing01 = GameObject.Find("DressingsHolder/Dressing1").gameObject;

                ViewportPosition = Cam.WorldToViewportPoint(Dressing01.transform.position);
                WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                bright.anchoredPosition = WorldObject_ScreenPosition;

                if (!bright.gameObject.activeInHierarchy)
                {
                    bright.gameObject.SetActive(true);
                }

                comps = Dressing01.GetComponents<MonoBehaviour>();
                for (int j = 0; j < comps.Length; j++)
                {
                    comps[j].enabled = true;
                }

                desiredTutorialArrowPos = new Vector3(Dressing01.transform.position.x - 0.5f, Dressing01.transform.position.y + 2f, tutorialArrow.transform.position.z);

                if (MapController.selectedRestaurant == 2)
                {
                    message = "Congratz! You just Unlocked Sauce For Fish.";
                }
                else if (MapController.selectedRestaurant == 4)
                {
                    message = "Congratz! You just Unlocked Sause.";
                }
                else
                {
                    message = "Congratz! You just unlocked Cheese Toppings for Burger.";
                }
                // RemoveDressingTutorial reads this value back: 1 marks completion slot 1, 2 marks
                // slot 3, and 3 marks slot 4 for the current restaurant.
                PlayerPrefs.SetInt(SharedPreferences.DressingNumber, 1);
                break;

            case 14:
                PauseTime();
                OKBtn.SetActive(true);
                TutName = "dressing";
                Dressing02 = GameObject.Find("DressingsHolder/Dressing2").gameObject;

                ViewportPosition = Cam.WorldToViewportPoint(Dressing02.transform.position);
                WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                bright.anchoredPosition = WorldObject_ScreenPosition;

                if (!bright.gameObject.activeInHierarchy)
                {
                    bright.gameObject.SetActive(true);
                }

                comps = Dressing02.GetComponents<MonoBehaviour>();
                for (int j = 0; j < comps.Length; j++)
                {
                    comps[j].enabled = true;
                }

                desiredTutorialArrowPos = new Vector3(Dressing02.transform.position.x - 0.5f, Dressing02.transform.position.y + 2f, tutorialArrow.transform.position.z);

                if (MapController.selectedRestaurant == 2)
                {
                    message = "Congratz! Now You can Add Fries in your Fish Plate.";
                }
                else if (MapController.selectedRestaurant == 4)
                {
                    message = "Congratz! You just Unlocked Fries for Chicken.";
                }
                else
                {
                    message = "Congratz! You just Unlocked Lettuce Toppings for Burger.";
                }
                PlayerPrefs.SetInt(SharedPreferences.DressingNumber, 2);

                break;
            case 15:
                PauseTime();
                OKBtn.SetActive(true);
                TutName = "dressing";
                Dressing03 = GameObject.Find("DressingsHolder/Dressing3").gameObject;

                ViewportPosition = Cam.WorldToViewportPoint(Dressing03.transform.position);
                WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                bright.anchoredPosition = WorldObject_ScreenPosition;

                if (!bright.gameObject.activeInHierarchy)
                {
                    bright.gameObject.SetActive(true);
                }
                comps = Dressing03.GetComponents<MonoBehaviour>();
                for (int j = 0; j < comps.Length; j++)
                {
                    comps[j].enabled = true;
                }

                desiredTutorialArrowPos = new Vector3(Dressing03.transform.position.x - 0.5f, Dressing03.transform.position.y + 2f, tutorialArrow.transform.position.z);

                if (MapController.selectedRestaurant == 2)
                {
                    message = "Congratz! You just Unlocked Ketchup For Prawns.";
                }
                else if (MapController.selectedRestaurant == 4)
                {
                    message = "Congratz! You just Unlocked Ketchup for Your HotDog.";
                }
                else
                {
                    message = "Congratz! You just unlocked sausage for Bread.";
                }
                PlayerPrefs.SetInt(SharedPreferences.DressingNumber, 3);

                break;

                
                case 16:
                // Side-order unlock. Setting TutName to "sideorder" makes OK run
                // StopSideOrderTutorial, which records the side-order tutorial for the restaurant.
                PauseTime();
                OKBtn.SetActive(true);
                sideOrder = GameObject.Find("SideOrder/SideOrderDish");
                TutName = "sideorder";
                ViewportPosition = Cam.WorldToViewportPoint(sideOrder.transform.position);
                WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                bright.anchoredPosition = WorldObject_ScreenPosition;

                if (!bright.gameObject.activeInHierarchy)
                {
                    bright.gameObject.SetActive(true);
                }
                comps = sideOrder.GetComponents<MonoBehaviour>();
                for (int j = 0; j < comps.Length; j++)
                {
                    comps[j].enabled = true;
                }

                desiredTutorialArrowPos = new Vector3(sideOrder.transform.position.x - 0.5f, sideOrder.transform.position.y + 2f, tutorialArrow.transform.position.z);

                if (MapController.selectedRestaurant == 2)
                {
                    message = "Congratz! You have just Unlocked Fish B.B.Q.";
                }
                else if (MapController.selectedRestaurant == 4)
                {
                    message = "Congratz! You have Unlocked SideOrder.";
                }
                else
                {
                    message = "Congratz! You have Unlocked Fries as Extra Order.";
                }
                break;

            // Freezes time and routes OK to the patience branch, but has no target or message.
            // After the switch the hint is therefore empty and the arrow does not move.
            case 17:

                PauseTime();
                TutName = "patience";
                break;
            // Like step 19, this step re-enables the glass's components, so the glass can be
            // touched while the message asks the player to tap it.
            case 18:
                dragArrow.gameObject.SetActive(false);
                DrinkGlass = GameObject.Find("DrinksHolder/0");

                ViewportPosition = Cam.WorldToViewportPoint(DrinkGlass.transform.position);
                WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                bright.anchoredPosition = WorldObject_ScreenPosition;

                if (!bright.gameObject.activeInHierarchy)
                {
                    bright.gameObject.SetActive(true);
                }

                comps = DrinkGlass.GetComponents<MonoBehaviour>();
                for (int j = 0; j < comps.Length; j++)
                {
                    comps[j].enabled = true;
                }

                desiredTutorialArrowPos = new Vector3(DrinkGlass.transform.position.x - 0.5f, DrinkGlass.transform.position.y + 2f, tutorialArrow.transform.position.z);

                if (MapController.selectedRestaurant == 2)
                {
                    message = "Click the Cup to Fill it!";
                }
                else if (MapController.selectedRestaurant == 4)
                {
                    message = "Click the Glass to Fill it!";
                }
                else
                {
                    message = "Click the Glass to Fill it!";
                }



                break;
            case 19:

                dragArrow.gameObject.SetActive(false);
                DrinkGlass = GameObject.Find("DrinksHolder/0");

                ViewportPosition = Cam.WorldToViewportPoint(DrinkGlass.transform.position);
                WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
                bright.anchoredPosition = WorldObject_ScreenPosition;

                if (!bright.gameObject.activeInHierarchy)
                {
                    bright.gameObject.SetActive(true);
                }

                comps = DrinkGlass.GetComponents<MonoBehaviour>();
                for (int j = 0; j < comps.Length; j++)
                {
                    comps[j].enabled = true;
                }

                desiredTutorialArrowPos = new Vector3(DrinkGlass.transform.position.x - 0.5f, DrinkGlass.transform.position.y + 2f, tutorialArrow.transform.position.z);

                if (MapController.selectedRestaurant == 2)
                {
                    message = "Wait to Refill the Cup!";
                }
                else if (MapController.selectedRestaurant == 4)
                {
                    message = "Wait to Refill the Glass!";
                }
                else
                {
                    message = "Wait to Refill the Glass!";
                }

                break;
            default:
                break;
        }

        // Runs for every id, including those without a case, where message is still empty.
        TextBoxTopRight.GetComponent<Text>().text = message;
        tutorialArrow.transform.position = desiredTutorialArrowPos;
    }

    /// <summary>
    /// The id is ignored: this always unlocks the side-order dish and points at it. The arrow sits
    /// 2 units straight above, without the 0.5 left shift of the basic steps, and the highlight and
    /// hint panels are not touched.
    /// </summary>
    public void RunSideOrderTutorialWithStepID(int id)
    {
        Debug.Log("/////RunSideOrderTutorialWithStepID/////");

        sideOrder = GameObject.Find("SideOrder/SideOrderDish");
        MonoBehaviour[] comps = sideOrder.GetComponents<MonoBehaviour>();
        for (int j = 0; j < comps.Length; j++)
        {
            comps[j].enabled = true;
        }


        tutorialArrow.transform.position = new Vector3(sideOrder.transform.position.x, sideOrder.transform.position.y + 2f, tutorialArrow.transform.position.z);
    }

    /// <summary>
    /// Leaves the current step by switching its target's scripts back off, then increments stepID.
    /// It does not show the next step; RunBasicTutorialWithStepID has to be called with the new
    /// value for that.
    /// </summary>
    public void PropogateToNextStep()
    {
        switch (stepID)
        {
            case 1:

                // The null check also skips a target that Unity has destroyed, because destroyed
                // objects compare equal to null.
                if (mainIngredientPart1 != null)
                {
                    MonoBehaviour[] comps = mainIngredientPart1.GetComponents<MonoBehaviour>();
                    for (int j = 0; j < comps.Length; j++)
                    {
                        comps[j].enabled = false;
                    }
                }
               

                break;
            case 2:

                if (mainIngredientPart2 != null)
                {
                    MonoBehaviour[] comps = mainIngredientPart2.GetComponents<MonoBehaviour>();
                    for (int j = 0; j < comps.Length; j++)
                    {
                        comps[j].enabled = false;
                    }
                }
               

                break;
            case 3:

                if (mainIngredientPart2Movement != null)
                {
                    MonoBehaviour[] comps = mainIngredientPart2Movement.GetComponents<MonoBehaviour>();
                    for (int j = 0; j < comps.Length; j++)
                    {
                        comps[j].enabled = false;
                    }
                }
               

                break;
            case 6:

                if (mainIngredientDressing != null)
                {
                    MonoBehaviour[] comps = mainIngredientDressing.GetComponents<MonoBehaviour>();
                    for (int j = 0; j < comps.Length; j++)
                    {
                        comps[j].enabled = false;
                    }
                }
               

                break;
            case 7:

                if (entreeIngPart1 != null)
                {
                    MonoBehaviour[] comps = entreeIngPart1.GetComponents<MonoBehaviour>();
                    for (int j = 0; j < comps.Length; j++)
                    {
                        comps[j].enabled = false;
                    }
                }


                break;
            case 8:

                if (entreeIngPart2 != null)
                {
                    MonoBehaviour[] comps = entreeIngPart2.GetComponents<MonoBehaviour>();
                    for (int j = 0; j < comps.Length; j++)
                    {
                        comps[j].enabled = false;
                    }
                }
               

                break;
            case 9:

                if (entreeIngPart2Movement != null)
                {
                    MonoBehaviour[] comps = entreeIngPart2Movement.GetComponents<MonoBehaviour>();
                    for (int j = 0; j < comps.Length; j++)
                    {
                        comps[j].enabled = false;
                    }
                }
               

                break;
            case 10:

                if (entreeIngDressing != null)
                {
                    MonoBehaviour[] comps = entreeIngDressing.GetComponents<MonoBehaviour>();
                    for (int j = 0; j < comps.Length; j++)
                    {
                        comps[j].enabled = false;
                    }
                }
               

                break;
            // Any other step (4, 5, or 11 and up) only advances the counter.
            default:
                break;
        }

        stepID++;
    }

    /// <summary>
    /// Starts the closing chain of the basic tutorial. The arrow and middle panel go away at once,
    /// and AddDelay waits 1.5 s of scaled time before the trash-bin hint.
    /// </summary>
    public void FinishTutorialSteps()
    {
        Debug.Log("-> here");
        tutorialArrow.SetActive(false);
        TutorialImgMid.SetActive(false);

        StartCoroutine(AddDelay(1.5f));
    }

    /// <summary>
    /// After the wait the scale drops to 0.1. The later waits in the chain (0.5, 0.05 and 0.3 s)
    /// therefore take about 5, 0.5 and 3 real seconds, unless something else changes the scale
    /// first.
    /// </summary>
    IEnumerator AddDelay(float delay)
    {
        dragArrow.gameObject.SetActive(false);
        yield return new WaitForSeconds(delay);
    

        PauseTimeForFinishingSteps();
        tutorialArrow.SetActive(true);
        // The top-right panel shown here is hidden again by the first statement of
        // RunBasicTutorialFinishingSteps, in the same frame.
        TutorialImgTopRight.SetActive(true);
        RunBasicTutorialFinishingSteps();

    }

    /// <summary>
    /// Switches to the middle panel and points the highlight and arrow at the object tagged
    /// "trashbin". Any tutorialType other than Tut_Basic gets the wrong-dressing wording.
    /// </summary>
    void RunBasicTutorialFinishingSteps()
    {
        TutorialImgTopRight.SetActive(false);

        TutorialImgMid.SetActive(true);
        GameObject trashBin = GameObject.FindGameObjectWithTag("trashbin");
        Vector2 ViewportPosition = Cam.WorldToViewportPoint(trashBin.transform.position);
        Vector2 WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
        bright.anchoredPosition = WorldObject_ScreenPosition;

        string message = string.Empty;

        if (tutorialType == TutorialType.Tut_Basic)
        {
            message = "Burn something need to throw in trash";
        }
        else
        {
            message = "Wrong dressing need to throw item in trash";
        }

        tutorialArrow.transform.position = new Vector3(trashBin.transform.position.x, trashBin.transform.position.y + 2f, tutorialArrow.transform.position.z);

        TextBoxMid.GetComponent<Text>().text = message;

        // Assigned directly, whatever step was active before.
        stepID = 4;
        // At a time scale of 0.1, this half-second wait lasts about 5 real seconds.
        StartCoroutine(ChangeBasicTutorialFinishingStep(0.5f));

       

    }

    /// <summary>
    /// Ends the trash hint: hides the highlight, moves the middle panel 50 units down, hides the
    /// arrow's first child and chains to TutorialFinished. The move is relative, so each run of
    /// this chain lowers the panel another 50 units.
    /// </summary>
    IEnumerator ChangeBasicTutorialFinishingStep(float delay)
    {
        yield return new WaitForSeconds(delay);
        bright.gameObject.SetActive(false);

        TutorialImgMid.GetComponent<RectTransform>().position = new Vector3(TutorialImgMid.GetComponent<RectTransform>().position.x, TutorialImgMid.GetComponent<RectTransform>().position.y - 50, TutorialImgMid.GetComponent<RectTransform>().position.z);
        tutorialArrow.transform.GetChild(0).gameObject.SetActive(false);
        StartCoroutine(TutorialFinished(0.05f));
    }

    /// <summary>
    /// Slows time, loads a description sprite from Resources onto the arrow's second child, then
    /// joins the shared ending. For restaurant 2 at stepID 3 the path is
    /// "GUI/Restaurant-2/Tutorial/Cook/tutorialDescription3". The 0.5 s wait then takes about 5
    /// real seconds.
    /// </summary>
    public void RunSideOrderTutorialFinishingSteps()
    {
        PauseTimeForFinishingSteps();

        GameObject sideOrderDish = GameObject.Find("SideOrder/SideOrderDish");

        string iconPath = "GUI/Restaurant-" + MapController.selectedRestaurant + "/Tutorial/Cook/" + "tutorialDescription" + stepID;

        tutorialArrow.transform.GetChild(0).gameObject.SetActive(false);

        tutorialArrow.transform.GetChild(1).transform.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(iconPath);

        tutorialArrow.transform.position = new Vector3(sideOrderDish.transform.position.x, sideOrderDish.transform.position.y + 2f, tutorialArrow.transform.position.z);

        StartCoroutine(TutorialFinished(0.5f));
    }

    /// <summary>
    /// Shared ending for the basic and side-order finishing chains. After the wait it shows the
    /// completion text and hands over to LetsEnd.
    /// </summary>
    IEnumerator TutorialFinished(float delay)
    {
        yield return new WaitForSeconds(delay);
        TextBoxMid.GetComponent<Text>().text = "Hurray! You have completed the training. Here come your first Customer";

        StartCoroutine(LetsEnd());

    }

    /// <summary>
    /// Top-bar walkthrough. It hides the step arrow and panels, shows the pointer, the Next button
    /// and the middle panel, and restarts the Next fill so the button cannot be pressed again
    /// straight away. Page 0 points at the timer, page 1 at the coins, and page 2 closes the
    /// walkthrough through LetsEnd.
    /// </summary>
    void demoUI(int id)
    {
        tutorialArrow.SetActive(false);
        TutorialImgTopRight.SetActive(false);
        TutorialImgMid.SetActive(false);
        genArrow.SetActive(true);
        NextBtn.SetActive(true);
        TutorialImgMid.SetActive(true);

        NextButtonStyle();


		switch (id) {
		case 0:
                // The pointer sits 15 units right of and 105 below the item. bright is moved onto
                // the item by copying its world position rather than through anchoredPosition.
                genArrow.transform.position = new Vector3(timer.transform.position.x + 15, timer.transform.position.y - 105, timer.transform.position.z);
                TextBoxMid.GetComponent<Text>().text = "Time! You need to serve Customers before it reaches Zero";
                bright.gameObject.transform.position = new Vector3(timer.transform.position.x, timer.transform.position.y, timer.transform.position.z);
			break;
		case 1:
                genArrow.transform.position = new Vector3(money.transform.position.x + 15, money.transform.position.y - 105, money.transform.position.z);
                TextBoxMid.GetComponent<Text>().text = "Coins! You need to Earn target coins to unlock next level";
                bright.gameObject.transform.position = new Vector3(money.transform.position.x, money.transform.position.y, money.transform.position.z);
			break;
        case 2:
                bright.gameObject.SetActive(false);
                NextBtn.SetActive(false);
                genArrow.SetActive(false);
                // A relative shift of 40 left and 150 up from wherever the panel currently is.
                TutorialImgMid.GetComponent<RectTransform>().position = new Vector3(TutorialImgMid.GetComponent<RectTransform>().position.x - 40, TutorialImgMid.GetComponent<RectTransform>().position.y + 150, TutorialImgMid.GetComponent<RectTransform>().position.z);
                TextBoxMid.GetComponent<Text>().text = "Hurray! You have completed the training. Here come your first Customer";
			// Records the walkthrough as done before the shared ending runs.
			PlayerPrefs.SetString("TopBarTutCompleted", "true");
                StartCoroutine(LetsEnd());
			break;
		default:
			break;
		}
		
	}

    /// <summary>
    /// Increments before showing, so starting from 0 the presses show pages 1 and 2. Any further
    /// press runs only the part of demoUI above its switch.
    /// </summary>
    public void NextStep()
    {
        demoUIID = demoUIID + 1;
		demoUI(demoUIID);
    }

	/// <summary>
	/// Final teardown of the basic tutorial. The 0.3 s wait is about 3 real seconds when the scale
	/// is 0.1. It then unlocks every touchable object, sets the scale to 1, lets the game
	/// controller create customers and resets the timer flags.
	/// </summary>
	IEnumerator LetsEnd(){
        yield return new WaitForSeconds(0.3f);

        TutorialImgMid.SetActive(false);

        DisableAllTouchableObjects(false);

        isTutorialActive = false;
        
        // tutorialCompleted is a key table indexed by restaurant and slot. Any value other than
        // "true", including a key that was never set, marks slot 0, and "true" marks slot 5.
        if (PlayerPrefs.GetString(SharedPreferences.isDishTwoActive) != "true")
        {
            PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 0], 1);
        }
        else
        {
            PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 5], 1);
        }

			UnPauseTimeForFinishingSteps();
			// SendMessage calls AllowCustomerCreation on any component of the game controller
			// object. Unity logs an error if no component receives it.
			gameController.SendMessage("AllowCustomerCreation");
        PlayerPrefs.SetString(SharedPreferences.canTimeStart, "true");
        PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "false");

		}

    /// <summary>
    /// Points the highlight and arrow at the stove object itself rather than its child, with the
    /// step offsets, and shows a waiting text. It changes neither stepID nor any component's
    /// enabled state.
    /// </summary>
    public void HighLight1stStove()
    {
        
        Vector2 ViewportPosition = Cam.WorldToViewportPoint(StoveMain.transform.position);
        Vector2 WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
        tutorialArrow.transform.position = new Vector3(StoveMain.transform.position.x - 0.5f, StoveMain.transform.position.y + 2f, tutorialArrow.transform.position.z);
        bright.anchoredPosition = WorldObject_ScreenPosition;
        TextBoxTopRight.GetComponent<Text>().text = "Wait Its Cooking";

    }

    public void HighLight2ndStove()
    {
        Vector2 ViewportPosition = Cam.WorldToViewportPoint(StoveEntree.transform.position);
        Vector2 WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
        tutorialArrow.transform.position = new Vector3(StoveEntree.transform.position.x - 0.5f, StoveEntree.transform.position.y + 2f, tutorialArrow.transform.position.z);
        bright.anchoredPosition = WorldObject_ScreenPosition;
        TextBoxTopRight.GetComponent<Text>().text = "Wait Its Cooking";

    }

    /// <summary>
    /// Hides the drag arrow, then Dish1 jumps to step 7, bypassing steps 4 to 6.
    /// </summary>
    public void Dish1Cooked()
    {
        dragArrow.gameObject.SetActive(false);
        StartCoroutine(Dish1());

    }

    /// <summary>
    /// Highlights allTouchableObjects[0] with a "Done" hint for 0.7 s of scaled time, then shows
    /// step 7. PropogateToNextStep is not called, so the previous target's scripts stay as they
    /// were.
    /// </summary>
    IEnumerator Dish1()
    {
			Vector2 ViewportPosition = Cam.WorldToViewportPoint(allTouchableObjects[0].transform.position);
			Vector2 WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
			bright.anchoredPosition = WorldObject_ScreenPosition;
			TextBoxTopRight.GetComponent<Text>().text = "Done";
			yield return new WaitForSeconds(0.7f);
		stepID = 7;
		RunBasicTutorialWithStepID(stepID);
    }

    public void Dish2Cooked()
    {
        StartCoroutine(Dish2());

    }

    /// <summary>
    /// Same pattern for allTouchableObjects[3], with a 0.01 s pause and a jump to step 18, the
    /// drink-glass step.
    /// </summary>
    IEnumerator Dish2()
    {
        Vector2 ViewportPosition = Cam.WorldToViewportPoint(allTouchableObjects[3].transform.position);
        Vector2 WorldObject_ScreenPosition = new Vector2(ViewportPosition.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f, ViewportPosition.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
        bright.anchoredPosition = WorldObject_ScreenPosition;
        TextBoxTopRight.GetComponent<Text>().text = "Done";
        yield return new WaitForSeconds(0.01f);
		stepID = 18;
		RunBasicTutorialWithStepID(stepID);

    }

    /// <summary>
    /// Empties the Next button's image fill and blocks clicks. fillIt refills the image and then
    /// re-enables the button.
    /// </summary>
    void NextButtonStyle()
    {
        NextBtn.GetComponent<Image>().fillAmount = 0;
        NextBtn.GetComponent<Button>().interactable = false;
        StartCoroutine(fillIt());
    }

    IEnumerator fillIt()
    {
        // Image clamps fillAmount to 0–1, so five additions of 0.2 land on exactly 1 and end the
        // loop. That takes about 0.1 s of scaled time, and the wait does not advance while the
        // scale is 0.
        while (NextBtn.GetComponent<Image>().fillAmount != 1)
        {
            yield return new WaitForSeconds(0.02f);
            NextBtn.GetComponent<Image>().fillAmount = NextBtn.GetComponent<Image>().fillAmount + 0.2f;
        }
        NextBtn.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Teardown for the refill steps. It is the same cleanup as the other endings, with no wait and
    /// no completion slot written.
    /// </summary>
    public void FinishRefillButtonTut()
    {
        TutorialImgMid.SetActive(false);
        TutorialImgTopRight.SetActive(false);
        bright.gameObject.SetActive(false);
        tutorialArrow.SetActive(false);
        DisableAllTouchableObjects(false);
        isTutorialActive = false;
        UnPauseTimeForFinishingSteps();
        gameController.SendMessage("AllowCustomerCreation");
        PlayerPrefs.SetString(SharedPreferences.canTimeStart, "true");
        PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "false");
    }

    /// <summary>
    /// OnOKButton starts this after UnPauseTime, and its 0.1 s wait needs a non-zero scale.
    /// DressingNumber from steps 13 to 15 picks the completion slot; any other value sets none.
    /// </summary>
    IEnumerator RemoveDressingTutorial()
    {
        yield return new WaitForSeconds(0.1f);

        OKBtn.SetActive(false);
        tutorialArrow.SetActive(false);
        TutorialImgMid.SetActive(false);
        TutorialImgTopRight.SetActive(false);
        bright.gameObject.SetActive(false);
        DisableAllTouchableObjects(false);
        isTutorialActive = false;
        UnPauseTimeForFinishingSteps();
        gameController.SendMessage("AllowCustomerCreation");
        if (PlayerPrefs.GetInt(SharedPreferences.DressingNumber) == 1)
        {
            PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 1], 1);
        }
        else if (PlayerPrefs.GetInt(SharedPreferences.DressingNumber) == 2)
        {
            PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 3], 1);

        }
        else if (PlayerPrefs.GetInt(SharedPreferences.DressingNumber) == 3)
        {
            PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[MapController.selectedRestaurant, 4], 1);

        }
        PlayerPrefs.SetString(SharedPreferences.canTimeStart, "true");
        PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "false");

    }

	/// <summary>
	/// Delayed form of StopSideOrderTutorial. After 3 s of scaled time it runs the same teardown
	/// and records the restaurant's side-order tutorial as done.
	/// </summary>
	IEnumerator RemoveSideOrderTutorial()
	{
		yield return new WaitForSeconds(3f);
		tutorialArrow.SetActive(false);
		TutorialImgMid.SetActive(false);
		TutorialImgTopRight.SetActive(false);
		bright.gameObject.SetActive(false);
		DisableAllTouchableObjects(false);
		isTutorialActive = false;
		UnPauseTimeForFinishingSteps();
		gameController.SendMessage("AllowCustomerCreation");
		PlayerPrefs.SetString(SharedPreferences.SideOrderTut[MapController.selectedRestaurant], "true");
        PlayerPrefs.SetString(SharedPreferences.canTimeStart, "true");
        PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "false");

	}

	/// <summary>
	/// Immediate side-order teardown, which the "sideorder" branch of OnOKButton uses.
	/// </summary>
	public void StopSideOrderTutorial()
	{
		tutorialArrow.SetActive(false);
		TutorialImgMid.SetActive(false);
		TutorialImgTopRight.SetActive(false);
		bright.gameObject.SetActive(false);
		DisableAllTouchableObjects(false);
		isTutorialActive = false;
		UnPauseTimeForFinishingSteps();
		gameController.SendMessage("AllowCustomerCreation");
		PlayerPrefs.SetString(SharedPreferences.SideOrderTut[MapController.selectedRestaurant], "true");
        PlayerPrefs.SetString(SharedPreferences.canTimeStart, "true");
        PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "false");

	}

	/// <summary>
	/// Shared teardown for the patience and stop-timer pop-ups. It writes no completion key because
	/// OnOKButton sets those flags itself.
	/// </summary>
	IEnumerator RemoveFreezePatienceTutorial()
    {
        yield return new WaitForSeconds(0.1f);
        OKBtn.SetActive(false);
        TutorialImgMid.SetActive(false);
        TutorialImgTopRight.SetActive(false);
        bright.gameObject.SetActive(false);
        tutorialArrow.SetActive(false);
        DisableAllTouchableObjects(false);
        isTutorialActive = false;
        UnPauseTimeForFinishingSteps();
        gameController.SendMessage("AllowCustomerCreation");
        PlayerPrefs.SetString(SharedPreferences.canTimeStart, "true");
        PlayerPrefs.SetString(SharedPreferences.isTimerStopped, "false");

    }

	/// <summary>
	/// Restores the saved scale first so the delayed teardowns can run, then dispatches on TutName.
	/// An unmatched TutName, such as the "tutorial" set in Awake, only unpauses.
	/// </summary>
	public void OnOKButton()
	{
		UnPauseTime();
		if (TutName == "dressing")
		{
			StartCoroutine(RemoveDressingTutorial());
		}
		else if (TutName == "patience")
		{
            

            // The pop-up closes at once through RemovePatienceTut, and the rest of the cleanup
            // follows 0.1 s later.
            PlayerPrefs.SetString(SharedPreferences.isPatienceFreezeTutorialCompleted, "true");
            RemovePatienceTut();
            StartCoroutine(RemoveFreezePatienceTutorial());
		}
		else if (TutName == "sideorder")
		{
            OKBtn.SetActive(false);
			StopSideOrderTutorial();
		}
		else if (TutName == "stopTimer")
		{
            RemovePatienceTut();
			PlayerPrefs.SetString(SharedPreferences.isTimeFreezeTutorialCompleted, "true");
			StartCoroutine(RemoveFreezePatienceTutorial());
		}
	}

    /// <summary>
    /// Fills the shared pop-up's text child, found at Canvas/PatienceTut/Image/Text, freezes time
    /// and routes OK to the patience branch. "FreezePatienceCompleted" is written as soon as the
    /// pop-up opens, before OK is pressed.
    /// </summary>
    public void ShowPatienceTut()
    {
        string message = "This customer will not wait more to cook the Food. Tap Here to Freeze Patience.";
        TutName = "patience";
        GameObject.Find("Canvas").gameObject.transform.Find("PatienceTut").gameObject.transform.Find("Image").gameObject.transform.Find("Text").GetComponent<Text>().text = message;
        PauseTime();
        PatienceTut.SetActive(true);
		PlayerPrefs.SetString("FreezePatienceCompleted", "true");

    }

	/// <summary>
	/// Same pop-up with the timer text. "stopTimer" makes OK record isTimeFreezeTutorialCompleted,
	/// while "StopTimeCompleted" is written on opening.
	/// </summary>
	public void ShowStopTimerTut()
	{
        string message = "You don't have more Time to serve All Customers. Tap Here to Freeze Game Timer.";
        GameObject.Find("Canvas").gameObject.transform.Find("PatienceTut").gameObject.transform.Find("Image").gameObject.transform.Find("Text").GetComponent<Text>().text = message;
		TutName = "stopTimer";
		PauseTime();
		PatienceTut.SetActive(true);
		PlayerPrefs.SetString("StopTimeCompleted", "true");

	}

    /// <summary>
    /// Resumes at the saved scale and hides the pop-up. In the OK paths,
    /// RemoveFreezePatienceTutorial runs afterwards and sets the scale to a fixed 1.
    /// </summary>
    public void RemovePatienceTut()
    {
        UnPauseTime();
        PlayerPrefs.SetString("completed", "true");
        PatienceTut.SetActive(false);

    }


}
