// The world map, played from the start screen as a player gets there.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class MapTests : IDisposable
{
    /// <summary>No game script threw during the test.</summary>
    public void Dispose() => Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));

    /// <summary>A saved game on the start screen (the shipped settings with canRate YES, then the given ones), then Play.</summary>
    internal static void Map(Action prefs = null, bool lessonDone = true, params string[] settings)
    {
        // The given settings come after "canRate=YES", so a caller passing "canRate=" can clear
        // it. The remote-config test relies on this.
        Play.StartScreen(settings.Prepend("canRate=YES").ToArray());
        // Unless `lessonDone` is false, the map lesson is marked completed so it does not cover
        // the map. The callback runs after this, so it can change that flag too.
        if (lessonDone) PlayerPrefs.SetString(SharedPreferences.ResLayerTutorial, "completed");
        prefs?.Invoke();
        Commands.Press("GameStartController.PlayGameButton");
        // Half a second lets the scene switch finish before the scene name is checked.
        Commands.Wait(0.5f);
        Assert.Equal("RestaurantsLayer", Engine.SceneName);
    }

    /// <summary>
    /// Unity names a spawned prefab copy with "(Clone)" appended. That copy is looked up under
    /// Canvas.
    /// </summary>
    internal static bool Spawned(string prefab) => Commands.Lookup("Canvas/" + prefab + "(Clone)") != null;
    /// <summary>
    /// This returns the name of the Image's sprite, such as "Headings/4". That name is what the
    /// tests compare.
    /// </summary>
    internal static string Sprite(string path) => Commands.Lookup(path, false).GetComponent<Image>().sprite.name;
    static int Int(string key) => PlayerPrefs.GetInt(key);

    [Fact]
    public void FirstVisitSetsUpSavedDataAndTheHud()
    {
        Map(() => { PlayerPrefs.SetInt(SharedPreferences.coinsCount, 1200); PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 7); PlayerPrefs.SetInt(SharedPreferences.xpCount, 30); });
        // On a first visit, restaurant 4 is stored as "yes" and the map's first-load marker is set
        // to 1. Restaurant 0 gets no "yes".
        Assert.Equal("yes", PlayerPrefs.GetString(SharedPreferences.isRestaurant4Unlocked));
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.isRestaurant0Unlocked));
        Assert.Equal(1, Int(SharedPreferences.mapControllerLoadingFirstTime));
        // -1 is passed as the default, so reading 0 shows the tutorial entry was actually written.
        Assert.Equal(0, PlayerPrefs.GetInt(SharedPreferences.tutorialCompleted[4, 5], -1));
        // The HUD shows the coins, gems and XP set in the callback.
        Assert.Equal(new[] { "1200", "7", "30" }, new[] { Play.Text("Coins-Text"), Play.Text("Diamonds-Text"), Play.Text("Xp-Text") });
        Assert.Equal("unlockedRestaurant4", Commands.Lookup("Restaurant4").GetComponent<Renderer>().material.name);
        Assert.True(Play.Active("Canvas/Hand"));
    }

    [Fact]
    public void WithoutTheRemoteConfigNothingIsOpenAndRestaurant3UnlocksForNothing()
    {
        // Clearing "canRate" leaves restaurant 4 not unlocked. Restaurant 3's unlock then enters
        // its levels while coins stay at 0.
        Map(settings: "canRate=");
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.isRestaurant4Unlocked));
        Commands.Tap("Restaurant3");
        Commands.Press("MapController.LockedRestaurantPopupUnlockClicked");
        Assert.Equal("LevelsLayer", Engine.SceneName);
        Assert.Equal("yes", PlayerPrefs.GetString(SharedPreferences.isRestaurant3Unlocked));
        Assert.Equal(0, Int(SharedPreferences.coinsCount));
    }

    [Fact]
    public void TappingAnOpenRestaurantOpensItsLevels()
    {
        // The saved restaurant starts at 2 so the test can show that the tap overwrites it with 4.
        Map(() => PlayerPrefs.SetInt(SharedPreferences.selectedRestaurant, 2));
        Commands.Tap("Restaurant4");
        Commands.Wait(0.1f);
        Assert.Equal("LevelsLayer", Engine.SceneName);
        Assert.Equal(4, Int(SharedPreferences.selectedRestaurant));
        Assert.Equal("Headings/4", Sprite("SelectLevel-Popup/Heading"));
    }

    [Fact]
    public void WithNoLivesTheTapShowsTheNoLifePopup()
    {
        Map(() => PlayerPrefs.SetInt(SharedPreferences.lifeCount, 0));
        Commands.Tap("Restaurant4");
        Commands.Wait(0.1f);
        // With no lives, the tap stays on the map, spawns the no-life popup and saves the map as
        // the current scene.
        Assert.Equal("RestaurantsLayer", Engine.SceneName);
        Assert.True(Spawned("NoLifePopup"));
        Assert.Equal("RestaurantsLayer", PlayerPrefs.GetString(SharedPreferences.CurrentScene));
    }

    [Fact]
    public void LockedRestaurantUnlocksWithCoinsAndGems()
    {
        Map(() => { PlayerPrefs.SetInt(SharedPreferences.coinsCount, 12000); PlayerPrefs.SetInt(SharedPreferences.diamondsCount, 350); });
        Commands.Tap("Restaurant0");
        Assert.True(Play.Active("Canvas/LockedRestaurantPopup"));
        Assert.True(Play.Active("Canvas/FastFoodBar"));
        Assert.Equal("GUI/Select-Restaurant/unlock", Sprite("LockedRestaurantPopup/Unlock-Button"));
        Commands.Press("MapController.LockedRestaurantPopupUnlockClicked");
        Assert.Equal("LevelsLayer", Engine.SceneName);
        // Starting with 12000 coins and 350 gems and ending with 2000 and 50 means unlocking
        // restaurant 0 costs 10000 coins and 300 gems. The selected restaurant becomes 0.
        Assert.Equal(new[] { 2000, 50, 0 }, new[] { Int(SharedPreferences.coinsCount), Int(SharedPreferences.diamondsCount), Int(SharedPreferences.selectedRestaurant) });
        Assert.Equal("yes", PlayerPrefs.GetString(SharedPreferences.isRestaurant0Unlocked));
    }

    [Fact]
    public void TooFewCoinsSendTheUnlockToTheStoreAndTheCrossCloses()
    {
        // 9999 is one coin short of the 10000 unlock cost, so the unlock goes to the store and
        // spends nothing.
        Map(() => PlayerPrefs.SetInt(SharedPreferences.coinsCount, 9999));
        Commands.Tap("Restaurant0");
        Commands.Press("MapController.LockedRestaurantPopupUnlockClicked");
        Assert.True(Spawned("StorePopUpNew"));
        Assert.Equal(9999, Int(SharedPreferences.coinsCount));
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.isRestaurant0Unlocked));
        Commands.Press("CoinsStore.HideStore");
        Commands.Press("MapController.LockedRestaurantPopupCrossClicked");
        Assert.False(Play.Active("Canvas/LockedRestaurantPopup"));
        Assert.False(Play.Active("Canvas/FastFoodBar"));
    }

    [Fact]
    public void AnAlreadyUnlockedRestaurantEntersWithItsOwnNumber()
    {
        Map(() => PlayerPrefs.SetInt(SharedPreferences.selectedRestaurant, 4));
        Commands.Tap("Restaurant0");
        // The next store purchase is approved, so `BuyRestaurant` completes and marks restaurant 0
        // unlocked.
        StandInStore.ApproveNextPurchase();
        Commands.Press("MapController.BuyRestaurant", "3");
        Assert.Equal("yes", PlayerPrefs.GetString(SharedPreferences.isRestaurant0Unlocked));
        // Unlocking an already unlocked restaurant enters its levels. The heading shows the tapped
        // restaurant 0, not the saved 4.
        Commands.Press("MapController.LockedRestaurantPopupUnlockClicked");
        Commands.Wait(0.1f);
        Assert.Equal("LevelsLayer", Engine.SceneName);
        Assert.Equal("Headings/0", Sprite("SelectLevel-Popup/Heading"));
    }

    [Fact]
    public void DailyRewardShowsTheDayAndItsOkPaysOnce()
    {
        Map(settings: "canDailyRewardShow=YES");
        Assert.True(Play.Active("Canvas/DailyReward"));
        Assert.True(Commands.Lookup("Day1/Button").GetComponent<Button>().interactable);
        // The first OK returns "ok" and closes the popup. A second press gets the not-on-screen
        // reply, so the reward is paid once: 500 coins on the first day.
        Assert.Equal("ok", Commands.Press("MapController.DailyLoginRewardOkayClicked"));
        Assert.False(Play.Active("Canvas/DailyReward"));
        Assert.Equal("the button for MapController.DailyLoginRewardOkayClicked is not on screen", Commands.Press("MapController.DailyLoginRewardOkayClicked"));
        Assert.Equal(500, Int(SharedPreferences.coinsCount));
        Assert.Equal("500", Play.Text("Coins-Text"));
    }

    [Fact]
    public void TheNextDayPaysMoreAndWithoutTheFlagNothingShows()
    {
        Map(() =>
        {
            // A saved date of yesterday, with day 1 already received, makes this the second day.
            // Day 1's button is therefore no longer interactable.
            PlayerPrefs.SetString(SharedPreferences.dailyLoginSavedDate, DateTime.Now.AddDays(-1).ToString());
            PlayerPrefs.SetInt(SharedPreferences.dailyLoginDayNumber, 1);
            PlayerPrefs.SetString(SharedPreferences.recievedDailyReward, "true");
        }, settings: "canDailyRewardShow=YES");
        Assert.False(Commands.Lookup("Day1/Button").GetComponent<Button>().interactable);
        Commands.Press("MapController.DailyLoginRewardOkayClicked");
        // The second day pays 600, starting from no coins.
        Assert.Equal(600, Int(SharedPreferences.coinsCount));
        // A second `Map` call in the same test restarts from the start screen, while the saved
        // values remain. With the flag set to NO, no popup shows and the received flag stays
        // "true".
        Map(settings: "canDailyRewardShow=NO");
        Assert.False(Play.Active("Canvas/DailyReward"));
        Assert.Equal("true", PlayerPrefs.GetString(SharedPreferences.recievedDailyReward));
    }

    [Fact]
    public void RewardedAdsPayCoinsAndGemsAndStartupAdsShow()
    {
        Map();
        // Reaching the map is expected to show a "video" ad at startup.
        Assert.Contains("video", Advertisement.standInShown);
        Commands.Press("MapController.GetStoreReward", "coin");
        Commands.Press("MapController.GetStoreReward", "gems");
        // A completed rewarded ad pays 50 coins. The gems reward pays 1 gem.
        Assert.Equal(50, Int(SharedPreferences.coinsCount));
        Assert.Equal(1, Int(SharedPreferences.diamondsCount));
    }

    [Fact]
    public void NoStartupAdOnceAdsAreRemovedAndASkippedAdPaysNothing()
    {
        Map(() => PlayerPrefs.SetString(SharedPreferences.removeAds, "true"));
        // With ads removed, no startup ad shows and the remove-ads button is hidden.
        Assert.Empty(Advertisement.standInShown);
        Assert.False(Play.Active("Canvas/RemoveAds"));
        Advertisement.standInResult = ShowResult.Skipped;
        Commands.Press("MapController.GetStoreReward", "coin");
        Assert.Equal(0, Int(SharedPreferences.coinsCount));
    }

    [Fact]
    public void SettingsStoresAchievementsAndMenu()
    {
        Map();
        Commands.Press("MapController.SettingsClicked");
        Commands.Press("SettingsController.ChangeMusicVolumn", "0.4");
        Commands.Press("SettingsController.ChangeEffectsVolumn", "0.3");
        Commands.Press("SettingsController.HideSettings");
        Assert.False(Spawned("SettingsPopup"));
        // Both volume sliders save their values as floats, read back here after the popup is
        // hidden.
        Assert.Equal(new[] { 0.4f, 0.3f }, new[] { PlayerPrefs.GetFloat(SharedPreferences.musicVolumn), PlayerPrefs.GetFloat(SharedPreferences.effectsVolumn) });
        // Each store popup hides the static scene objects while it is open. Closing it restores
        // them and removes the spawned copy.
        foreach (var (open, prefab) in new[] { ("AddCoinsClicked", "AddCoinsPopup"), ("AddGemsClicked", "AddDiamondsPopup") })
        {
            Commands.Press("MapController." + open);
            Assert.True(Spawned(prefab));
            Assert.False(Play.Active("StaticSceneObjects"));
            Commands.Press("CoinsStore.HideStore");
            Assert.False(Spawned(prefab));
            Assert.True(Play.Active("StaticSceneObjects"));
        }
        Commands.Press("MapController.ShowAchievementsWindow");
        Assert.True(Play.Active("Achievements-Canvas/Window"));
        // The achievements window hides the static scene objects the same way the store popups do.
        Assert.False(Play.Active("StaticSceneObjects"));
        Commands.Press("MapController.closeAchievementWindow");
        Assert.False(Play.Active("Achievements-Canvas/Window"));
        Assert.True(Play.Active("StaticSceneObjects"));
        Commands.Press("MapController.MenuClicked");
        Assert.Equal("GameStartLayer", Engine.SceneName);
    }

    [Fact]
    public void TheSettingsCrossClosesThePopup()
    {
        Map();
        Commands.Press("MapController.SettingsClicked");
        Commands.Press("MapController.SettingsPopupCrossClicked");
        Assert.False(Spawned("SettingsPopup"));
    }

    [Fact]
    public void OfferRemoveAdsAllWorldsAndLifeShopStayUnpaidAndClose()
    {
        Map();
        Commands.Press("MapController.ShowSpecialOffer");
        // None of the four buy presses in this test is approved. `StandInStore` records 4
        // requests, and no purchase flag is written.
        Commands.Press("SpPopup.BuySpecialOffer");
        Commands.Press("SpPopup.CloseSpPopup");
        Assert.False(Spawned("SpecialOfferPopUpFREE"));
        Commands.Press("MapController.BuyRemoveAds");
        Commands.Press("MapController.showAWpopup");
        Assert.True(Play.Active("Canvas/AWpopup"));
        Assert.False(Play.Active("StaticSceneObjects"));
        Commands.Press("AWPopup.BuyAllWorld");
        Commands.Press("AWPopup.CloseAwPopup");
        Assert.False(Play.Active("Canvas/AWpopup"));
        Assert.True(Play.Active("StaticSceneObjects"));
        Commands.Press("MapController.ShowLifeShop");
        Commands.Press("CoinsStore.BuyIAP", "20");
        Commands.Press("CoinsStore.HideStore");
        Assert.False(Spawned("LifeTimeStore"));
        Assert.Equal(4, StandInStore.Requests.Count);
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.isSpecialOfferPurchased));
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.removeAds));
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.isAllRestaurantsUnlocked));
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.isUnlimitedLifePurchased));
    }

    [Fact]
    public void TheMapLessonRunsOnceForANewPlayer()
    {
        // With the lesson not marked done, the map opens on the first tip.
        Map(lessonDone: false);
        Assert.True(Play.Active("Canvas/NextTip"));
        Assert.Equal("Its your 1st Restaurant to Run", Play.Text("TutImg/TutText"));
        // During the lesson, tapping restaurant 4 does not leave the map.
        Commands.Tap("Restaurant4");
        Assert.Equal("RestaurantsLayer", Engine.SceneName);
        // The 2-second wait is there because the Next button is expected to be interactable only
        // after it.
        Commands.Wait(2f);
        Assert.True(Commands.Lookup("NextTip").GetComponent<Button>().interactable);
        Commands.Press("RestaurantLayerTutorial.NextTip");
        Assert.Equal("Coins! help you to upgrade Kitchen & unlock new Restaurants", Play.Text("TutImg/TutText"));
        // The first Next only changes the tip. The lesson is saved as completed only by the second
        // Next, after another 2-second wait.
        Assert.NotEqual("completed", PlayerPrefs.GetString(SharedPreferences.ResLayerTutorial));
        Commands.Wait(2f);
        Commands.Press("RestaurantLayerTutorial.NextTip");
        Assert.False(Play.Active("Canvas/NextTip"));
        Assert.Equal("completed", PlayerPrefs.GetString(SharedPreferences.ResLayerTutorial));
        Commands.Press("MapController.MenuClicked");
        Commands.Wait(0.1f);
        Commands.Press("GameStartController.PlayGameButton");
        Commands.Wait(0.5f);
        // After going back to the menu and pressing Play again, the lesson stays closed, and the
        // same tap now opens the levels.
        Assert.False(Play.Active("Canvas/NextTip"));
        Commands.Tap("Restaurant4");
        Assert.Equal("LevelsLayer", Engine.SceneName);
    }
}
