// Build index 1: the start screen, and the singletons that then survive every load.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Builds the start screen's objects in code and registers the store prefab named StorePopUpNew.
/// </summary>
public static class GameStartScene
{
    public static void Compose()
    {
        Singletons();
        Build.Camera().gameObject.AddComponent<CameraController>();
        var canvas = Build.Canvas();
        var c = canvas.gameObject;
        Build.Obj("Background", c).AddComponent<ScreenScale>();
        var ui = Build.Obj("GameStartUI", c);
        Build.Obj("FBStartPopup", c, false);
        Build.Obj("Chef", c);
        // The controller sits on its own root object; the fields set below point it at the canvas
        // children it shows, hides or changes.
        var start = Build.Add<GameStartController>("GameStartController");
        start.gameObject.AddComponent<AudioSource>();
        start.canvas = canvas;
        start.RemoveAdsBtn = Build.Obj("RemoveAdsBtn", ui);
        start.restorePopup = Build.Obj("RestorePopup", c, false);
        start.loadingBg = Build.Obj("LoadingBg", c);
        start.audioImager = Build.Add<Image>("AudioBtn", ui);
        // The two sprites carry only names, so which one the audio button shows can be read by
        // name.
        start.audioOnImage = new Sprite { name = "audio-on" };
        start.audioOffImage = new Sprite { name = "audio-off" };
        start.RatePopup = Build.Obj("RatePopup", c, false);
        // The persistent call targets the popup's GameObject itself with false, so Close hides the
        // popup through SetActive with no script method in between.
        Build.Obj("Close", start.RatePopup).Wire(start.RatePopup, "SetActive", false);
        Build.Obj("Rate", start.RatePopup).Wire(start, "RateBtn");
        start.CustomPopup = Build.Obj("CustomPopup", c, false);
        start.CustomPopup_Title = Build.Text("Title", start.CustomPopup);
        start.CustomPopup_Text = Build.Text("Text", start.CustomPopup);
        // Each answer button passes its own label, so OnCustomPopupButtons receives "YES" or "NO";
        // a press command with an argument picks the button whose argument text matches it.
        foreach (var answer in new[] { "YES", "NO" }) Build.Obj(answer, start.CustomPopup).Wire(start, "OnCustomPopupButtons", answer);
        // The in-scene store and the remove-ads popup (opened by RemoveAdsBtn) hide the start UI while open.
        StorePrefabs.DiamondStore(canvas, ui);
        var ads = Build.Add<AdsPopup>("AdsPopup", c, false);
        ads.AdsPopupText = Build.Text("Text", ads.gameObject);
        ads.gameObject.AddComponent<PopupHandler>().ObjectsToDisable = new[] { ui };
        // Opens the remove-ads popup by activating its object directly rather than through a
        // script method.
        start.RemoveAdsBtn.Wire(ads.gameObject, "SetActive", true);
        Build.Obj("Buy", ads.gameObject).Wire(ads, "BuyRemoveAds");
        Build.Obj("Close", ads.gameObject).Wire(ads, "CloseAdsPopup");
    }

    /// <summary>AudioController (eight scene tracks), billing, analytics, ads, lives and the plugin settings.</summary>
    static void Singletons()
    {
        var audio = Build.Add<AudioController>("AudioController");
        // Eight slots, filled in index order by the children Track0 to Track7.
        audio.sceneBackgroundSounds = new AudioSource[8];
        for (int i = 0; i < 8; i++)
        {
            audio.sceneBackgroundSounds[i] = Build.Add<AudioSource>("Track" + i, audio.gameObject);
        }
        Build.Add<Purchaser>("Purchaser");
        Build.Add<FacebookManager>("FacebookManager");
        Build.Add<AdManager>("AdManager");
        Build.Add<InitScript>("InitScript");
        var plugin = Build.Add<GameDataUniversalPlugin>("GameDataUniversalPlugin");
        plugin.unityAdID = "1000001";
    }

    /// <summary>
    /// Builds the store prefab: a CoinsStore with coin and gem texts, three Combo children each
    /// holding an unwired Buy button, and a Close wired to HideStore; it is registered under the
    /// name it was made with.
    /// </summary>
    public static void RegisterPrefabs()
    {
        var store = Engine.Prefab("StorePopUpNew");
        var coins = store.AddComponent<CoinsStore>();
        coins.coinsText = Build.Text("CoinsText", store);
        coins.GemsText = Build.Text("GemsText", store);
        for (int i = 1; i <= 3; i++)
        {
            Build.Add<Button>("Buy", Build.Obj("Combo" + i, store));
        }
        Build.Obj("Close", store).Wire(coins, "HideStore");
        Engine.RegisterResource("StorePopUpNew", store);
    }
}
