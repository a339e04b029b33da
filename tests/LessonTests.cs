// The lessons (the level lessons and the kitchen-upgrade lesson) played through the restaurant scenes and
// their kitchen, and the lessons' rules.
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class LessonTests
{
    /// <summary>
    /// Caption of the top-right lesson bubble, read through Play.Text at the label's path under its
    /// image.
    /// </summary>
    static string Top => Play.Text("TutImageTopRight/TutTextTopRight");
    static string Mid => Play.Text("TutImageMid/TutTextMid");
    /// <summary>
    /// Restaurants 1 and 3 have the bake kitchen, as LevelPlay.Serve also assumes, so Controller(3)
    /// gives "TutorialControllerBake" and Controller(0) gives "TutorialControllerCook".
    /// </summary>
    static string Controller(int r) => r == 1 || r == 3 ? "TutorialControllerBake" : "TutorialControllerCook";

    [Theory]
    [InlineData(0, "Click on the bun to place inside the plate", "Click on the bread to place inside the plate", "Click the Glass to Fill it!")]
    [InlineData(1, "Click the dough to place inside the pan", "Click the batter to place inside the cup", "Click the Cup to Fill it!")]
    public void The_first_level_walks_through_a_main_dish_an_appetizer_and_a_drink_then_the_first_customer_comes(int r, string main, string appetizer, string drink)
    {
        // LevelPlay.Start marks every lesson of the restaurant done and then runs the presets, so
        // setting column 0 back to 0 here re-enables only the first-level lesson.
        LevelPlay.Start(r, 0, () => PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[r, 0], 0));
        Commands.Wait(5f);
        Assert.Equal(main, Top);
        LevelPlay.Serve(0);
        Commands.Wait(1f);
        Assert.Equal(appetizer, Top);
        LevelPlay.Serve(1);
        Commands.Wait(1f);
        Assert.Equal(drink, Top);
        Commands.Tap("DrinksHolder/0");
        // Tapping the drink holder moves the lesson on to the middle bubble, which slows time to a
        // tenth while it asks for burnt food to be thrown away.
        Assert.True(LevelPlay.Until(() => Play.Active("TutImageMid")));
        Assert.Equal("Burn something need to throw in trash", Mid);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(LevelPlay.Until(() => Mid.StartsWith("Hurray!")));
        // No customer comes in while the lesson runs, but the first one arrives once the "Hurray!"
        // caption shows; time then runs at full speed again and the lesson is stored as done.
        Assert.Empty(LevelPlay.Customers());
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Length > 0));
        Assert.False(Play.Active("TutImageMid"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.tutorialCompleted[r, 0]));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void The_first_empty_tray_shows_the_restock_lesson_and_its_refill_button_ends_it()
    {
        // Appetizers run out first: the lesson used to look only at the main dish's trays and throw.
        LevelPlay.Start(0, 1, () => PlayerPrefs.DeleteKey(SharedPreferences.FirstTimeRefill));
        Commands.Wait(5f);
        // Appetizers are served up to five times; each round waits up to 20 s for the delivery
        // queue to empty or the restock lesson to appear, so the loop ends as soon as a tray runs
        // out.
        for (int i = 0; i < 5 && !Play.Active("TutImageTopRight"); i++)
        {
            LevelPlay.Serve(1);
            LevelPlay.Until(() => MainGameController.deliveryQueueItems == 0 || Play.Active("TutImageTopRight"), 20f);
        }
        Assert.Equal("You have run out of an Ingredient! Tap the Restock Button.", Top);
        Assert.True(Play.Active("RefillButtons/Refill02"));
        // The lesson's arrow sits 0.5 units left of the Refill02 button, compared to three decimal
        // places.
        Assert.Equal(GameObject.Find("RefillButtons/Refill02").transform.position.x - 0.5f, GameObject.Find("TutorialArrow").transform.position.x, 3);
        // FirstTimeRefill is already "true" once the lesson shows, before the player has pressed
        // the refill button.
        Assert.Equal("true", PlayerPrefs.GetString(SharedPreferences.FirstTimeRefill));
        Commands.Press("DishRefillBar.RefillButtonPressed", "1");
        Assert.False(Play.Active("TutImageTopRight"));
        Assert.False(Play.Active("TutorialArrow"));
        Assert.True(Play.Active("RefillBars/Bar02"));
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(0, 2, 1, "Congratz! You just unlocked Cheese Toppings for Burger.")]
    [InlineData(3, 7, 4, "Congratz! You just Unlocked Tomato ketchup for Pasta.")]
    public void A_new_dressing_is_announced_with_time_and_customers_held_until_OK(int r, int level, int column, string text)
    {
        // Column 1 for restaurant 0 and column 4 for restaurant 3 are the dressing lessons of
        // levels 2 and 7; only that column is reset, so only that lesson can show.
        LevelPlay.Start(r, level, () => PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[r, column], 0));
        Commands.Wait(6f);
        Assert.Equal(text, Top);
        Assert.True(Play.Active("TutorialCanvas/OKButton"));
        // The announcement stops time completely, and no customer may enter until OK is pressed.
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(LevelPlay.Customers());
        Commands.Press(Controller(r) + ".OnOKButton");
        // A fifth of a second of frames lets the controller hide the bubble and restore the time
        // scale before the checks.
        Commands.Wait(0.2f);
        Assert.False(Play.Active("TutorialCanvas/OKButton"));
        Assert.False(Play.Active("TutImageTopRight"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt(SharedPreferences.tutorialCompleted[r, column]));
        Assert.NotEmpty(LevelPlay.Customers());
    }

    [Theory]
    [InlineData(0, 5, 7, "This customer will not wait more to cook the Food. Tap Here to Freeze Patience.", "isPatienceFreezeTutorialCompleted")]
    [InlineData(1, 8, 3, "You don't have more Time to serve All Customers. Tap Here to Freeze Game Timer.", "isTimeFreezeTutorialCompleted")]
    public void The_freeze_lessons_show_when_few_customers_are_left_and_close_on_OK(int r, int level, int left, string text, string doneKey)
    {
        // The preset removes the "true" that LevelPlay.Start wrote for FreezePatienceCompleted and
        // gives 10 gems, so the helper's AddTime presses can buy more time.
        LevelPlay.Start(r, level, () => { PlayerPrefs.DeleteKey("FreezePatienceCompleted"); PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 10); });
        FreezeLessonShowsAndClosesOnOK(r, left, text, doneKey);
    }

    [Fact]
    public void In_a_Bake_restaurant_the_freeze_timer_lesson_still_comes_after_the_patience_lesson()
    {
        LevelPlay.Start(3, 5, () => { PlayerPrefs.DeleteKey("FreezePatienceCompleted"); PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 10); });
        FreezeLessonShowsAndClosesOnOK(3, 7, "This customer will not wait more to cook the Food. Tap Here to Freeze Patience.", "isPatienceFreezeTutorialCompleted");
        // The second level is picked on the levels screen directly instead of through
        // LevelPlay.Start, whose presets would write FreezePatienceCompleted as "true" again.
        Engine.LoadScene("LevelsLayer");
        Engine.Frame();
        Commands.Press("LevelsController.SelectedLevel", "8");
        FreezeLessonShowsAndClosesOnOK(3, 3, "You don't have more Time to serve All Customers. Tap Here to Freeze Game Timer.", "isTimeFreezeTutorialCompleted");
    }

    /// <summary>
    /// Restaurant 3 must show the patience lesson with 7 customers left on level 5, then the timer
    /// lesson with 3 left on level 8.
    /// </summary>
    static void FreezeLessonShowsAndClosesOnOK(int r, int left, string text, string doneKey)
    {
        // Customers who are not served leave; when the clock runs out the player buys 30 s with gems.
        for (int i = 0; i < 5 && LevelPlay.Until(() => Play.Active("Canvas/PatienceTut") || Play.Active("Canvas/AddTime-Popup"), 200f) && !Play.Active("Canvas/PatienceTut"); i++)
            Commands.Press("MainGameController.OnAddTimePopupButtons", "AddTime");
        Assert.True(Play.Active("Canvas/PatienceTut"));
        Assert.Equal(text, Play.Text("Canvas/PatienceTut/Image/Text"));
        Assert.Equal(left, PlayerPrefs.GetInt(SharedPreferences.NoOfRemainingCustomers));
        Assert.Equal(0f, Time.timeScale);
        Commands.Press(Controller(r) + ".OnOKButton");
        Commands.Wait(0.2f);
        Assert.False(Play.Active("Canvas/PatienceTut"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("true", PlayerPrefs.GetString(doneKey));
    }

    [Fact]
    public void The_baked_dish_dropped_off_the_plate_goes_back_to_its_place_and_the_lesson_waits_for_its_delivery()
    {
        // Restaurant 3 bakes: the dish made on 1_1 is dragged to the oven at 3_1 and baked for 3.2
        // s.
        LevelPlay.Start(3, 0, () => PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[3, 0], 0));
        Commands.Wait(5f);
        Commands.Tap("IngredientsHolder/Ingredient-01");
        Commands.Tap("IngredientsHolder/Ingredient-03");
        Commands.Drag("KitchenWare/1_1/Main", "KitchenWare/3_1");
        Commands.Wait(3.2f);
        // Dropping the baked dish back on its plate at 1_1 must not move it; the check below
        // expects it back over the oven slot 3_1.
        Commands.Drag("KitchenWare/3_1/Main", "KitchenWare/1_1");
        Commands.Tap("KitchenWare/3_1/Main");
        Commands.Wait(1f);
        Assert.Equal(Commands.Lookup("KitchenWare/3_1").transform.position.x, Commands.Lookup("KitchenWare/3_1/Main").transform.position.x);
        Assert.Equal("Pizza is baked. Drag back to its place or deliver to customer", Top);
        Commands.Drag("KitchenWare/3_1/Main", "ServerPlate");
        // The tray opens in the frame the dish is served.
        Commands.Tap("IngredientsHolder/Ingredient-02");
        // "dish" on the server plate shows the baked dish was delivered before the lesson moved on
        // to the next ingredient.
        Assert.Equal("dish", Play.Text("ServerPlate/Main"));
        Assert.Equal("Click the Sausages to fill the pasta", Top);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void The_kitchen_upgrade_lesson_leads_to_a_first_upgrade_then_lets_the_screen_close()
    {
        LevelPlay.Start(0, 3, () => PlayerPrefs.DeleteKey(SharedPreferences.KitchUpgradeTut[0]));
        // Restaurant 0's level 3 is played with no serving until the clock runs out; giving up
        // then brings the end-of-game popup with the upgrade lesson.
        Assert.True(LevelPlay.Until(() => Play.Active("Canvas/AddTime-Popup"), 200f));
        Commands.Press("MainGameController.OnAddTimePopupButtons", "GiveUp");
        Commands.Wait(3f);
        Assert.True(Play.Active("Canvas/EndGamePopup"));
        Assert.True(Play.Active("Tutorial-KitchenUpgrade/UpgradeHint"));
        // The lesson is checked with 1000 coins stored when the end popup shows.
        Assert.Equal(1000, PlayerPrefs.GetInt(SharedPreferences.coinsCount));
        Commands.Press("MainGameController.UpgradeClickedFromKitchenUGTutorial");
        Assert.True(Play.Active("Canvas/UpgradeKitchenPopup"));
        Assert.False(Play.Active("Tutorial-KitchenUpgrade/UpgradeHint"));
        Assert.True(Play.Active("Tutorial-KitchenUpgrade/BuyHint"));
        // While the lesson waits for a purchase, the cross button does not close the upgrade
        // screen.
        Commands.Press("KitchenUpgradeController.CrossButton");
        Assert.True(Play.Active("Canvas/UpgradeKitchenPopup"));
        Commands.Press("KitchenUpgradeController.UpgradeButton");
        // Buying the first upgrade raises restaurant 0's first main-ingredient capacity to 2 and
        // ends the lesson, so the next cross press closes the screen.
        Assert.Equal(2, PlayerPrefs.GetInt(SharedPreferences.mainIngredientsMaxCounts[0, 0]));
        Assert.False(Play.Active("Tutorial-KitchenUpgrade/BuyHint"));
        Commands.Press("KitchenUpgradeController.CrossButton");
        Assert.False(Play.Active("Canvas/UpgradeKitchenPopup"));
        Assert.True(Play.Active("Canvas/EndGamePopup"));
        Assert.Equal("true", PlayerPrefs.GetString(SharedPreferences.KitchUpgradeTut[0]));
    }

    [Fact]
    public void Leaving_the_level_during_the_kitchen_upgrade_lesson_leaves_the_upgrade_screen_closable()
    {
        LevelPlay.Start(0, 3, () => PlayerPrefs.DeleteKey(SharedPreferences.KitchUpgradeTut[0]));
        LevelPlay.Until(() => Play.Active("Canvas/AddTime-Popup"), 200f);
        Commands.Press("MainGameController.OnAddTimePopupButtons", "GiveUp");
        Commands.Wait(3f);
        Assert.True(Play.Active("Tutorial-KitchenUpgrade/UpgradeHint"));
        // The player leaves with the lesson unfinished, since KitchUpgradeTut stays deleted, and
        // opens the upgrade screen from the levels screen, where the cross must still close it.
        Commands.Press("MainGameController.TakeBackToLevelScreen");
        Commands.Wait(1f);
        Commands.Press("LevelsController.KitchenUpgradesClicked");
        Assert.Equal("LevelsLayer", Engine.SceneName);
        Assert.True(Play.Active("Canvas/UpgradeKitchenPopup"));
        Commands.Press("KitchenUpgradeController.CrossButton");
        Assert.False(Play.Active("Canvas/UpgradeKitchenPopup"));
    }

    [Fact]
    public void A_finished_lesson_is_not_shown_again()
    {
        // The Bake side-order notice: it used to show no OK button and never close.
        LevelPlay.Start(1, 9, () => PlayerPrefs.DeleteKey(SharedPreferences.SideOrderTut[1]));
        Commands.Wait(6f);
        Assert.Equal("Congratz! You have Unlocked Donuts.", Top);
        Assert.True(Play.Active("TutorialCanvas/OKButton"));
        Commands.Press("TutorialControllerBake.OnOKButton");
        Assert.False(Play.Active("TutImageTopRight"));
        Assert.Equal("true", PlayerPrefs.GetString(SharedPreferences.SideOrderTut[1]));
        // Loading a level scene again directly keeps SideOrderTut as "true", so the notice must
        // not reappear, time must run at full speed and customers must come in.
        Engine.LoadScene(Scenes.Names[5]);
        Commands.Wait(6f);
        Assert.False(Play.Active("TutImageTopRight"));
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEmpty(LevelPlay.Customers());
    }

    [Fact]
    public void A_lesson_waits_for_the_player_holding_customers_and_burning_nothing()
    {
        LevelPlay.Start(2, 0, () => PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[2, 0], 0));
        Commands.Wait(5f);
        Commands.Tap("IngredientsHolder/Ingredient-01");
        Commands.Tap("IngredientsHolder/Ingredient-03");
        // After 30 s of waiting, the fish in the pan stays "cooked" rather than burning, the room
        // stays empty and the level timer shows "Freezed".
        Commands.Wait(30f);
        Assert.Equal("Drag the fish onto the plate", Top);
        Assert.Equal("cooked", Play.Text("KitchenWare/3_1/Main"));
        Assert.Empty(LevelPlay.Customers());
        Assert.Equal("Freezed", Play.Text("Canvas/InGameUI/TimerBackground/Timer-Label"));
        Commands.Drag("KitchenWare/3_1/Main", "KitchenWare/1_1");
        Assert.Equal("Done", Top);
    }

    [Fact]
    public void Restaurant_4_announces_no_second_dressing_as_it_has_none()
    {
        // Column 3 is the second-dressing lesson; restaurant 4 has no second dressing, so
        // resetting it must show no bubble, must leave Dressing2 inactive and must still let
        // customers in.
        LevelPlay.Start(4, 5, () => PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[4, 3], 0));
        Commands.Wait(6f);
        Assert.False(Play.Active("TutImageTopRight"));
        Assert.False(Play.Active("DressingsHolder/Dressing2"));
        Assert.NotEmpty(LevelPlay.Customers());
        Assert.Empty(Engine.Errors);
    }
}
