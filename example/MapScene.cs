// RestaurantsLayer: the world map. Composed by the map issue.
public static class MapScene
{
    public static void Compose() { Build.Camera(); Build.Canvas(); }
    public static void RegisterPrefabs() { }
}
