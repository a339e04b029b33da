// RestaurantsLayer: the world map (MapController, its lesson, the all-worlds popup, achievements)
// and the popups it loads from Resources.
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Builds the world map's objects, its lesson and popups, and registers the store, settings and
/// special-offer prefabs by name.
/// </summary>
public static class MapScene
{
    public static void Compose()
    {
        Build.Camera();
        var canvas = Build.Canvas();
        var c = canvas.gameObject;

        // The five restaurants, side by side in the camera's view; the lesson and popups hide them.
        var world = Build.Obj("StaticSceneObjects");
        var restaurants = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Restaurant i sits at x = -6 + 3i, so 0..4 land at -6, -3, 0, 3 and 6 on y -1; At
            // gets no size here, so it adds no box collider and leaves the scale alone.
            var r = restaurants[i] = Build.Obj("Restaurant" + i, world, tag: "restaurant").At(-6f + 3f * i, -1f);
            // The scale is set by hand because At only scales when given a size; the MeshCollider
            // below takes the place of At's box collider.
            r.transform.localScale = new Vector3(2.5f, 2.5f, 1);
            r.AddComponent<MeshCollider>();
            r.AddComponent<Renderer>();
        }

        // The HUD and the map's buttons.
        foreach (var hud in new[] { "Coins", "Diamonds", "Xp" })
        {
            // Each HUD item gets a background, a text and an Add button; only the Coins and
            // Diamonds Add buttons are wired below.
            var bg = Build.Obj(hud + "-Background", c);
            Build.Text(hud + "-Text", bg);
            Build.Add<Button>("Add", bg);
        }
        Build.Text("Text", Build.Obj("bubble", Build.Obj("AchievementBtn", c)));
        Build.Add<Button>("Menu-Button", c);
        Build.Add<Button>("FreeCoinsBtn", c);
        var removeAds = Build.Add<Button>("RemoveAds", c).gameObject;
        var aw = Build.Add<Button>("AllWorldBtn", c).gameObject;
        aw.AddComponent<Image>();
        var sp = Build.Add<Image>("SPBtn", c).gameObject;
        sp.AddComponent<Button>();
        Build.Obj("SpTimer-Button", c);
        Build.Obj("Hand", c, false);

        // Popups: locked restaurant, daily reward (Day1..Day8), all worlds.
        var locked = Build.Obj("LockedRestaurantPopup", c, false);
        Build.Add<Image>("Picture", locked);
        var daily = Build.Obj("DailyReward", c, false);
        var days = Build.Obj("Days", daily);
        for (int d = 1; d <= 8; d++)
        {
            // Day1 to Day8 each hold one child named Button; none of them is wired here.
            Build.Add<Button>("Button", Build.Obj("Day" + d, days));
        }
        // The all-worlds popup starts inactive; its Buy and Close call AWPopup directly.
        var awPopup = Build.Add<AWPopup>("AWpopup", c, false);
        Build.Obj("Buy", awPopup.gameObject).Wire(awPopup, "BuyAllWorld");
        Build.Obj("Close", awPopup.gameObject).Wire(awPopup, "CloseAwPopup");

        // The map lesson's pieces.
        Build.Obj("BrightSpot", c, false);
        Build.Obj("Arrow", c, false);
        Build.Text("TutText", Build.Obj("TutImg", c, false));
        // Inactive until the lesson shows it; wired to the lesson's NextTip further down.
        var next = Build.Add<Image>("NextTip", c, false).gameObject;
        next.AddComponent<Button>();

        var map = Build.Add<MapController>("MapController");
        map.gameObject.AddComponent<AudioSource>();
        map.canvas = canvas;
        map.allRestaurants = restaurants;
        // The unlock button and the three cost labels live inside the locked-restaurant popup, so
        // they show only while it is open.
        map.playButton = Build.Add<Image>("Unlock-Button", locked).gameObject;
        map.xpLabel = Build.Text("Xp-Label", locked).gameObject;
        map.coinsLabel = Build.Text("Coins-Label", locked).gameObject;
        map.diamondsLabel = Build.Text("Diamonds-Label", locked).gameObject;
        map.AWButton = aw;
        map.RemoveAdButton = removeAds;
        map.FastFoodBar = Build.Obj("FastFoodBar", c, false);
        map.BakeryBar = Build.Obj("BakeryBar", c, false);
        map.SeafoodBar = Build.Obj("SeafoodBar", c, false);
        map.PizzaBar = Build.Obj("PizzaBar", c, false);
        map.SushiBar = Build.Obj("SushiBar", c, false);
        map.loadingSplash = Build.Obj("LoadingSplash", c, false);
        map.SPBtn = sp;
        map.FreeDiamondBtn = Build.Add<Image>("FreeDiamondBtn", c).gameObject;
        // Both arrays only get their sizes here; no sprite is put in any slot.
        map.FreeDiamondBtnImages = new Sprite[10];
        map.SPBtnImages = new Sprite[12];
        // The buttons whose state the map or its lesson sets, wired to their handlers.
        map.playButton.Wire(map, "LockedRestaurantPopupUnlockClicked");
        Build.Obj("Cross", locked).Wire(map, "LockedRestaurantPopupCrossClicked");
        // Lookup with its default skips inactive objects; these HUD buttons were made active
        // above, so it finds them.
        Commands.Lookup("Menu-Button").Wire(map, "MenuClicked");
        // Both reward buttons call the same handler; the string argument, "coin" or "gems", tells
        // them apart.
        Commands.Lookup("FreeCoinsBtn").Wire(map, "GetStoreReward", "coin");
        map.FreeDiamondBtn.Wire(map, "GetStoreReward", "gems");
        aw.Wire(map, "showAWpopup");
        removeAds.Wire(map, "BuyRemoveAds");
        sp.Wire(map, "ShowSpecialOffer");
        Commands.Lookup("Coins-Background/Add").Wire(map, "AddCoinsClicked");
        Commands.Lookup("Diamonds-Background/Add").Wire(map, "AddGemsClicked");
        Build.Obj("OK", daily).Wire(map, "DailyLoginRewardOkayClicked");

        // The lesson points at the restaurant the remote flag opens for free (4 on "YES", else 3).
        int open = PlayerPrefs.GetString("canRate") == "YES" ? 4 : 3;
        var lesson = Build.Add<RestaurantLayerTutorial>("RestaurantLayerTutorial");
        lesson.UnlockedRes = restaurants[open];
        // FindAll keeps array order, so with open = 4 the locked ones are restaurants 0, 1, 2, 3,
        // and with open = 3 they are 0, 1, 2, 4.
        var others = System.Array.FindAll(restaurants, r => r != restaurants[open]);
        (lesson.LockedRes1, lesson.LockedRes2, lesson.LockedRes3, lesson.LockedRes4) = (others[0], others[1], others[2], others[3]);
        lesson.unlockedRestaurantID = open;
        next.Wire(lesson, "NextTip");

        StorePrefabs.AchievementsCanvas();
    }

    /// <summary>
    /// Four pages share one shape: a CoinsStore with coin and gem texts and a Close wired to
    /// HideStore; each is registered under its own name.
    /// </summary>
    public static void RegisterPrefabs()
    {
        foreach (var page in new[] { "NoLifePopup", "AddCoinsPopup", "AddDiamondsPopup", "LifeTimeStore" })
        {
            var p = Engine.Prefab(page);
            var store = p.AddComponent<CoinsStore>();
            store.coinsText = Build.Text("CoinsText", p);
            store.GemsText = Build.Text("GemsText", p);
            Build.Obj("Close", p).Wire(store, "HideStore");
            Engine.RegisterResource(page, p);
        }
        // The settings prefab holds a SettingsController with music and effects sliders and a
        // Close wired to HideSettings.
        var settings = Engine.Prefab("SettingsPopup");
        var s = settings.AddComponent<SettingsController>();
        s.musicSlider = Build.Add<Slider>("MusicSlider", settings);
        s.effectsSlider = Build.Add<Slider>("EffectsSlider", settings);
        Build.Obj("Close", settings).Wire(s, "HideSettings");
        Engine.RegisterResource("SettingsPopup", settings);
        var offer = Engine.Prefab("SpecialOfferPopUpFREE");
        // The offer's buttons are built by StorePrefabs for the SpPopup added here.
        StorePrefabs.SpecialOfferButtons(offer.AddComponent<SpPopup>());
        Engine.RegisterResource("SpecialOfferPopUpFREE", offer);
    }
}
