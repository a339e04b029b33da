// The levels screen and kitchen upgrades, reached from the map by tapping restaurant 4.
using System;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class LevelsTests : IDisposable
{
    /// <summary>No game script threw during the test.</summary>
    public void Dispose() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    /// <summary>
    /// The prefs callback is passed through to `Map`, so it runs before Play is pressed and the
    /// levels screen reads those values.
    /// </summary>
    static void Levels(Action prefs = null)
    {
        MapTests.Map(prefs);
        Commands.Tap("Restaurant4");
        Commands.Wait(0.1f);
        Assert.Equal("LevelsLayer", Engine.SceneName);
    }

    /// <summary>
    /// This writes all 20 level slots of restaurant 4. For example, `Stars(3, 1, 0)` gives levels 0
    /// to 2 the values 3, 1 and 0 and sets levels 3 to 19 to -1, which the grid shows as locked. A
    /// 0 is shown as open with no stars.
    /// </summary>
    static void Stars(params int[] levels)
    {
        for (int i = 0; i < 20; i++)
        {
            PlayerPrefs.SetInt(SharedPreferences.restaurantAndLevels[4, i], i < levels.Length ? levels[i] : -1);
        }
        // This flag is set together with the slots, so the levels screen uses the slots just
        // written.
        PlayerPrefs.SetInt(SharedPreferences.allLevelsOfRestaurantsInitiallyLocked, 1);
    }

    static int Int(string key) => PlayerPrefs.GetInt(key);
    /// <summary>
    /// This joins the two cost labels. For example, "C: 1000 D: ----" shows a coin cost with no gem
    /// cost, and "C: ---- D: ----" shows no cost left.
    /// </summary>
    static string Cost => Play.Text("CoinsCost") + " " + Play.Text("DiamondsCost");

    [Fact]
    public void TheGridShowsHeadingOpenAndLockedLevelsAndStars()
    {
        Levels(() => Stars(3, 1, 0));
        Assert.Equal("Headings/4", MapTests.Sprite("SelectLevel-Popup/Heading"));
        Assert.True(Play.Active("Content/0/Stars/Star2"));
        Assert.True(Play.Active("Content/1/Stars/Star0"));
        Assert.False(Play.Active("Content/1/Stars/Star1"));
        Assert.Equal("level-done", MapTests.Sprite("Content/1"));
        Assert.Equal("level-open", MapTests.Sprite("Content/2"));
        Assert.True(Play.Active("Content/2/Text"));
        Assert.False(Play.Active("Content/3/Text"));
        // The latest unlocked level is 2, the first slot holding 0.
        Assert.Equal(2, Int(SharedPreferences.latestUnlockedLevel));
    }

    [Fact]
    public void AnOpenLevelStartsTheRestaurantWithItsTimeAndTarget()
    {
        Levels(() => Stars(2, 0));
        Commands.Press("LevelsController.SelectedLevel", "1");
        Assert.Equal("4-Chinese-Restaurant", Engine.SceneName);
        // The saved level is one higher than the static `selectedLevel`: 2 against 1 for the same
        // tap.
        Assert.Equal(2, Int(SharedPreferences.selectedLevel));
        Assert.Equal(1, LevelsController.selectedLevel);
        Assert.Equal(GameData.TimePerLevel[1], MainGameController.gameTimer);
        // Requiring a positive timer and mission keeps the equality checks above from passing on
        // two zeros.
        Assert.True(MainGameController.gameTimer > 0);
        Assert.Equal(GameData.levelMissionsRequirement[1, 0], MainGameController.mission);
        Assert.True(MainGameController.mission > 0);
    }

    [Fact]
    public void NextPlaysTheHighestOpenLevelAndBackReturnsToTheMap()
    {
        // With stars on levels 0 and 1 and level 2 open, Next is expected to play level 2.
        Levels(() => Stars(3, 2, 0));
        Commands.Press("LevelsController.BackClicked");
        Assert.Equal("RestaurantsLayer", Engine.SceneName);
        // Returning from the map needs a fresh tap on the restaurant and the same short wait that
        // `Levels` uses.
        Commands.Tap("Restaurant4");
        Commands.Wait(0.1f);
        Commands.Press("LevelsController.NextClicked");
        Assert.Equal("4-Chinese-Restaurant", Engine.SceneName);
        Assert.Equal(2, LevelsController.selectedLevel);
    }

    [Fact]
    public void ALockedLevelDoesNothingAndNoLivesShowTheNoLifePopup()
    {
        Levels(() => Stars(0));
        // With only level 0 open, selecting level 5 does nothing: the scene stays and no popup is
        // spawned.
        Commands.Press("LevelsController.SelectedLevel", "5");
        Assert.Equal("LevelsLayer", Engine.SceneName);
        Assert.False(MapTests.Spawned("NoLifePopup"));
        PlayerPrefs.SetInt(SharedPreferences.lifeCount, 0);
        // With no lives, even the open level stays on this screen. The no-life popup is shown
        // instead, and the saved current scene stays the levels layer.
        Commands.Press("LevelsController.SelectedLevel", "0");
        Assert.Equal("LevelsLayer", Engine.SceneName);
        Assert.True(MapTests.Spawned("NoLifePopup"));
        Assert.Equal("LevelsLayer", PlayerPrefs.GetString(SharedPreferences.CurrentScene));
    }

    [Fact]
    public void UpgradingSpendsCoinsAndRaisesTheRowAndShortCoinsGoToTheStore()
    {
        Levels(() => PlayerPrefs.SetInt(SharedPreferences.coinsCount, 1500));
        Commands.Press("LevelsController.KitchenUpgradesClicked");
        Assert.True(Play.Active("Canvas/UpgradeKitchenPopup"));
        Assert.False(Play.Active("Canvas/SelectLevel-Popup"));
        Commands.Press("KitchenUpgradeController.SelectedRow", "3");
        // The first step of row 3 costs 1000 coins and no gems, so 1500 coins leave 500.
        Assert.Equal("C: 1000 D: ----", Cost);
        Commands.Press("KitchenUpgradeController.UpgradeButton");
        Assert.Equal(2, Int(SharedPreferences.mainIngredientsMaxCounts[4, 2]));
        Assert.Equal(500, Int(SharedPreferences.coinsCount));
        // The next step costs 2000 coins and 10 gems. The 500 coins left fall short, so the next
        // press opens the not-enough-coins popup instead.
        Assert.Equal("C: 2000 D: 10", Cost);
        Assert.Equal("GUI/Restaurant-4/2_2", MapTests.Sprite("Upgrade-ScrollRect/Content/Row2"));
        Commands.Press("KitchenUpgradeController.UpgradeButton");
        Assert.True(Play.Active("Canvas/NotEnoughCoins-Popup"));
        Assert.False(Play.Active("Canvas/UpgradeKitchenPopup"));
        Commands.Press("KitchenUpgradeController.StoreCoinsPopup");
        Assert.True(MapTests.Spawned("StorePopUpNew"));
        Commands.Press("CoinsStore.HideStore");
        Commands.Press("KitchenUpgradeController.CloseCoinsPopup");
        Assert.True(Play.Active("Canvas/UpgradeKitchenPopup"));
        Commands.Press("KitchenUpgradeController.CrossButton");
        Assert.True(Play.Active("Canvas/SelectLevel-Popup"));
        // The failed attempt changed nothing: the row is still at 2 after the store round trip.
        Assert.Equal(2, Int(SharedPreferences.mainIngredientsMaxCounts[4, 2]));
    }

    [Fact]
    public void TheLastStepTakesGemsToo()
    {
        Levels(() =>
        {
            PlayerPrefs.SetInt(SharedPreferences.drinksMaxCounts[4, 1], 1);
            PlayerPrefs.SetInt(SharedPreferences.coinsCount, 2000);
            PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 10);
        });
        Commands.Press("LevelsController.KitchenUpgradesClicked");
        Commands.Press("KitchenUpgradeController.SelectedRow", "6");
        // 2000 coins and 10 gems cover the step exactly, so both counts end at 0.
        Assert.Equal("C: 2000 D: 10", Cost);
        Commands.Press("KitchenUpgradeController.UpgradeButton");
        Assert.Equal(1, Int(SharedPreferences.drinksMaxCounts[4, 2]));
        Assert.Equal(new[] { 0, 0 }, new[] { Int(SharedPreferences.coinsCount), Int(SharedPreferences.diamondsCount) });
        // After the last step, the upgrade button is hidden and both costs show dashes.
        Assert.False(Play.Active("UpgradeDescription-Background/Upgrade-Button"));
        Assert.Equal("C: ---- D: ----", Cost);
    }

    [Fact]
    public void SpecialUpgradesOpenBuyWithThisRestaurantsXpAndClose()
    {
        Levels(() =>
        {
            PlayerPrefs.SetInt(SharedPreferences.individualRestaurantsXp[4], 150);
            PlayerPrefs.SetInt(SharedPreferences.coinsCount, 3000);
        });
        Commands.Press("LevelsController.KitchenUpgradesClicked");
        Commands.Press("KitchenUpgradeController.SpecialUpgradesButton");
        Assert.True(Play.Active("Canvas/SpecialUpgradesPopup"));
        Assert.False(Play.Active("Canvas/UpgradeKitchenPopup"));
        // Item 2 is expected to use sprite 1 of the restaurant's special upgrades.
        Assert.Equal("GUI/Restaurant-4/Special-Upgrades/1", MapTests.Sprite("SpecialUpgradesPopup/Background/Item2"));
        Commands.Press("KitchenUpgradeController.SpecialUpgradesItemPurchased", "2");
        // Buying item 2 sets the special upgrade at index 1 to 1 and takes all 3000 coins.
        Assert.Equal(1, Int(SharedPreferences.specialUpgrades[4, 1]));
        Assert.Equal(0, Int(SharedPreferences.coinsCount));
        Commands.Press("KitchenUpgradeController.SpecialUpgradesBackButton");
        Assert.True(Play.Active("Canvas/UpgradeKitchenPopup"));
        Commands.Press("KitchenUpgradeController.SpecialUpgradesButton");
        Commands.Press("KitchenUpgradeController.SpecialUpgradesCrossButton");
        Assert.False(Play.Active("Canvas/SpecialUpgradesPopup"));
        Assert.True(Play.Active("Canvas/SelectLevel-Popup"));
    }
}
