// Store, purchases, ads, achievements and popups, played from the start screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit creates an instance per test and calls Dispose after each one, so every test here also
/// fails if any game script threw.
/// </summary>
public class StoreTests : IDisposable
{
    /// <summary>No game script threw during any test.</summary>
    public void Dispose() => Assert.Empty(Engine.Errors);

    /// <summary>
    /// Both totals are read from prefs, the saved truth, not from on-screen text.
    /// </summary>
    static int Coins => PlayerPrefs.GetInt(SharedPreferences.coinsCount);
    static int Gems => PlayerPrefs.GetInt(SharedPreferences.diamondsCount);

    /// <summary>What a press wrote into the prefs: the "key=value" lines that are new or changed.</summary>
    static string[] Changes(Action act)
    {
        // The snapshot is copied into a list so that it is not re-read after the action runs.
        var before = PlayerPrefs.Lines().ToList();
        act();
        // Except keeps new lines and lines whose value changed; removed keys do not appear. The
        // type tags are stripped, so coinsCount=i:1500 becomes coinsCount=1500. Ordinal sorting
        // puts uppercase first, so Combo_1_Purchased comes before coinsCount, which matches the
        // order in Grants.
        return PlayerPrefs.Lines().Except(before).Select(l => l.Replace("=s:", "=").Replace("=i:", "=")).OrderBy(l => l, StringComparer.Ordinal).ToArray();
    }

    /// <summary>A level's store, as a player short of gems opens it: the freeze-patience button, its freeze, then Buy.</summary>
    static void InLevelStore()
    {
        LevelPlay.Start(0, 0);
        Commands.Wait(5f);
        // A fresh game has no gems, so freezing patience leads to the gems popup, whose Buy opens
        // the diamond store.
        Commands.Press("MainGameController.ShowPopups", "1");
        Commands.Press("MainGameController.FreezeCustomerPatience");
        Commands.Press("MainGameController.ButtonsForPatienceGemsPopup", "Buy");
        Assert.True(Play.Active("Canvas/DiamondStore"));
    }

    /// <summary>Back to the start screen from the map, then Play: the map's next visit.</summary>
    static void MapAgain()
    {
        // Each half-second wait lets a scene change finish before the next press.
        Commands.Press("MapController.MenuClicked");
        Commands.Wait(0.5f);
        Commands.Press("GameStartController.PlayGameButton");
        Commands.Wait(0.5f);
    }

    [Fact]
    public void BillingStartsOnceWithTheTwentyProductsAndSurvivesLoads()
    {
        Play.StartScreen();
        // A trip to the map and back checks that the billing object survives scene loads without a
        // second copy being made.
        Commands.Press("GameStartController.PlayGameButton");
        Commands.Wait(0.2f);
        Assert.Equal("RestaurantsLayer", Engine.SceneName);
        Engine.LoadScene("GameStartLayer");
        Engine.Frame();
        Assert.Single(Engine.Objects, g => g.GetComponent<Purchaser>() != null);
        Commands.Press("GameStartController.StoreButton");
        // Ids 1 to 21 are pressed with no approved purchase, and id 21 adds no request. That
        // leaves 20 distinct product requests and no pref changes.
        var changes = Changes(() => { for (int id = 1; id <= 21; id++) Commands.Press("CoinsStore.BuyIAP", id.ToString()); });
        Assert.Equal(20, StandInStore.Requests.Distinct().Count());
        Assert.Empty(changes);
        Assert.Equal("0", Play.Text("StorePopUpNew(Clone)/CoinsText"));
    }

    [Fact]
    public void EveryBuyButtonIsDeclinedAndGrantsNothing()
    {
        MapTests.Map();
        // Restaurants 2 to 5 make four declined payments, one analytics event each.
        var changes = Changes(() => { for (int n = 2; n <= 5; n++) Commands.Press("MapController.BuyRestaurant", n.ToString()); });
        Assert.Equal(4, StandInAnalytics.Events.Count(e => e.parameters[0].Equals("PaymentDeclined")));
        // After InLevelStore only one declined event and one request remain, so the level start
        // cleared the earlier ones; the earlier pref changes are still kept in changes.
        InLevelStore();
        changes = changes.Concat(Changes(() => Commands.Press("StoreController.BuyRemoveAds"))).ToArray();
        Assert.Empty(changes);
        Assert.Equal(new[] { Purchaser.NO_ADDS }, StandInStore.Requests);
        Assert.Single(StandInAnalytics.Events, e => e.parameters[0].Equals("PaymentDeclined"));
    }

    [Fact]
    public void RestoreSaysThereIsNothingToRestore()
    {
        InLevelStore();
        Commands.Press("StoreController.CallRestore");
        Assert.True(Play.Active("Canvas/NoRestoreAvailablePopUp(Clone)"));
        Assert.Empty(StandInStore.Requests);
    }

    [Fact]
    public void RewardedAdsInTheStoresPayAndNoAdShowsThePopup()
    {
        Play.StartScreen();
        Commands.Press("GameStartController.StoreButton");
        Commands.Press("CoinsStore.GetStoreReward", "coin");
        Commands.Press("CoinsStore.GetStoreReward", "gems");
        // In the start screen's store, one coin ad pays 100 coins and one gems ad pays 2 gems.
        Assert.Equal("100", Play.Text("StorePopUpNew(Clone)/CoinsText"));
        Assert.Equal("2", Play.Text("StorePopUpNew(Clone)/GemsText"));
        InLevelStore();
        Commands.Press("StoreController.GetStoreReward", "coin");
        Commands.Press("StoreController.GetStoreReward", "gems");
        // In the level's store, after a fresh start, the same two ads pay only 50 coins and 1 gem.
        Assert.Equal((50, 1), (Coins, Gems));
        // With no ad ready, a third reward press shows the no-ads popup and pays nothing.
        Advertisement.standInReady = false;
        Commands.Press("StoreController.GetStoreReward", "coin");
        Assert.True(Play.Active("Canvas/NoAdsPopUp(Clone)"));
        Assert.Equal(50, Coins);
    }

    [Fact]
    public void AchievementsFollowTotalsPayOnceAndClose()
    {
        // The totals are set through the callback so that they exist before the map scene reads
        // them.
        MapTests.Map(() => { PlayerPrefs.SetInt(SharedPreferences.totalCustomersServed, 12); PlayerPrefs.SetInt(SharedPreferences.totalTipEarned, 120); });
        Commands.Press("MapController.ShowAchievementsWindow");
        // 12 customers cap the 10-customer goal at "10 / 10". For the 100 goal the label reads
        // 12/100 and the fill is 12 / 100 = 0.12, checked to 3 decimals.
        Assert.Equal("10 / 10", Play.Text("10Customer/Label"));
        Assert.Equal("12 / 100", Play.Text("100Customer/Label"));
        Assert.Equal(0.12f, Commands.Lookup("100Customer").GetComponent<Image>().fillAmount, 3);
        Assert.True(Play.Active("10Customer/Collect") && Play.Active("100Tips/Collect"));
        Assert.False(Play.Active("100Customer/Collect"));
        Commands.Press("MapController.closeAchievementWindow");
        MapAgain();
        // The popup comes on the next map visit and counts two achievements: 10Customer and
        // 100Tips, which 120 tips complete.
        Assert.True(Play.Active("Achievements-Canvas/AchievementPopUp"));
        Assert.Equal(2, PlayerPrefs.GetInt(SharedPreferences.AchievementsGotNow));
        Commands.Wait(3f);
        Assert.False(Play.Active("Achievements-Canvas/AchievementPopUp"));
        Commands.Press("MapController.ShowAchievementsWindow");
        Commands.Press("AchievementsScript.CollectButton", "10Customer");
        Commands.Press("AchievementsScript.CollectButton", "100Tips");
        // Collecting both achievements pays 10 coins and 1 gem in total.
        Assert.Equal((10, 1), (Coins, Gems));
        // A collected achievement keeps its button but disables it, shows the Tick sprite and
        // hides the button's text.
        var collect = Commands.Lookup("10Customer/Collect");
        Assert.False(collect.GetComponent<Button>().interactable);
        Assert.Equal("Tick", collect.GetComponent<Image>().sprite.name);
        Assert.False(Play.Active("10Customer/Collect/Text"));
        Commands.Press("MapController.closeAchievementWindow");
        Assert.False(Play.Active("Achievements-Canvas/Window"));
    }

    [Fact]
    public void RateForRewardComesAtTheGameOversTheCountersSayAndPaysOnRate()
    {
        // One start-screen visit: a popup at every game over; after its No, at every third (alertcounterafterno).
        LevelPlay.Start(0, 0, () => PlayerPrefs.SetFloat(SharedPreferences.TargetTime[0], 8f), "canRate=YES");
        LevelPlay.GiveUp();
        // No closes the popup and records the refusal in prefs.
        Commands.Press("SBRPopup.OnNoPressed");
        Assert.Null(Commands.Lookup("Canvas/SBR_PopUp(Clone)"));
        Assert.Equal("true", PlayerPrefs.GetString(SharedPreferences.RateUsNoPressed));
        // Game overs 2 and 3 each start from the level screen with level 0 and give up again; no
        // popup may be open before either of them.
        for (int gameOver = 2; gameOver <= 3; gameOver++)
        {
            Assert.Null(Commands.Lookup("Canvas/SBR_PopUp(Clone)"));
            Commands.Press("MainGameController.TakeBackToLevelScreen");
            Commands.Wait(0.1f);
            Commands.Press("LevelsController.SelectedLevel", "0");
            LevelPlay.GiveUp();
        }
        // The popup pressed below is therefore the one from the third game over.
        Assert.Equal(3, PlayerPrefs.GetInt(SharedPreferences.gameOverCounter));
        Commands.Press("SBRPopup.OnRateUsPressed");
        Assert.Equal("https://apps.example/app/cooking-game", Engine.OpenedUrls.Single());
        // Rating opens the store address once and pays 300 coins and 5 gems.
        Assert.Equal((300, 5), (Coins, Gems));
        Assert.Null(Commands.Lookup("Canvas/SBR_PopUp(Clone)"));
    }

    [Fact]
    public void RemoveAdsAndSpecialOfferPopupsStartTheirPurchaseAndClose()
    {
        Play.StartScreen();
        // Run clicks by object path and answers "ok"; the start UI stays hidden while the ads
        // popup is open.
        Assert.Equal("ok", Commands.Run("click GameStartUI/RemoveAdsBtn"));
        Assert.False(Play.Active("GameStartUI"));
        Commands.Press("AdsPopup.BuyRemoveAds");
        Commands.Press("AdsPopup.CloseAdsPopup");
        Assert.Null(Commands.Lookup("AdsPopup", false));
        Assert.True(Play.Active("GameStartUI"));
        // No purchase is approved, yet one "video" ad is shown along this popup's flow.
        Assert.Equal(new[] { "video" }, Advertisement.standInShown);
        // With SOCounter set to 4, the special offer popup shows on the next load of the levels
        // scene.
        PlayerPrefs.SetInt("SOCounter", 4);
        Engine.LoadScene("LevelsLayer");
        Engine.Frame();
        Assert.True(Play.Active("Canvas/SpecialOfferPopUp(Clone)"));
        Commands.Press("SpPopup.BuySpecialOffer");
        Commands.Press("SpPopup.CloseSpPopup");
        Assert.Null(Commands.Lookup("SpecialOfferPopUp(Clone)", false));
        Assert.Equal(new[] { Purchaser.NO_ADDS, Purchaser.SpecialOffer }, StandInStore.Requests);
        // Both purchases were declined, so the keys stay unset and GetString returns "".
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.removeAds));
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.isSpecialOfferPurchased));
        Assert.Equal((0, 0), (Coins, Gems));
    }

    /// <summary>
    /// Indexed by product id, so entry 0 is null because ids start at 1. Each entry is written as
    /// Changes returns it: tags stripped, ordinal order, values counted up from an empty game.
    /// </summary>
    static readonly string[][] Grants =
    {
        null,
        new[] { "coinsCount=1500" }, new[] { "coinsCount=5000" }, new[] { "coinsCount=20000" },
        new[] { "diamondsCount=50" }, new[] { "diamondsCount=300" }, new[] { "diamondsCount=1500" },
        new[] { "Combo_1_Purchased=true", "coinsCount=50000", "diamondsCount=1000", "removeAds=true" },
        new[] { "Combo_2_Purchased=true", "coinsCount=100000", "diamondsCount=2500", "removeAds=true" },
        new[] { "Combo_3_Purchased=true", "coinsCount=200000", "diamondsCount=5000", "removeAds=true" },
        new[] { "removeAds=true" },
        new[] { "coinsCount=10000", "diamondsCount=100", "isSpecialOfferPurchased=true", "removeAds=true" },
        new[] { "isRestaurant3Unlocked=yes" }, new[] { "isRestaurant0Unlocked=yes" },
        new[] { "isRestaurant1Unlocked=yes" }, new[] { "isRestaurant2Unlocked=yes" },
        new[] { "isAllRestaurantsUnlocked=yes", "isRestaurant0Unlocked=yes", "isRestaurant1Unlocked=yes",
                "isRestaurant2Unlocked=yes", "isRestaurant3Unlocked=yes", "removeAds=true" },
        new[] { "isTime30Purchased=true" }, new[] { "isUnlimitedTimePurchased=true" },
        new[] { "NoOfMaximumLife=5", "isFiveLifePurchased=true", "lifeCount=5" },
        new[] { "NoOfMaximumLife=5", "isUnlimitedLifePurchased=true", "lifeCount=5" },
    };

    [Fact]
    public void AnApprovedPurchaseGrantsExactlyItsOwnReward()
    {
        for (int id = 1; id <= 20; id++)
        {
            // A new start screen for each id lets every grant be measured from zero.
            Play.StartScreen();
            Commands.Press("GameStartController.StoreButton");
            StandInStore.ApproveNextPurchase();
            var changes = Changes(() => Commands.Press("CoinsStore.BuyIAP", id.ToString()));
            // On failure, the message names the id and the changes actually found.
            Assert.True(Grants[id].SequenceEqual(changes), id + ": " + string.Join(", ", changes));
        }
    }

    [Fact]
    public void AConsumableCanBeBoughtTwice()
    {
        Play.StartScreen();
        Commands.Press("GameStartController.StoreButton");
        StandInStore.ApproveNextPurchase();
        Commands.Press("CoinsStore.BuyIAP", "4");
        StandInStore.ApproveNextPurchase();
        // Two approved buys of id 4 give 50 + 50 = 100 gems. The third press has no approval and
        // adds nothing.
        Commands.Press("CoinsStore.BuyIAP", "4");
        Commands.Press("CoinsStore.BuyIAP", "4");
        Assert.Equal(100, Gems);
        Assert.Equal("100", Play.Text("StorePopUpNew(Clone)/GemsText"));
    }

    [Fact]
    public void RemoveAdsFromThePopupPaysItsBonusAndStopsInterstitials()
    {
        Play.StartScreen("canRate=YES");
        // The two tutorial prefs are marked done so that no tutorial steps into the path to the
        // level.
        PlayerPrefs.SetString(SharedPreferences.ResLayerTutorial, "completed");
        PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[4, 0], 1);
        Commands.Run("click GameStartUI/RemoveAdsBtn");
        StandInStore.ApproveNextPurchase();
        Commands.Press("AdsPopup.BuyRemoveAds");
        // Buying from the popup pays a bonus of 2000 coins, which Grants[10] for the store button
        // does not include.
        Assert.Equal(2000, Coins);
        Assert.Equal("false", PlayerPrefs.GetString("fromAdsPopup"));
        Commands.Press("AdsPopup.CloseAdsPopup");
        Commands.Wait(0.1f);
        Assert.False(Play.Active("RemoveAdsBtn"));
        Commands.Press("GameStartController.PlayGameButton");
        Commands.Wait(0.5f);
        Commands.Tap("Restaurant4");
        Commands.Wait(0.5f);
        Commands.Press("LevelsController.SelectedLevel", "0");
        Commands.Wait(5f);
        // Pausing opens the pause popup without any interstitial ad being shown.
        Commands.Key("P");
        Assert.True(Play.Active("Canvas/PausePopup"));
        Assert.Empty(Advertisement.standInShown);
    }

    [Fact]
    public void ACollectedAchievementIsNotOfferedAgain()
    {
        // One lost customer completes the 1LoseCust achievement, which pays 1 coin.
        MapTests.Map(() => PlayerPrefs.SetInt(SharedPreferences.totalLossCustomer, 1));
        Commands.Press("MapController.ShowAchievementsWindow");
        Commands.Press("AchievementsScript.CollectButton", "1LoseCust");
        Commands.Press("MapController.closeAchievementWindow");
        MapAgain();
        Commands.Press("MapController.ShowAchievementsWindow");
        // On the next map visit the collect button is gone, so this press is turned away and pays
        // nothing more.
        Assert.EndsWith("not on screen", Commands.Press("AchievementsScript.CollectButton", "1LoseCust"));
        Assert.Equal(1, Coins);
        Assert.Equal("received", PlayerPrefs.GetString(SharedPreferences.A_1LoseCust));
        Assert.False(Play.Active("Achievements-Canvas/AchievementPopUp"));
        Assert.False(Commands.Lookup("1LoseCust/Collect", false).GetComponent<Button>().interactable);
    }

    [Fact]
    public void ASkippedAdPaysNothing()
    {
        Play.StartScreen();
        Commands.Press("GameStartController.StoreButton");
        // A skipped result still shows the ad once but pays no coins.
        Advertisement.standInResult = ShowResult.Skipped;
        Commands.Press("CoinsStore.GetStoreReward", "coin");
        Assert.Single(Advertisement.standInShown);
        Assert.Equal(0, Coins);
    }
}
