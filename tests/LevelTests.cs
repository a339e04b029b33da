// A level played from the start: one test for each part of a level, then the rules and the mended slips.
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    static string SP(string key) => PlayerPrefs.GetString(key);
    static int Int(string key) => PlayerPrefs.GetInt(key);
    static string Order(CustomerController c) => c.GetComponentInChildren<Text>().text;

    [Fact]
    public void Intro_popup_then_kitchen_by_upgrades_and_dressings_by_level()
    {
        LevelPlay.Start(0, 5, () => PlayerPrefs.SetInt(SharedPreferences.mainIngredientsMaxCounts[0, 2], 2));
        Assert.Equal("110", Play.Text("Canvas/StartLevel-Popup/Background/LevelInfo-Label"));
        Assert.Equal("123", Play.Text("Canvas/StartLevel-Popup/Background/Timer-Label"));
        // The ingredient trays stay hidden while the intro popup is up. They appear only after it
        // closes.
        Assert.False(Play.Active("IngredientsHolder"));
        // The assertions after this wait expect the intro popup to have closed and the kitchen to
        // be built by 4.2 seconds.
        Commands.Wait(4.2f);
        Assert.False(Play.Active("Canvas/StartLevel-Popup"));
        Assert.True(Play.Active("KitchenWare/3_2") && !Play.Active("KitchenWare/3_3") && !Play.Active("KitchenWare/4_2"));
        Assert.True(Play.Active("DressingsHolder/Dressing1") && Play.Active("DressingsHolder/Dressing2"));
        Assert.False(Play.Active("DressingsHolder/Dressing3") || Play.Active("SideOrder/SideOrderDish"));
        Assert.Equal("5", Play.Text("IngredientsHolder/Ingredient-01"));
    }

    [Fact]
    public void Customers_come_one_by_one_with_their_orders()
    {
        LevelPlay.Start(0, 2);
        // `Until`'s result is asserted, so the test fails if no customer has arrived within the
        // limit passed as the last argument.
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Length == 1, 6));
        var first = LevelPlay.Customers()[0];
        Assert.Equal("M M 40s", Order(first));
        // The second customer must not arrive within 4.5 seconds of the first, but must arrive
        // within the following second. This pins how customers are spaced.
        Commands.Wait(4.5f);
        Assert.Single(LevelPlay.Customers());
        Commands.Wait(1f);
        // The IDs are sorted first, so the check does not depend on the order in which `Customers`
        // returns them.
        Assert.Equal(new[] { 0, 1 }, LevelPlay.Customers().Select(c => c.customerID).OrderBy(i => i));
        Assert.Equal("A 40s", Order(LevelPlay.Customers().First(c => c.customerID == 1)));
    }

    [Fact]
    public void A_cooked_main_dish_is_served_and_paid_with_tip()
    {
        LevelPlay.Start(0, 0);
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Length == 1, 6));
        LevelPlay.Serve(0);
        Commands.Wait(0.1f);
        Assert.Empty(LevelPlay.Customers());
        // `moneyMade` holds only the dish price. The label adds the tip, so a tip of 3 makes it
        // read "$11/$60".
        Assert.Equal(8, MainGameController.moneyMade);
        // The tip is random, so the test checks only its range of 1 to 5, not an exact value.
        Assert.True(MainGameController.tipEarned > 0 && MainGameController.tipEarned <= 5);
        Assert.Equal("$" + (8 + MainGameController.tipEarned) + "/$60", Play.Text("Canvas/InGameUI/MoneyBackground/Money-Label"));
        Assert.Equal("7", Play.Text("Canvas/InGameUI/CustomersBackground/Label"));
        Assert.Equal(1, Int(SharedPreferences.totalCustomersServed));
        Assert.Equal(1, Int(SharedPreferences.totalDishesSold));
        // A serve that pays correctly but logs a script error still fails here.
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void A_baked_appetizer_is_served_in_a_bakery()
    {
        LevelPlay.Start(1, 1);
        // In this restaurant the test waits for the customer with ID 1 specifically, allowing up
        // to 12 seconds.
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Any(c => c.customerID == 1), 12));
        LevelPlay.Serve(1);
        Commands.Wait(0.1f);
        // 6 is the appetizer's price without tip, just as 8 was the main dish's price in the
        // previous test.
        Assert.Equal(6, MainGameController.moneyMade);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void A_customer_left_waiting_leaves_unpaid()
    {
        LevelPlay.Start(0, 0);
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Length == 1, 6));
        // The seat is read while the customer still exists, because the customer object is gone
        // once they leave.
        int seat = LevelPlay.Customers()[0].mySeat;
        // No serve happens here. Allowing up to 41 seconds lets the customer's patience run out,
        // and then they leave on their own.
        Assert.True(LevelPlay.Until(() => !LevelPlay.Customers().Any(c => c.customerID == 0), 41));
        Assert.Equal(1, Int(SharedPreferences.totalLossCustomer));
        Assert.Equal(0, MainGameController.totalMoneyMade);
        Assert.Equal("true", SP(SharedPreferences.isCoinsCollected[seat]));
        Assert.False(Play.Active("CollectableCoins" + seat));
    }

    [Fact]
    public void Coins_show_at_the_seat_then_vanish_and_free_it()
    {
        LevelPlay.Start(0, 0);
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Length == 1, 6));
        int seat = LevelPlay.Customers()[0].mySeat;
        LevelPlay.Serve(0);
        Commands.Wait(0.1f);
        // Right after payment, both the seat's coins object and its pick-up coins are shown. The
        // flag reads "false" while the coins wait there.
        Assert.True(Play.Active("CollectableCoins" + seat) && Play.Active("PickCoins/Coins0" + seat));
        Assert.Equal("false", SP(SharedPreferences.isCoinsCollected[seat]));
        // Uncollected coins are expected to vanish within 7 seconds, which sets the seat's flag
        // back to "true".
        Assert.True(LevelPlay.Until(() => !Play.Active("CollectableCoins" + seat), 7));
        Assert.Equal("true", SP(SharedPreferences.isCoinsCollected[seat]));
    }

    [Fact]
    public void An_empty_tray_is_refilled_once_after_the_bar_and_gems_make_it_fast()
    {
        LevelPlay.Start(0, 0, () => PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 3));
        Commands.Wait(4.2f);
        // Setting the tray to one part means the single tap below empties it, which brings up the
        // refill button and the empty tray.
        DishCounter.SetMainDishPart01(1);
        Commands.Tap("IngredientsHolder/Ingredient-01");
        Assert.True(Play.Active("RefillButtons/Refill01") && Play.Active("EmptyTrays/Tray01"));
        Commands.Press("DishRefillBar.RefillButtonPressed", "0");
        Commands.Wait(1f);
        // Once refilling starts, the bar replaces the button. The tray label stays at 0 until the
        // refill ends.
        Assert.True(Play.Active("RefillBars/Bar01") && !Play.Active("RefillButtons/Refill01"));
        Assert.Equal("0", Play.Text("IngredientsHolder/Ingredient-01"));
        Commands.Press("DishRefillBar.GemsButtonPressed", "0");
        // The gem count drops from 3 to 1, so speeding up a refill costs 2 gems.
        Assert.Equal(1, Int(SharedPreferences.diamondsCount));
        // With gems spent, 2.5 more seconds are enough for the bar to finish and the tray to read
        // 5 again.
        Commands.Wait(2.5f);
        Assert.False(Play.Active("RefillBars/Bar01"));
        Assert.Equal("5", Play.Text("IngredientsHolder/Ingredient-01"));
    }

    [Fact]
    public void The_clock_rings_at_the_end_and_2_gems_buy_30_seconds()
    {
        // The 12-second level and the 2 gems set the clock, bell and popup timings checked below,
        // and pay for one purchase of time.
        LevelPlay.Start(0, 0, () => { PlayerPrefs.SetFloat(SharedPreferences.TargetTime[0], 12f); PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 2); });
        Commands.Wait(6f);
        // Six seconds into the 12-second level, the end bell is expected to be playing already.
        Assert.True(GameObject.Find("TimeEndBell").GetComponent<AudioSource>().isPlaying);
        Assert.True(LevelPlay.Until(() => Play.Active("Canvas/AddTime-Popup"), 10));
        Assert.Equal("1", Play.Text("Canvas/InGameUI/TimerBackground/Timer-Label"));
        // While the add-time popup is up, the game is paused with `timeScale` at 0.
        Assert.Equal(0f, Time.timeScale);
        Commands.Press("MainGameController.OnAddTimePopupButtons", "AddTime");
        Assert.False(Play.Active("Canvas/AddTime-Popup"));
        Commands.Wait(1f);
        // One second after buying, the clock reads 30. Gems go from 2 to 0, so each 30-second
        // purchase costs 2 gems.
        Assert.Equal("30", Play.Text("Canvas/InGameUI/TimerBackground/Timer-Label"));
        Assert.Equal(0, Int(SharedPreferences.diamondsCount));
    }

    [Fact]
    public void Short_of_gems_the_store_opens_over_the_clock_popup_and_its_close_is_clicked()
    {
        // No gems are set, so the add-time purchase below cannot be paid and opens the diamond
        // store instead.
        LevelPlay.Start(0, 0, () => PlayerPrefs.SetFloat(SharedPreferences.TargetTime[0], 12f));
        Assert.True(LevelPlay.Until(() => Play.Active("Canvas/AddTime-Popup"), 20));
        Commands.Press("MainGameController.OnAddTimePopupButtons", "AddTime");
        Assert.True(Play.Active("Canvas/DiamondStore"));
        // The store is closed with a click command. It returns "ok", and afterwards the add-time
        // popup is still open beneath it.
        Assert.Equal("ok", Commands.Run("click DiamondStore/Close"));
        Assert.False(Play.Active("Canvas/DiamondStore"));
        Assert.True(Play.Active("Canvas/AddTime-Popup"));
    }

    [Fact]
    public void From_level_8_the_clock_can_be_frozen_with_gems()
    {
        // This is the first level where the stop-timer button is expected to be interactable. The
        // 2 gems pay for one freeze.
        LevelPlay.Start(0, 8, () => PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 2));
        Assert.True(GameObject.Find("Canvas/InGameUI/StopTimer-Button").GetComponent<Button>().interactable);
        // `ShowPopups` is pressed with "2" before `FreezeTime`, the same pattern the patience
        // freeze uses with "1".
        Commands.Press("MainGameController.ShowPopups", "2");
        Commands.Press("MainGameController.FreezeTime");
        Assert.Equal("Freezed", Play.Text("Canvas/InGameUI/TimerBackground/Timer-Label"));
        Assert.True(Play.Active("Canvas/InGameUI/TimerBackground/ClockFreezeSign"));
        // The freeze sign is expected to be gone by 20.1 seconds, and the clock label shows a
        // number again.
        Commands.Wait(20.1f);
        Assert.False(Play.Active("Canvas/InGameUI/TimerBackground/ClockFreezeSign"));
        Assert.Equal("123", Play.Text("Canvas/InGameUI/TimerBackground/Timer-Label"));
    }

    [Fact]
    public void A_burnt_part_goes_to_the_bin_and_a_dressing_onto_a_dish()
    {
        LevelPlay.Start(0, 2);
        Commands.Wait(4.2f);
        Commands.Tap("IngredientsHolder/Ingredient-01");
        Commands.Tap("IngredientsHolder/Ingredient-03");
        // Left on the heat for 15.5 seconds, the part in KitchenWare/3_1 is expected to read
        // "burnt".
        Commands.Wait(15.5f);
        Assert.Equal("burnt", Play.Text("KitchenWare/3_1/Main"));
        Commands.Drag("KitchenWare/3_1/Main", "KitchenWare/1_1");
        Assert.Equal("burnt", Play.Text("KitchenWare/3_1/Main"));
        Commands.Drag("KitchenWare/3_1/Main", "TrashBin");
        Commands.Wait(0.1f);
        // `Lookup` returns null once the part is destroyed. The burnt counter then records exactly
        // one dish.
        Assert.Null(Commands.Lookup("KitchenWare/3_1/Main"));
        Assert.Equal(1, Int(SharedPreferences.totalDishesBurnt));
        Commands.Drag("DressingsHolder/Dressing1", "KitchenWare/1_1");
        // A dressing dropped on 1_1 is expected to land as child "1" under that dish's Main.
        Assert.NotNull(Commands.Lookup("KitchenWare/1_1/Main/1"));
    }

    [Fact]
    public void A_win_at_the_time_limit_is_counted_once()
    {
        LevelPlay.Start(0, 0, () =>
        {
            PlayerPrefs.SetFloat(SharedPreferences.TargetTime[0], 20f);
            PlayerPrefs.SetInt(SharedPreferences.TargetScore[0, 0], 5);
            // Setting the next level to -1 lets the test check that winning changes it to 0. In
            // the levels grid, -1 is drawn locked and 0 open without stars.
            PlayerPrefs.SetInt(SharedPreferences.restaurantAndLevels[0, 1], -1);
        });
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Length == 1, 6));
        LevelPlay.Serve(0);
        Commands.Wait(0.1f);
        int money = MainGameController.totalMoneyMade;
        Assert.True(LevelPlay.Until(() => Play.Active("Canvas/GameWinPopUp"), 25));
        // The extra second after the popup appears gives the end-of-level saving time to run
        // before the saved values are read.
        Commands.Wait(1f);
        Assert.Equal("1", Play.Text("Canvas/GameWinPopUp/Background/LevelLable"));
        Assert.Equal(money, Int(SharedPreferences.coinsCount));
        Assert.Equal(10, Int(SharedPreferences.xpCount));
        Assert.Equal(1, Int(SharedPreferences.restaurantAndLevels[0, 0]));
        Assert.Equal(0, Int(SharedPreferences.restaurantAndLevels[0, 1]));
        // The test name's "counted once" is checked here: exactly one `Level_Finished` event is
        // expected.
        Assert.Equal(1, StandInAnalytics.Events.Count(e => e.name == "Level_Finished"));
    }

    [Fact]
    public void A_loss_spends_one_life()
    {
        // A short 8-second level keeps the loss quick. `GiveUp` then ends it as a loss.
        LevelPlay.Start(0, 0, () => PlayerPrefs.SetFloat(SharedPreferences.TargetTime[0], 8f));
        int lives = InitScript.Instance.GetLife();
        LevelPlay.GiveUp();
        Assert.True(Play.Active("Canvas/SadGirl"));
        // The loss costs exactly one life. No XP is awarded, unlike the win above.
        Assert.Equal(lives - 1, InitScript.Instance.GetLife());
        Assert.Equal(0, Int(SharedPreferences.xpCount));
    }

    [Fact]
    public void After_the_level_upgrade_kitchen_and_back_to_levels()
    {
        // With 1000 coins, the kitchen upgrade below is affordable. The coins label reads 0
        // afterwards, so that upgrade cost all 1000.
        LevelPlay.Start(0, 0, () => { PlayerPrefs.SetFloat(SharedPreferences.TargetTime[0], 8f); PlayerPrefs.SetInt(SharedPreferences.coinsCount, 1000); });
        LevelPlay.GiveUp();
        Commands.Press("MainGameController.UpgradeClicked");
        Assert.True(Play.Active("Canvas/UpgradeKitchenPopup") && !Play.Active("Canvas/SadGirl"));
        Commands.Press("KitchenUpgradeController.SelectedRow", "3");
        Commands.Press("KitchenUpgradeController.UpgradeButton");
        // The upgraded item appears in the kitchen immediately, without reloading the level.
        Assert.True(Play.Active("KitchenWare/3_2"));
        Assert.Equal("0", Play.Text("Canvas/PauseGameUI/Coins/Label"));
        // Here the cross returns to the end-of-game popup. From the levels screen, the same cross
        // returns to the level select popup instead.
        Assert.Equal("ok", Commands.Press("KitchenUpgradeController.CrossButton"));
        Assert.True(Play.Active("Canvas/EndGamePopup") && !Play.Active("Canvas/UpgradeKitchenPopup"));
        Commands.Press("MainGameController.TakeBackToLevelScreen");
        Assert.Equal("LevelsLayer", Engine.SceneName);
        // The kitchen upgrades button is expected to be on screen in the levels scene after coming
        // back from a level.
        Assert.Equal("ok", Commands.Press("LevelsController.KitchenUpgradesClicked"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Pause_and_resume_with_the_key_and_the_button_then_quit()
    {
        LevelPlay.Start(0, 0);
        // The 5-second wait lets the intro popup close before the first pause.
        Commands.Wait(5f);
        Commands.Key("P");
        // Pausing swaps the in-game UI for the pause popup and sets `timeScale` to 0. Resuming
        // restores both.
        Assert.True(Play.Active("Canvas/PausePopup") && !Play.Active("Canvas/InGameUI"));
        Assert.Equal(0f, Time.timeScale);
        Commands.Key("P");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(!Play.Active("Canvas/PausePopup") && !Play.Active("Canvas/PauseGameUI") && Play.Active("Canvas/InGameUI"));
        // The pause button tapped again while paused resumes, so the next pause and resume run at full speed.
        Commands.Tap("PauseBtn");
        Commands.Tap("PauseBtn");
        Assert.True(!Play.Active("Canvas/PausePopup") && Play.Active("Canvas/InGameUI"));
        // After the button round trip, a key pause and resume must still leave `timeScale` at 1.
        Commands.Key("P");
        Commands.Key("P");
        Assert.Equal(1f, Time.timeScale);
        // Going from pause to home to quit is expected to end on the lose-life popup.
        Commands.Press("PauseManager.PauseGame");
        Commands.Press("PauseManager.HomeButtonPressed");
        Commands.Press("PauseManager.QuitPressed");
        Assert.True(Play.Active("Canvas/LooseLifePopup"));
    }

    [Fact]
    public void Achievements_counter_and_window()
    {
        LevelPlay.Start(0, 0, () => PlayerPrefs.SetInt(SharedPreferences.totalAchievementsGot, 4));
        // The counter shows the saved number of achievements against a total of 22.
        Assert.Equal("4 / 22", Play.Text("Canvas/InGameUI/AchievementBackground/Achievement-Label"));
        Commands.Press("MainGameController.onAchievementButtonInsideRestaurants");
        Assert.True(Play.Active("Achievements-Canvas/Window"));
        // The achievements window stays open for a second so that any error it raises while
        // running is caught by the check below.
        Commands.Wait(1f);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Orders_written_with_spaces_are_read_from_the_customers_a_level_brings()
    {
        // Level 15's 14th customer orders "1A,1M, 1D"; the others leave unserved and gems buy time.
        LevelPlay.Start(0, 14, () => PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 20));
        // This re-queries every time, because customers are created and destroyed while the level
        // runs.
        CustomerController Fourteenth() => LevelPlay.Customers().FirstOrDefault(c => c.customerID == 13);
        // Each round waits for customer 13 or the add-time popup. When the popup wins, time is
        // bought at 2 gems a purchase. The loop ends once the customer exists, a wait fails, or
        // after 8 rounds, which uses at most 16 of the 20 gems.
        for (int i = 0; i < 8 && LevelPlay.Until(() => Fourteenth() != null || Play.Active("Canvas/AddTime-Popup"), 400f) && Fourteenth() == null; i++)
            Commands.Press("MainGameController.OnAddTimePopupButtons", "AddTime");
        // The spaced order is expected to show as "A M D", the same way unspaced orders appear in
        // the other tests.
        Assert.Equal("A M D 40s", Order(Fourteenth()));
    }

    [Fact]
    public void A_wrong_item_is_not_taken()
    {
        LevelPlay.Start(0, 0);
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Length == 1, 6));
        // A drink is tapped although the customer has not ordered one. It goes into the delivery
        // queue but is not handed over.
        Commands.Tap("DrinksHolder/0");
        Commands.Wait(1f);
        Assert.Equal(new[] { 7 }, MainGameController.deliveryQueueItemsContent);
        Assert.Single(LevelPlay.Customers());
        LevelPlay.Serve(0);
        Commands.Wait(0.1f);
        Assert.Empty(LevelPlay.Customers());
        // Serving the main dish takes the customer away. The drink stays queued and on the server
        // plate, so the wrong item was never taken.
        Assert.Equal(new[] { 7 }, MainGameController.deliveryQueueItemsContent);
        Assert.NotNull(Commands.Lookup("ServerPlate/Drink"));
    }

    [Fact]
    public void Patience_is_held_while_frozen()
    {
        LevelPlay.Start(0, 0, () => PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 2));
        Assert.True(LevelPlay.Until(() => LevelPlay.Customers().Length == 1, 6));
        // Waiting one second lets the customer's order text settle before the value is compared.
        Commands.Wait(1f);
        var c = LevelPlay.Customers()[0];
        Commands.Press("MainGameController.ShowPopups", "1");
        Commands.Press("MainGameController.FreezeCustomerPatience");
        // The order text is captured right after the freeze. It must stay unchanged through 9
        // seconds and differ by 12 seconds.
        string before = Order(c);
        Assert.True(Play.Active("Canvas/InGameUI/TimerBackground/PatienceFreezeSign"));
        Commands.Wait(9f);
        Assert.Equal(before, Order(c));
        Commands.Wait(3f);
        Assert.NotEqual(before, Order(c));
        // Both gems are spent, so a patience freeze costs 2 gems.
        Assert.Equal(0, Int(SharedPreferences.diamondsCount));
    }

    [Fact]
    public void No_gems_for_a_freeze_then_an_ad_pays_it()
    {
        LevelPlay.Start(0, 0);
        Commands.Wait(5f);
        Commands.Press("MainGameController.ShowPopups", "1");
        Commands.Press("MainGameController.FreezeCustomerPatience");
        // Without gems, the freeze opens a buy-gems popup, and the freeze flag stays "false".
        Assert.True(Play.Active("Canvas/BuyGemsPopupForPatience"));
        Assert.Equal("false", SP(SharedPreferences.isPatienceFreezed));
        Commands.Press("MainGameController.ButtonsForPatienceGemsPopup", "Ad");
        Commands.Wait(0.5f);
        Assert.False(Play.Active("Canvas/BuyGemsPopupForPatience"));
        // Watching the ad sets the freeze and closes the popup with the game running at full
        // speed. It spends no gems.
        Assert.Equal("true", SP(SharedPreferences.isPatienceFreezed));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Int(SharedPreferences.diamondsCount));
    }

    [Fact]
    public void The_stop_timer_lesson_shows_at_level_8_with_3_customers_left()
    {
        LevelPlay.Start(0, 8);
        // The remaining-customers count is set after the level has started, and the next second
        // shows whether the lesson reacts.
        PlayerPrefs.SetInt(SharedPreferences.NoOfRemainingCustomers, 3);
        Commands.Wait(1.1f);
        Assert.True(Play.Active("Canvas/PatienceTut"));
        // The lesson's done flag is saved as soon as it shows.
        Assert.Equal("true", SP("StopTimeCompleted"));
    }

    [Fact]
    public void The_intro_shows_the_time_bought_with_30_seconds()
    {
        // The purchase flag is set before the level loads. The intro's timer label is then
        // expected to show the time with the bought 30 seconds.
        LevelPlay.Start(0, 0, () => PlayerPrefs.SetString(SharedPreferences.isTime30Purchased, "true"));
        Assert.Equal("153", Play.Text("Canvas/StartLevel-Popup/Background/Timer-Label"));
    }
}
