// Test helper for a level: what a player does to get into a restaurant level, with the level-start
// lessons already done so a plain level runs.
using UnityEngine;
using UnityEngine.StandIn;

public static class LevelPlay
{
    /// <summary>Start screen (with the given settings, as Play.StartScreen), then the restaurant's levels screen and the level picked there.</summary>
    public static void Start(int restaurant, int level, System.Action presets = null, params string[] settings)
    {
        Play.StartScreen(settings);
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt(SharedPreferences.tutorialCompleted[restaurant, i], 1);
        PlayerPrefs.SetString(SharedPreferences.SideOrderTut[restaurant], "true");
        PlayerPrefs.SetString(SharedPreferences.FirstTimeRefill, "true");
        PlayerPrefs.SetString("FreezePatienceCompleted", "true");
        PlayerPrefs.SetString(SharedPreferences.KitchUpgradeTut[restaurant], "true");
        PlayerPrefs.SetInt(SharedPreferences.allLevelsOfRestaurantsInitiallyLocked, 1);
        presets?.Invoke();
        MapController.selectedRestaurant = restaurant;
        Engine.LoadScene("LevelsLayer");
        Engine.Frame();
        Commands.Press("LevelsController.SelectedLevel", level.ToString());
        Engine.Frame();
    }

    /// <summary>Waits (at most the given seconds) until the condition holds.</summary>
    public static bool Until(System.Func<bool> condition, float seconds = 30f)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.02f) Engine.Frame();
        return condition();
    }

    /// <summary>The level's clock runs out and the player gives up: the game over.</summary>
    public static void GiveUp()
    {
        Xunit.Assert.True(Until(() => Play.Active("Canvas/AddTime-Popup"), 10));
        Commands.Press("MainGameController.OnAddTimePopupButtons", "GiveUp");
        Xunit.Assert.True(Until(() => Play.Active("Canvas/EndGamePopup"), 3));
    }

    /// <summary>The customers in the room (tag customer).</summary>
    public static CustomerController[] Customers() =>
        System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("customer"), g => g.GetComponent<CustomerController>());

    /// <summary>Cooks (or bakes) one main dish (0) or appetizer (1) and drags it to the plate.</summary>
    public static void Serve(int dish)
    {
        string name = dish == 0 ? "Main" : "Appetizer";
        bool bake = MapController.selectedRestaurant == 1 || MapController.selectedRestaurant == 3;
        Commands.Tap("IngredientsHolder/Ingredient-0" + (dish + 1));
        Commands.Tap("IngredientsHolder/Ingredient-0" + (dish + 3));
        if (bake) Commands.Drag("KitchenWare/" + (dish + 1) + "_1/" + name, "KitchenWare/" + (dish + 3) + "_1");
        Commands.Wait(3.2f);
        if (!bake) Commands.Drag("KitchenWare/" + (dish + 3) + "_1/" + name, "KitchenWare/" + (dish + 1) + "_1");
        Commands.Drag("KitchenWare/" + (dish + (bake ? 3 : 1)) + "_1/" + name, "ServerPlate");
    }
}
