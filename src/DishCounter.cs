/// <summary>
/// Counts of the four ingredient trays: main dish part 1 and 2, appetizer part 1 and 2. A count
/// below 1 shows the tray's refill button (DishRefillBar); a refill adds
/// GameData.NoOfDishesToAddWhenRefill.
/// </summary>
public static class DishCounter
{
	/// <summary>
	/// These are static, so the counts outlive any one scene object and start at 0 until a Set
	/// call.
	/// </summary>
	static int mainDishPart01;
	static int mainDishPart02;
	static int appetizerPart01;
	static int appetizerPart02;

	public static int GetMainDishPart01 () { return mainDishPart01; }
	public static int GetMainDishPart02 () { return mainDishPart02; }
	public static int GetAppetizerPart01 () { return appetizerPart01; }
	public static int GetAppetizerPart02 () { return appetizerPart02; }

	/// <summary>
	/// Set replaces the count outright, while Add keeps what the tray already holds.
	/// </summary>
	public static void SetMainDishPart01 (int count) { mainDishPart01 = count; }
	public static void SetMainDishPart02 (int count) { mainDishPart02 = count; }
	public static void SetAppetizerPart01 (int count) { appetizerPart01 = count; }
	public static void SetAppetizerPart02 (int count) { appetizerPart02 = count; }

	/// <summary>
	/// A negative count takes items away: IngredientsController takes one item by adding -1.
	/// </summary>
	public static void AddMainDishPart01 (int count) { mainDishPart01 += count; }
	public static void AddMainDishPart02 (int count) { mainDishPart02 += count; }
	public static void AddAppetizerPart01 (int count) { appetizerPart01 += count; }
	public static void AddAppetizerPart02 (int count) { appetizerPart02 += count; }

	/// <summary>
	/// A refill adds to what is left rather than resetting it. If
	/// GameData.NoOfDishesToAddWhenRefill is 5, a tray at 0 goes to 5 and one at 2 goes to 7.
	/// </summary>
	public static void RefillMainDishPart01 () { AddMainDishPart01 (GameData.NoOfDishesToAddWhenRefill); }
	public static void RefillMainDishPart02 () { AddMainDishPart02 (GameData.NoOfDishesToAddWhenRefill); }
	public static void RefillAppetizerPart01 () { AddAppetizerPart01 (GameData.NoOfDishesToAddWhenRefill); }
	public static void RefillAppetizerPart02 () { AddAppetizerPart02 (GameData.NoOfDishesToAddWhenRefill); }
}
