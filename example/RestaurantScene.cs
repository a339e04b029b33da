// The five restaurant scenes (build index 4..8): the level's controller, kitchen, customers' seats,
// HUD and popups, pause, refills and the lesson's objects. Restaurants 0, 2, 4 cook, 1 and 3 bake.
// World layout (camera x -8.9..8.9, y -5..5): seats along y 3, serving plate at (0, 0.8), kitchen
// wares along y -0.8 (upgraded stoves below), trays, dressings, drinks and side order further down.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Builds a restaurant level's world, canvas and controllers in code; the restaurant number only
/// decides which lesson controller is added.
/// </summary>
public static class RestaurantScene
{
    public static void Compose(int restaurant)
    {
        Build.Add<GameData>("GameData");
        var camera = Build.Camera();
        camera.gameObject.AddComponent<CameraController>();
        var canvas = Build.Canvas();
        var c = canvas.gameObject;

        // The kitchen.
        var kitchen = Build.Obj("KitchenWare");
        // Indexed [kind, slot]; kinds 0 and 1 have only slot 0, so entries such as [0, 1] stay
        // null.
        var wares = new GameObject[4, 3];
        float[] wareX = { -6f, -3.5f, 1.5f, 4f };
        for (int slot = 0; slot < 3; slot++)
            for (int kind = 0; kind < 4; kind++)
            {
                // Skips the upgraded slots of the first two kinds, giving eight wares: 1_1, 2_1,
                // 3_1..3_3 and 4_1..4_3.
                if (slot > 0 && kind < 2) continue;
                // Slot 0 is active and the upgrades inactive; y = -0.8 - 1.3 × slot gives -0.8,
                // -2.1 and -3.4, so each upgrade sits under the base ware.
                var ware = Build.Obj((kind + 1) + "_" + (slot + 1), kitchen, slot == 0).At(wareX[kind], -0.8f - 1.3f * slot);
                wares[kind, slot] = ware;
                // Only kinds 2 and 3 cook; each gets its own AudioSource as the handler's sound.
                if (kind >= 2) ware.AddComponent<CookingWareHandler_0>().cookingSfx = ware.AddComponent<AudioSource>();
            }
        var ingredients = Build.Obj("IngredientsHolder");
        var trays = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Trays at x = -7.5 + 1.6i, that is -7.5, -5.9, -4.3 and -2.7 on y -4.2, each scaled
            // to 1.2 by 1 with a box collider and given factory ID i + 1.
            trays[i] = Build.Obj("Ingredient-0" + (i + 1), ingredients).At(-7.5f + 1.6f * i, -4.2f, 0, 1.2f, 1f);
            trays[i].AddComponent<IngredientsController>().factoryID = i + 1;
        }
        var dressingsHolder = Build.Obj("DressingsHolder");
        var dressings = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Dressings start inactive with the tag "ingredient", one above another at x -1.2 and
            // y -1.6, -2.5 and -3.4.
            dressings[i] = Build.Obj("Dressing" + (i + 1), dressingsHolder, false, "ingredient").At(-1.2f, -1.6f - 0.9f * i, 0, 0.7f, 0.7f);
            var handler = dressings[i].AddComponent<DressingIngredientsHandler_0>();
            handler.factoryID = i + 1;
            var prefab = Engine.Prefab("Dressing-" + (i + 1));
            prefab.AddComponent<DressingMover_0>().enabled = false;
            // All three entries are the same prefab, whose DressingMover_0 starts disabled.
            handler.ingredientsArray = new[] { prefab, prefab, prefab };
            dressings[i].AddComponent<Movmentchecking>();
        }
        var drinksHolder = Build.Obj("DrinksHolder");
        var drinks = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Drinks are named "0" to "2" and only the first starts active; all three share
            // factory ID 7, and the side dish uses 8, after the trays' 1 to 4.
            drinks[i] = Build.Obj(i.ToString(), drinksHolder, i == 0).At(7.2f, -2f - 1f * i, 0, 0.8f, 0.8f);
            drinks[i].AddComponent<IngredientsController>().factoryID = 7;
        }
        var sideOrder = Build.Obj("SideOrder");
        var sideDish = Build.Obj("SideOrderDish", sideOrder, false).At(0.4f, -4.2f, 0, 0.8f, 0.8f);
        sideDish.AddComponent<IngredientsController>().factoryID = 8;
        // The plate and the trash bin are placed without a size, so At gives them no collider.
        Build.Obj("ServerPlate", null, true, "serverPlate").At(0f, 0.8f).AddComponent<MeshRenderer>();
        Build.Obj("TrashBin", null, true, "trashbin").At(7.5f, -0.8f);
        // The bell's source starts disabled, holding a ten-second clip.
        var bell = Build.Obj("TimeEndBell").AddComponent<AudioSource>();
        bell.clip = new AudioClip { name = "bell", length = 10f };
        bell.enabled = false;

        // Refill buttons, bars (with the fill image and the gems button) and empty-tray marks, in the
        // refill bar's tray order: 0 main part 1, 1 appetizer part 1, 2 main part 2, 3 appetizer part 2.
        var refill = c.AddComponent<DishRefillBar>();
        var refillButtons = Build.Obj("RefillButtons");
        var refillBars = Build.Obj("RefillBars");
        var emptyTrays = Build.Obj("EmptyTrays");
        refill.FillingBar = new GameObject[4];
        refill.MainRefillBar = new GameObject[4];
        refill.RefillBtn = new GameObject[4];
        refill.GemsBtn = new GameObject[4];
        refill.EmptyTray = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each refill button and bar sit at their tray's x, one row above the tray at y -3.1,
            // while the empty-tray mark takes the tray's own spot.
            float x = trays[i].transform.position.x;
            refill.RefillBtn[i] = Build.Obj("Refill0" + (i + 1), refillButtons, false).At(x, -3.1f);
            // Both buttons pass i, so the handler learns which tray is meant.
            refill.RefillBtn[i].Wire(refill, "RefillButtonPressed", i);
            refill.MainRefillBar[i] = Build.Obj("Bar0" + (i + 1), refillBars, false).At(x, -3.1f);
            refill.FillingBar[i] = Build.Add<Image>("Fill", refill.MainRefillBar[i]).gameObject;
            // The gems button starts inactive inside its bar.
            refill.GemsBtn[i] = Build.Obj("Gems", refill.MainRefillBar[i], false);
            refill.GemsBtn[i].Wire(refill, "GemsButtonPressed", i);
            refill.EmptyTray[i] = Build.Obj("Tray0" + (i + 1), emptyTrays, false).At(x, -4.2f);
        }

        // Seats, coins, freezes and the lesson's objects come after the kitchen; the lesson
        // controller wakes before the level controller hides the food.
        var pickCoins = Build.Obj("PickCoins");
        var coins = new GameObject[4];
        var seats = new Vector3[4];
        for (int i = 0; i < 4; i++)
        {
            // Seats at x -6, -2, 2 and 6 along y 3; each seat's coin pile waits inactive one unit
            // below it.
            seats[i] = new Vector3(-6f + 4f * i, 3f, 0f);
            coins[i] = Build.Obj("CollectableCoins" + i, null, false).At(seats[i].x, 2f);
            Build.Obj("Coins0" + i, pickCoins, false);
        }
        // Hud and Popups make the canvas children that Find looks up below, so they must run
        // first; Find would otherwise make empty objects with the same names.
        Hud(c);
        Popups(c);
        var tut = Tutorial(restaurant, c, trays, dressings, sideDish, wares);

        var gc = Build.Obj("GameController", null, true, "GameController");
        var m = gc.AddComponent<MainGameController>();
        var timerClock = gc.AddComponent<TimerClock>();
        // ClockFreezeSign and PatienceFreezeSign already exist from Hud, so Find returns those
        // inactive texts.
        timerClock.sign = Find(c, "InGameUI/TimerBackground/ClockFreezeSign");
        var freezeClock = gc.AddComponent<FreezeClock>();
        freezeClock.sign = Find(c, "InGameUI/TimerBackground/PatienceFreezeSign");
        gc.AddComponent<AudioSource>();
        m.canvas = canvas;
        m.customers = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Each customer is a prefab tagged "customer" with a CustomerController and an Order
            // text child.
            var customer = Engine.Prefab("Customer" + (i + 1));
            customer.tag = "customer";
            customer.AddComponent<CustomerController>();
            Build.Text("Order", customer);
            m.customers[i] = customer;
        }
        // One flag per seat, all false at first.
        m.availableSeatForCustomers = new bool[4];
        m.seatPositions = seats;
        m.CollectableCoins = coins;
        // The level controller gets the same array instance the refill bar holds, not a copy.
        m.RefillBars = refill.MainRefillBar;
        m.drinksInfo = drinks;
        // Made inside DrinksHolder, so it belongs to the food group passed as AllFoodItems.
        m.drinksDispenser = Build.Obj("DrinksDispenser", drinksHolder).At(7.2f, -1f);
        m.drinksDispenserUpgrades = new[] { new Material { name = "Dispenser1" }, new Material { name = "Dispenser2" }, new Material { name = "Dispenser3" } };
        // The main and entree cooking wares are the kind 2 and kind 3 columns, in slot order.
        m.kitchenMainDishCookingWare = new[] { wares[2, 0], wares[2, 1], wares[2, 2] };
        m.kitchenEntreeDishCookingWare = new[] { wares[3, 0], wares[3, 1], wares[3, 2] };
        m.kitchenMainDishCookingWareWindow = new GameObject[3];
        m.kitchenEntreeDishCookingWareWindow = new GameObject[3];
        // The windows reuse the names 3_1..4_3 but are separate objects under OvenWindows.
        var windows = Build.Obj("OvenWindows");
        for (int i = 0; i < 3; i++)
        {
            m.kitchenMainDishCookingWareWindow[i] = Build.Obj("3_" + (i + 1), windows);
            m.kitchenEntreeDishCookingWareWindow[i] = Build.Obj("4_" + (i + 1), windows);
        }
        m.Dressings01 = dressings[0];
        m.Dressings02 = dressings[1];
        m.Dressings03 = dressings[2];
        m.SideOrderDish = sideDish;
        // Trays 1 and 3 are the appetizer parts, matching the refill bar's tray order.
        m.AppetizerPart01 = trays[1];
        m.AppetizerPart02 = trays[3];
        m.AllFoodItems = new[] { ingredients, dressingsHolder, drinksHolder, sideOrder };
        m.TopbarStars = new GameObject[3];
        for (int i = 0; i < 3; i++) m.TopbarStars[i] = Find(c, "InGameUI/Stars/Star" + (i + 1));
        m.OffStar = new Sprite { name = "star-off" };
        m.OnStar = new Sprite { name = "star-on" };
        m.gameWinStar = new[] { new Sprite { name = "win-1-star" }, new Sprite { name = "win-2-stars" }, new Sprite { name = "win-3-stars" } };
        m.moneyText = Find(c, "InGameUI/MoneyBackground/Money-Label");
        m.timeText = Find(c, "InGameUI/TimerBackground/Timer-Label");
        m.StopTimerBtn = Find(c, "InGameUI/StopTimer-Button");
        m.FreezButton = Find(c, "InGameUI/FreezePatience-Button");
        // The freeze buttons open their popups; the popups' buttons freeze.
        m.StopTimerBtn.Wire(m, "ShowPopups", 2);
        m.FreezButton.Wire(m, "ShowPopups", 1);
        // Find makes the Freeze and Cross children under the inactive popups from Popups, since
        // nothing made them before.
        Find(c, "FreezeTimerPopup/Freeze").Wire(m, "FreezeTime");
        Find(c, "FreezePatiencePopup/Freeze").Wire(m, "FreezeCustomerPatience");
        Find(c, "FreezePatiencePopup/Cross").Wire(m, "OnPopupCloseButtons", 1);
        Find(c, "FreezeTimerPopup/Cross").Wire(m, "OnPopupCloseButtons", 2);
        // The end popups' buttons: the kitchen upgrade, the levels screen and the start screen.
        foreach (var popup in new[] { "EndGamePopup", "GameWinPopUp" })
            foreach (var (button, handler) in new[] { ("Upgrade", "UpgradeClicked"), ("Levels", "TakeBackToLevelScreen"), ("Home", "OnHomeButtonClick") })
                Find(c, popup + "/" + button).Wire(m, handler);
        // Each button passes its own name as the argument.
        foreach (var b in new[] { "AddTime", "GiveUp" }) Find(c, "AddTime-Popup/" + b).Wire(m, "OnAddTimePopupButtons", b);
        foreach (var b in new[] { "Cross", "Buy", "Ad" })
        {
            // Cross, Buy and Ad each pass their name to both gems popups' handlers.
            Find(c, "BuyGemsPopupForPatience/" + b).Wire(m, "ButtonsForPatienceGemsPopup", b);
            Find(c, "BuyGemsPopupForTimer/" + b).Wire(m, "ButtonsForTimerGemsPopup", b);
        }
        // The name is spelled as Popups made it, so Find returns that object instead of making a
        // new one.
        m.loadingsplash = Find(c, "LoadiungBG");
        m.AnimSnow = Build.Obj("AnimSnow", null, false);
        m.AnimSparkle = Engine.Prefab("AnimSparkle");
        m.AnimSparkleOpposite = Engine.Prefab("AnimSparkleOpposite");

        // The pause button PauseManager finds by its physics raycast, in the top-left corner.
        Build.Obj("PauseBtn").At(-8.2f, 4.4f, 0, 0.8f, 0.8f);
        // PauseManager holds four buttons on PausePopup; quit and cross start inactive.
        var pauseManager = Build.Obj("PauseManager").AddComponent<PauseManager>();
        pauseManager.canvas = canvas;
        var pausePopup = Find(c, "PausePopup");
        pauseManager.home = Build.Add<Button>("Home", pausePopup);
        pauseManager.resume = Build.Add<Button>("Resume", pausePopup);
        pauseManager.quit = Build.Add<Button>("Quit", pausePopup, false);
        pauseManager.cross = Build.Add<Button>("Cross", pausePopup, false);
        pauseManager.home.gameObject.Wire(pauseManager, "HomeButtonPressed");
        // Resume and Cross both call CrossPressed.
        pauseManager.resume.gameObject.Wire(pauseManager, "CrossPressed");
        pauseManager.quit.gameObject.Wire(pauseManager, "QuitPressed");
        pauseManager.cross.gameObject.Wire(pauseManager, "CrossPressed");
        pauseManager.quiteText = Build.Text("QuitText", pausePopup, "Quit? You lose a life.").gameObject;
        pauseManager.quiteText.SetActive(false);

        // The kitchen-upgrade lesson's hints: at the end popup's upgrade button, then at the upgrade screen's.
        var kitchenLesson = Build.Obj("Tutorial-KitchenUpgrade");
        // The lesson's two hints start inactive under its object.
        kitchenLesson.AddComponent<TutorialKitchenUpgrade>();
        Build.Text("Text", Build.Obj("UpgradeHint", kitchenLesson, false), "Here are 1000 coins: tap Upgrade to make your kitchen better!");
        Build.Text("Text", Build.Obj("BuyHint", kitchenLesson, false), "Pick an item and tap Upgrade.");
        StorePrefabs.AchievementsCanvas();
        StorePrefabs.DiamondStore(canvas);
        // Needs the kitchen popups that Popups built, because its path lookups would return null
        // without them; it also puts the not-enough-coins popup under this canvas.
        LevelsScene.KitchenUpgradeController(c);
    }

    /// <summary>The child at that path under the canvas, made when missing.</summary>
    static GameObject Find(GameObject root, string path)
    {
        // Walks the path one name at a time from root; where a child with that name is missing it
        // makes an active one, and where several match, the last one wins.
        var t = root.transform;
        foreach (var part in path.Split('/'))
        {
            Transform next = null;
            foreach (Transform child in t) if (child.name == part) next = child;
            // Example: "FreezeTimerPopup/Freeze" finds the popup and, on the first call, creates
            // Freeze under it; later calls find that child.
            t = next ?? Build.Obj(part, t.gameObject).transform;
        }
        return t.gameObject;
    }

    /// <summary>
    /// Builds the in-game HUD under InGameUI; Compose reaches these objects by path.
    /// </summary>
    static void Hud(GameObject c)
    {
        var ui = Build.Obj("InGameUI", c);
        var achievements = Build.Obj("AchievementBackground", ui);
        Build.Text("Achievement-Label", achievements);
        Build.Text("Text", achievements);
        Build.Obj("bubble", achievements);
        Build.Text("Label", Build.Obj("CustomersBackground", ui));
        Build.Add<Button>("Pause-Button", ui);
        var timer = Build.Obj("TimerBackground", ui);
        Build.Text("Timer-Label", timer);
        // Both freeze signs are made inactive, already holding the text they show once turned on.
        Build.Text("ClockFreezeSign", timer, "clock frozen").gameObject.SetActive(false);
        Build.Text("PatienceFreezeSign", timer, "patience frozen").gameObject.SetActive(false);
        Build.Text("Money-Label", Build.Obj("MoneyBackground", ui));
        var stars = Build.Obj("Stars", ui);
        for (int i = 1; i <= 3; i++) Build.Add<Image>("Star" + i, stars);
        Build.Add<Button>("StopTimer-Button", ui);
        Build.Add<Button>("FreezePatience-Button", ui);
    }

    /// <summary>
    /// Builds the level's popups; of the objects made at the canvas's top level here, only the
    /// start popup starts active.
    /// </summary>
    static void Popups(GameObject c)
    {
        var start = Build.Obj("StartLevel-Popup", c);
        // The start popup's Animator is added disabled.
        start.AddComponent<Animator>().enabled = false;
        var background = Build.Obj("Background", start);
        foreach (var n in new[] { "AnimatedCoins", "AnimatedCoins (1)", "AnimatedCoins (2)", "AnimatedTimer" }) Build.Obj(n, background);
        Build.Text("LevelInfo-Label", background);
        Build.Text("Timer-Label", background);
        foreach (var name in new[] { "EndGamePopup", "GameWinPopUp" })
        {
            var popup = Build.Obj(name, c, false);
            var back = Build.Add<Image>("Background", popup).gameObject;
            Build.Text("Text", Build.Obj("Money", back));
            Build.Text("Text", Build.Obj("Gem", back));
            Build.Text("LevelLable", back);
        }
        // The same kitchen-upgrade popups the levels screen has, under this canvas.
        LevelsScene.KitchenUpgradePopups(c);
        var pauseUi = Build.Obj("PauseGameUI", c, false);
        foreach (var n in new[] { "Coins", "Diamonds", "XP" }) Build.Text("Label", Build.Obj(n, pauseUi));
        // These start empty; Compose adds children to some of them through Find.
        foreach (var n in new[] { "PausePopup", "LoadiungBG", "LooseLifePopup", "FreezePatiencePopup", "FreezeTimerPopup",
            "BuyGemsPopupForPatience", "BuyGemsPopupForTimer", "AddTime-Popup", "SadGirl", "HappyGirl" })
            Build.Obj(n, c, false);
        Build.Text("Message", Build.Obj("AchievementsPopup", c, false));
        Build.Text("Text", Build.Obj("Image", Build.Obj("PatienceTut", c, false)));
    }

    /// <summary>The lesson controller (Cook for 0, 2, 4; Bake for 1, 3), its arrow and the CT canvas.</summary>
    static GameObject Tutorial(int restaurant, GameObject c, GameObject[] trays, GameObject[] dressings, GameObject sideDish, GameObject[,] wares)
    {
        // A second canvas tagged "CT" holds the lesson's UI, apart from the main canvas.
        var ct = Build.Canvas("TutorialCanvas", "CT").gameObject;
        var topRight = Build.Obj("TutImageTopRight", ct, false);
        Build.Text("TutTextTopRight", topRight);
        var mid = Build.Obj("TutImageMid", ct, false);
        Build.Text("TutTextMid", mid);
        Build.Obj("dressingUnlock", mid, false);
        var next = Build.Add<Button>("NextStep", ct, false).gameObject;
        next.AddComponent<Image>();
        foreach (var n in new[] { "BrightLayer", "DragArrow", "GeneralArrow" }) Build.Obj(n, ct, false);
        var okButton = Build.Add<Button>("OKButton", ct, false).gameObject;

        var arrow = Build.Obj("TutorialArrow", null, false);
        Build.Obj("Arrow", arrow);
        Build.Obj("Done", arrow).AddComponent<SpriteRenderer>();
        // Ten objects in this order: ware 1_1, trays 0 and 2, ware 2_1, trays 1 and 3, the three
        // dressings and the side dish.
        var touchables = new[] { wares[0, 0], trays[0], trays[2], wares[1, 0], trays[1], trays[3], dressings[0], dressings[1], dressings[2], sideDish };
        var manager = Build.Obj("TutorialManager");
        MonoBehaviour lesson;
        // Restaurants 1 and 3 bake; any other number, 0, 2 and 4 included, gets the cook lesson.
        if (restaurant == 1 || restaurant == 3)
        {
            var bake = manager.AddComponent<TutorialControllerBake>();
            bake.tutorialArrow = arrow;
            bake.allTouchableObjects = touchables;
            bake.OKBtn = okButton;
            bake.PatienceTut = Find(c, "PatienceTut");
            lesson = bake;
        }
        else
        {
            var cook = manager.AddComponent<TutorialControllerCook>();
            cook.tutorialArrow = arrow;
            cook.allTouchableObjects = touchables;
            cook.OKBtn = okButton;
            cook.PatienceTut = Find(c, "PatienceTut");
            lesson = cook;
        }
        // Wired through the chosen controller, whose runtime type name is what the press command
        // matches, such as TutorialControllerBake.NextStep in restaurant 1.
        next.Wire(lesson, "NextStep");
        okButton.Wire(lesson, "OnOKButton");
        // Both OK buttons call the same handler.
        Find(c, "PatienceTut/OK").Wire(lesson, "OnOKButton");
        return manager;
    }

    public static void RegisterPrefabs() { }
}
