// The store, ad and rating popups the game loads from Resources, and the in-scene store and
// achievements window the scenes hold.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class StorePrefabs
{
    /// <summary>The 22 milestone objects: AchievementsScript.CollectButton picks the reward by the name's prefix.</summary>
    static readonly string[] Milestones =
    {
        "10Customer", "100Customer", "1000Customer", "10000Customer", "10Drinks", "100Drinks", "1000Drinks",
        "10Dishes", "100Dishes", "500Dishes", "1000Dishes", "100Coins", "1000Coins", "10000Coins",
        "100Tips", "500Tips", "1000Tips", "1LoseCust", "10LoseCust", "50LoseCust", "10BurntDishes", "50BurntDishes"
    };

    public static void Register()
    {
        Popup("NoRestoreAvailablePopUp", "No purchases to restore.");
        Popup("NoAdsPopUp", "No ad is available right now.");
        var sbr = Popup("SBR_PopUp", "Rate us for a reward!").AddComponent<SBRPopup>();
        foreach (var (button, handler) in new[] { ("Rate", "OnRateUsPressed"), ("No", "OnNoPressed"), ("Later", "OnLaterPressed") })
            Build.Obj(button, sbr.gameObject).Wire(sbr, handler);
        SpecialOfferButtons(Popup("SpecialOfferPopUp", "Special offer").AddComponent<SpPopup>());
    }

    /// <summary>The special offer's Buy and Close, wired to its own handlers.</summary>
    public static void SpecialOfferButtons(SpPopup offer)
    {
        Build.Obj("Buy", offer.gameObject).Wire(offer, "BuySpecialOffer");
        Build.Obj("Close", offer.gameObject).Wire(offer, "CloseSpPopup");
    }

    static GameObject Popup(string name, string message)
    {
        var p = Engine.Prefab(name);
        Build.Text("Message", p, message);
        Engine.RegisterResource(name, p);
        return p;
    }

    /// <summary>
    /// The in-scene IAP store (StoreController: remove ads, restore, rewarded ads), inactive under the
    /// canvas; its PopupHandler hides the given objects while it is open. Its close button sets it inactive.
    /// </summary>
    public static StoreController DiamondStore(Canvas canvas, params GameObject[] hide)
    {
        var store = Build.Add<StoreController>("DiamondStore", canvas.gameObject, false);
        store.canvas = canvas;
        store.gameObject.AddComponent<AudioSource>();
        store.gameObject.AddComponent<PopupHandler>().ObjectsToDisable = hide;
        Build.Obj("Close", store.gameObject).Wire(store.gameObject, "SetActive", false);
        Build.Obj("RemoveAds", store.gameObject).Wire(store, "BuyRemoveAds");
        Build.Obj("Restore", store.gameObject).Wire(store, "CallRestore");
        Build.Obj("FreeCoins", store.gameObject).Wire(store, "GetStoreReward", "coin");
        Build.Obj("FreeGems", store.gameObject).Wire(store, "GetStoreReward", "gems");
        return store;
    }

    /// <summary>
    /// "Achievements-Canvas" (AchievementsScript): child 0 the window (inactive) with the 22 milestone bars, each
    /// with a label (child 0) and a collect button (child 1, with its own child 0); child 1 the waiting-rewards popup.
    /// </summary>
    public static GameObject AchievementsCanvas()
    {
        var root = Build.Obj("Achievements-Canvas");
        var window = Build.Obj("Window", root, false);
        var popup = Build.Add<AchievementPopUpScript>("AchievementPopUp", root, false);
        popup.closeTime = 3f;
        Build.Text("Message", popup.gameObject, "Rewards are waiting!");
        var a = root.AddComponent<AchievementsScript>();
        a.Tick = new Sprite { name = "Tick" };
        var bars = new Image[Milestones.Length];
        for (int i = 0; i < bars.Length; i++)
        {
            bars[i] = Build.Add<Image>(Milestones[i], window);
            Build.Text("Label", bars[i].gameObject);
            var collect = Build.Obj("Collect", bars[i].gameObject, false).Wire(a, "CollectButton", bars[i].gameObject);
            collect.gameObject.AddComponent<Image>();
            Build.Text("Text", collect.gameObject, "Collect");
        }
        a.Cust10Img = bars[0]; a.Cust100Img = bars[1]; a.Cust1000Img = bars[2]; a.Cust10000Img = bars[3];
        a.Drinks10Img = bars[4]; a.Drinks100Img = bars[5]; a.Drinks1000Img = bars[6];
        a.Dishes10Img = bars[7]; a.Dishes100Img = bars[8]; a.Dishes500Img = bars[9]; a.Dishes1000Img = bars[10];
        a.Coins100Img = bars[11]; a.Coins1000Img = bars[12]; a.Coins10000Img = bars[13];
        a.Tips100Img = bars[14]; a.Tips500Img = bars[15]; a.Tips1000Img = bars[16];
        a.LoseCust1Img = bars[17]; a.LoseCust10Img = bars[18]; a.LoseCust50Img = bars[19];
        a.BurntDish10Img = bars[20]; a.BurntDish50Img = bars[21];
        return root;
    }
}
