// The store, ad and rating popups the game loads from Resources. Composed by the store issue.
public static class StorePrefabs
{
    public static void Register() { }
}
