// LevelsLayer: the levels screen and kitchen upgrades. Composed by the map issue.
public static class LevelsScene
{
    public static void Compose() { Build.Camera(); Build.Canvas(); }
    public static void RegisterPrefabs() { }
}
