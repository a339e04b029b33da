// LevelsLayer: the levels screen (GameData first, LevelsController, then KitchenUpgradeController)
// with its level grid, kitchen upgrades, not-enough-coins and special-upgrades popups.
using UnityEngine;
using UnityEngine.UI;

public static class LevelsScene
{
    public static void Compose()
    {
        Build.Add<GameData>("GameData");
        Build.Camera();
        var canvas = Build.Canvas();
        var c = canvas.gameObject;

        // The grid: child 0 the heading, child 1 holds Levels-ScrollRect/Content/"0".."19".
        var select = Build.Obj("SelectLevel-Popup", c);
        Build.Add<Image>("Heading", select);
        var content = Build.Obj("Content", Build.Obj("Levels-ScrollRect", Build.Obj("Levels", select)));
        for (int i = 0; i < 20; i++)
        {
            var level = Build.Add<Image>(i.ToString(), content).gameObject;
            var stars = Build.Obj("Stars", level);
            for (int s = 0; s < 3; s++)
            {
                Build.Obj("Star" + s, stars, false);
            }
            Build.Text("Text", level, (i + 1).ToString()).gameObject.SetActive(i == 0);
        }

        KitchenUpgradePopups(c);

        var levels = Build.Add<LevelsController>("LevelsController");
        levels.gameObject.AddComponent<AudioSource>();
        levels.canvas = canvas;
        levels.levelSprites = new[] { new Sprite { name = "level-open" }, new Sprite { name = "level-done" } };
        levels.loadingSplash = Build.Obj("LoadingSplash", c, false);
        for (int i = 0; i < 20; i++) content.transform.GetChild(i).gameObject.Wire(levels, "SelectedLevel", i);

        KitchenUpgradeController(c);
    }

    /// <summary>The kitchen-upgrade controller on its own object, beside the popups it shows and hides.</summary>
    public static void KitchenUpgradeController(GameObject c)
    {
        var kitchen = Build.Add<KitchenUpgradeController>("KitchenUpgradeController");
        kitchen.gameObject.AddComponent<AudioSource>();
        kitchen.buyCoinsPopup = Build.Obj("NotEnoughCoins-Popup", c, false);
        Build.Obj("Close", kitchen.buyCoinsPopup).Wire(kitchen, "CloseCoinsPopup");
        Build.Obj("Store", kitchen.buyCoinsPopup).Wire(kitchen, "StoreCoinsPopup");
        Commands.Lookup("UpgradeDescription-Background/Upgrade-Button", false).Wire(kitchen, "UpgradeButton");
        // Row N is SelectedRow's case N + 1.
        for (int r = 0; r < 6; r++) Commands.Lookup("Upgrade-ScrollRect/Content/Row" + r, false).Wire(kitchen, "SelectedRow", r + 1);
        Commands.Lookup("UpgradeKitchenPopup/Background/Cross", false).Wire(kitchen, "CrossButton");
        Commands.Lookup("UpgradeKitchenPopup/Background/SpecialUpgrades", false).Wire(kitchen, "SpecialUpgradesButton");
        Commands.Lookup("SpecialUpgradesPopup/Background/Cross", false).Wire(kitchen, "SpecialUpgradesCrossButton");
        Commands.Lookup("SpecialUpgradesPopup/Background/Back", false).Wire(kitchen, "SpecialUpgradesBackButton");
    }

    /// <summary>Kitchen upgrades (six rows; the description's children in the order the code reads them)
    /// and the special upgrades, as the levels screen and the restaurants both hold them.</summary>
    public static void KitchenUpgradePopups(GameObject c)
    {
        var background = Build.Obj("Background", Build.Obj("UpgradeKitchenPopup", c, false));
        var rows = Build.Obj("Content", Build.Obj("Upgrade-ScrollRect", background));
        for (int r = 0; r < 6; r++)
        {
            Build.Add<Image>("Row" + r, rows);
        }
        var description = Build.Obj("UpgradeDescription-Background", background);
        Build.Text("CoinsCost", description);
        Build.Text("DiamondsCost", description);
        Build.Add<Image>("Image", description);
        Build.Add<Button>("Upgrade-Button", description);
        var special = Build.Obj("Background", Build.Obj("SpecialUpgradesPopup", c, false));
        for (int s = 0; s < 6; s++)
        {
            Build.Add<Image>("Item" + s, special);
        }
        // The popups' buttons come after the children the code reads by index.
        foreach (var n in new[] { "Cross", "Back" }) Build.Obj(n, special);
        foreach (var n in new[] { "Cross", "SpecialUpgrades" }) Build.Obj(n, background);
    }

    public static void RegisterPrefabs() { }
}
