// Store, purchases, ads, achievements and popups (jobs S1-S4, A1, P1, P2), played from the start screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class StoreTests : IDisposable
{
    /// <summary>No game script threw during any test.</summary>
    public void Dispose() => Assert.Empty(Engine.Errors);

    static int Coins => PlayerPrefs.GetInt(SharedPreferences.coinsCount);
    static int Gems => PlayerPrefs.GetInt(SharedPreferences.diamondsCount);

    /// <summary>What a press wrote into the prefs: the "key=value" lines that are new or changed.</summary>
    static string[] Changes(Action act)
    {
        var before = PlayerPrefs.Lines().ToList();
        act();
        return PlayerPrefs.Lines().Except(before).Select(l => l.Replace("=s:", "=").Replace("=i:", "=")).OrderBy(l => l, StringComparer.Ordinal).ToArray();
    }

    /// <summary>What a scene's button does: sets that popup active (the in-scene store, the remove-ads popup).</summary>
    static void Open(string name)
    {
        Commands.Lookup(name, false).SetActive(true);
        Engine.Frame();
    }

    /// <summary>What the level's end does with the rate-for-reward popup: instantiates it under the Canvas.</summary>
    static void Spawn(string prefab)
    {
        var p = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab));
        p.transform.SetParent(GameObject.Find("Canvas").transform, false);
        Engine.Frame();
    }

    /// <summary>A scene holding the achievements window, as the map and restaurant scenes compose it.</summary>
    static void AchievementsScene()
    {
        Engine.RegisterScene(20, "AchievementsTest", () => { Build.Camera(); Build.Canvas(); StorePrefabs.AchievementsCanvas(); });
        Engine.LoadScene("AchievementsTest");
        Engine.Frame();
    }

    [Fact]
    public void S1_BillingStartsOnceWithTheTwentyProductsAndSurvivesLoads()
    {
        Play.StartScreen();
        Commands.Press("GameStartController.PlayGameButton");
        Commands.Wait(0.2f);
        Assert.Equal("RestaurantsLayer", Engine.SceneName);
        Engine.LoadScene("GameStartLayer");
        Engine.Frame();
        Assert.Single(Engine.Objects, g => g.GetComponent<Purchaser>() != null);
        Commands.Press("GameStartController.StoreButton");
        for (int id = 1; id <= 21; id++) Commands.Press("CoinsStore.BuyIAP", id.ToString());
        Assert.Equal(20, StandInStore.Requests.Distinct().Count());
    }

    [Fact]
    public void S2_EveryBuyButtonIsDeclinedAndGrantsNothing()
    {
        Play.StartScreen();
        Commands.Press("GameStartController.StoreButton");
        var changes = Changes(() =>
        {
            for (int id = 1; id <= 20; id++) Commands.Press("CoinsStore.BuyIAP", id.ToString());
            Open("DiamondStore");
            Commands.Press("StoreController.BuyRemoveAds");
        });
        Assert.Equal("0", Play.Text("StorePopUpNew(Clone)/CoinsText"));
        PlayerPrefs.SetString(SharedPreferences.ResLayerTutorial, "completed");
        Commands.Press("GameStartController.PlayGameButton");
        Commands.Wait(0.2f);
        changes = changes.Concat(Changes(() =>
        {
            Commands.Press("MapController.BuyRemoveAds");
            Commands.Press("MapController.showAWpopup");
            Commands.Press("AWPopup.BuyAllWorld");
            for (int n = 2; n <= 5; n++) Commands.Press("MapController.BuyRestaurant", n.ToString());
        })).ToArray();
        Assert.Equal(new[] { "fromAdsPopup=true" }, changes);
        Assert.Equal(27, StandInStore.Requests.Count);
        Assert.Equal(27, StandInAnalytics.Events.Count(e => e.parameters[0].Equals("PaymentDeclined")));
    }

    [Fact]
    public void S3_RestoreSaysThereIsNothingToRestore()
    {
        Play.StartScreen();
        Open("DiamondStore");
        Commands.Press("StoreController.CallRestore");
        Assert.True(Play.Active("Canvas/NoRestoreAvailablePopUp(Clone)"));
        Commands.Wait(5f);
        Assert.Null(Commands.Lookup("NoRestoreAvailablePopUp(Clone)", false));
        Assert.Empty(StandInStore.Requests);
    }

    [Fact]
    public void S4_RewardedAdsInTheStoresPayAndNoAdShowsThePopup()
    {
        Play.StartScreen();
        Commands.Press("GameStartController.StoreButton");
        Commands.Press("CoinsStore.GetStoreReward", "coin");
        Commands.Press("CoinsStore.GetStoreReward", "gems");
        Assert.Equal("100", Play.Text("StorePopUpNew(Clone)/CoinsText"));
        Assert.Equal("2", Play.Text("StorePopUpNew(Clone)/GemsText"));
        Commands.Press("CoinsStore.HideStore");
        Open("DiamondStore");
        Commands.Press("StoreController.GetStoreReward", "coin");
        Commands.Press("StoreController.GetStoreReward", "gems");
        Assert.Equal((150, 3), (Coins, Gems));
        Advertisement.standInReady = false;
        Commands.Press("StoreController.GetStoreReward", "coin");
        Assert.True(Play.Active("Canvas/NoAdsPopUp(Clone)"));
        Assert.Equal(150, Coins);
        Assert.Equal(4, Advertisement.standInShown.Count);
    }

    [Fact]
    public void A1_AchievementsFollowTotalsPayOnceAndClose()
    {
        Play.StartScreen();
        PlayerPrefs.SetInt(SharedPreferences.totalCustomersServed, 12);
        PlayerPrefs.SetInt(SharedPreferences.totalTipEarned, 120);
        AchievementsScene();
        Open("Achievements-Canvas/Window");
        Assert.Equal("10 / 10", Play.Text("10Customer/Label"));
        Assert.Equal("12 / 100", Play.Text("100Customer/Label"));
        Assert.Equal(0.12f, Commands.Lookup("100Customer").GetComponent<Image>().fillAmount, 3);
        Assert.True(Play.Active("10Customer/Collect") && Play.Active("100Tips/Collect"));
        Assert.False(Play.Active("100Customer/Collect"));
        AchievementsScene();
        Assert.True(Play.Active("Achievements-Canvas/AchievementPopUp"));
        Assert.Equal(2, PlayerPrefs.GetInt(SharedPreferences.AchievementsGotNow));
        Commands.Wait(3f);
        Assert.False(Play.Active("Achievements-Canvas/AchievementPopUp"));
        Open("Achievements-Canvas/Window");
        Commands.Press("AchievementsScript.CollectButton", "10Customer");
        Commands.Press("AchievementsScript.CollectButton", "100Tips");
        Assert.Equal((10, 1), (Coins, Gems));
        var collect = Commands.Lookup("10Customer/Collect");
        Assert.False(collect.GetComponent<Button>().interactable);
        Assert.Equal("Tick", collect.GetComponent<Image>().sprite.name);
        Assert.False(Play.Active("10Customer/Collect/Text"));
        Commands.Press("AchievementsScript.closeAchievementWindow");
        Assert.False(Play.Active("Achievements-Canvas/Window"));
    }

    [Fact]
    public void P1_RateForRewardPaysAndNoOrLaterCloseWithAnAd()
    {
        Play.StartScreen("packageURL=https://apps.example/app/cooking-game", "SBR_coins=300", "SBR_gems=5");
        Spawn("SBR_PopUp");
        Commands.Press("SBRPopup.OnRateUsPressed");
        Assert.Equal("https://apps.example/app/cooking-game", Engine.OpenedUrls.Single());
        Assert.Equal((300, 5), (Coins, Gems));
        Assert.Null(Commands.Lookup("SBR_PopUp(Clone)", false));
        Spawn("SBR_PopUp");
        Commands.Press("SBRPopup.OnNoPressed");
        Spawn("SBR_PopUp");
        Commands.Press("SBRPopup.OnLaterPressed");
        Assert.Null(Commands.Lookup("SBR_PopUp(Clone)", false));
        Assert.Equal("true", PlayerPrefs.GetString(SharedPreferences.RateUsNoPressed));
        Assert.Equal(new[] { "video", "video" }, Advertisement.standInShown);
        Assert.Equal((300, 5), (Coins, Gems));
    }

    [Fact]
    public void P1_AGameOverAfterTheRatePopupsNoWaitsForItsIntervalWithoutThrowing()
    {
        LevelPlay.Start(0, 0, () => PlayerPrefs.SetFloat(SharedPreferences.TargetTime[0], 8f), "canRate=YES", "alertcounterafterno=3");
        GiveUp();
        Assert.NotNull(Commands.Lookup("Canvas/SBR_PopUp(Clone)"));
        Commands.Press("SBRPopup.OnNoPressed");
        Commands.Press("MainGameController.TakeBackToLevelScreen");
        Commands.Wait(0.1f);
        Commands.Press("LevelsController.SelectedLevel", "0");
        GiveUp();
        Assert.Equal(2, PlayerPrefs.GetInt(SharedPreferences.gameOverCounter));
        Assert.Null(Commands.Lookup("Canvas/SBR_PopUp(Clone)"));
    }

    /// <summary>The level's clock runs out and the player gives up: the game over.</summary>
    static void GiveUp()
    {
        Assert.True(LevelPlay.Until(() => Play.Active("Canvas/AddTime-Popup"), 10));
        Commands.Press("MainGameController.OnAddTimePopupButtons", "GiveUp");
        Assert.True(LevelPlay.Until(() => Play.Active("Canvas/EndGamePopup"), 3));
    }

    [Fact]
    public void P2_RemoveAdsAndSpecialOfferPopupsStartTheirPurchaseAndClose()
    {
        Play.StartScreen();
        Assert.Equal("ok", Commands.Run("click GameStartUI/RemoveAdsBtn"));
        Assert.False(Play.Active("GameStartUI"));
        Commands.Press("AdsPopup.BuyRemoveAds");
        Commands.Press("AdsPopup.CloseAdsPopup");
        Assert.Null(Commands.Lookup("AdsPopup", false));
        Assert.True(Play.Active("GameStartUI"));
        Assert.Equal(new[] { "video" }, Advertisement.standInShown);
        PlayerPrefs.SetInt("SOCounter", 4);
        Engine.LoadScene("LevelsLayer");
        Engine.Frame();
        Assert.True(Play.Active("Canvas/SpecialOfferPopUp(Clone)"));
        Commands.Press("SpPopup.BuySpecialOffer");
        Commands.Press("SpPopup.CloseSpPopup");
        Assert.Null(Commands.Lookup("SpecialOfferPopUp(Clone)", false));
        Assert.Equal(new[] { Purchaser.NO_ADDS, Purchaser.SpecialOffer }, StandInStore.Requests);
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.removeAds));
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.isSpecialOfferPurchased));
        Assert.Equal((0, 0), (Coins, Gems));
    }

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
            Play.StartScreen();
            Commands.Press("GameStartController.StoreButton");
            StandInStore.ApproveNextPurchase();
            var changes = Changes(() => Commands.Press("CoinsStore.BuyIAP", id.ToString()));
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
        Commands.Press("CoinsStore.BuyIAP", "4");
        Commands.Press("CoinsStore.BuyIAP", "4");
        Assert.Equal(100, Gems);
        Assert.Equal("100", Play.Text("StorePopUpNew(Clone)/GemsText"));
    }

    [Fact]
    public void RemoveAdsFromThePopupPaysItsBonusAndStopsInterstitials()
    {
        Play.StartScreen();
        Open("AdsPopup");
        StandInStore.ApproveNextPurchase();
        Commands.Press("AdsPopup.BuyRemoveAds");
        Assert.Equal(2000, Coins);
        Assert.Equal("false", PlayerPrefs.GetString("fromAdsPopup"));
        Commands.Press("AdsPopup.CloseAdsPopup");
        Engine.Frame();
        AdManager.Instance.ShowStartupAds();
        AdManager.Instance.ShowAdsAtPause();
        Assert.Empty(Advertisement.standInShown);
        Assert.False(Play.Active("RemoveAdsBtn"));
    }

    [Fact]
    public void ACollectedAchievementIsNotOfferedAgain()
    {
        Play.StartScreen();
        PlayerPrefs.SetInt(SharedPreferences.totalLossCustomer, 1);
        AchievementsScene();
        Open("Achievements-Canvas/Window");
        Commands.Press("AchievementsScript.CollectButton", "1LoseCust");
        AchievementsScene();
        Open("Achievements-Canvas/Window");
        Assert.EndsWith("not on screen", Commands.Press("AchievementsScript.CollectButton", "1LoseCust"));
        Assert.Equal(1, Coins);
        Assert.Equal("received", PlayerPrefs.GetString(SharedPreferences.A_1LoseCust));
        Assert.False(Play.Active("Achievements-Canvas/AchievementPopUp"));
        Assert.False(Commands.Lookup("1LoseCust/Collect", false).GetComponent<Button>().interactable);
    }

    [Fact]
    public void ASkippedOrFailedAdPaysNothing()
    {
        Play.StartScreen();
        Commands.Press("GameStartController.StoreButton");
        Advertisement.standInResult = ShowResult.Skipped;
        Commands.Press("CoinsStore.GetStoreReward", "coin");
        Advertisement.standInResult = ShowResult.Failed;
        Commands.Press("CoinsStore.GetStoreReward", "gems");
        Assert.Equal(2, Advertisement.standInShown.Count);
        Assert.Equal((0, 0), (Coins, Gems));
    }
}
