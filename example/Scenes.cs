// The build's scene list and the Resources prefabs, as the game's build settings and
// Resources folder hold them.
using UnityEngine.StandIn;

/// <summary>
/// Register's calls depend on RegisterScene numbering the scenes in the same order as this array.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each scene's position here is the build index Register gives it. Entries 4 to 8 are the five
    /// restaurants, so restaurant r is scene 4 + r.
    /// </summary>
    public static readonly string[] Names =
    {
        "Loading", "GameStartLayer", "RestaurantsLayer", "LevelsLayer", "0-FastFood-Restaurant",
        "1-Bakery-Restaurant", "2-Seafood-Restaurant", "3-Pizza-Restaurant", "4-Chinese-Restaurant"
    };

    public static void Register()
    {
        Engine.RegisterScene(0, Names[0], LoadingScene.Compose);
        Engine.RegisterScene(1, Names[1], GameStartScene.Compose);
        Engine.RegisterScene(2, Names[2], MapScene.Compose);
        Engine.RegisterScene(3, Names[3], LevelsScene.Compose);
        for (int r = 0; r < 5; r++)
        {
            // This copy gives each lambda its own restaurant number. Capturing r directly would
            // make every restaurant scene compose with the loop's final value, 5.
            int restaurant = r;
            Engine.RegisterScene(4 + r, Names[4 + r], () => RestaurantScene.Compose(restaurant));
        }
        GameStartScene.RegisterPrefabs();
        MapScene.RegisterPrefabs();
        LevelsScene.RegisterPrefabs();
        RestaurantScene.RegisterPrefabs();
        StorePrefabs.Register();
    }
}
