// The five restaurant scenes. Composed by the level issue.
public static class RestaurantScene
{
    public static void Compose(int restaurant) { Build.Camera(); Build.Canvas(); }
    public static void RegisterPrefabs() { }
}
