using UnityEngine;

/// <summary>
/// Singleton that survives scene loads and keeps the player's lives, between 0 and CapOfLife.
/// </summary>
public class InitScript : MonoBehaviour
{
	public static InitScript Instance { get; private set; }

	/// <summary>
	/// The most lives a player can hold: 3, or 5 once a life pack is bought.
	/// </summary>
	public int CapOfLife
	{
		get { return PlayerPrefs.GetInt(SharedPreferences.NoOfMaximumLife, 3); }
	}

	void Awake ()
	{
		if (Instance != null)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	/// <summary>
	/// A new player starts with a full set of lives.
	/// </summary>
	public int GetLife ()
	{
		return PlayerPrefs.GetInt(SharedPreferences.lifeCount, CapOfLife);
	}

	public void SpendLife (int count)
	{
		if (PlayerPrefs.GetString(SharedPreferences.isUnlimitedLifePurchased) == "true")
		{
			return;
		}
		PlayerPrefs.SetInt(SharedPreferences.lifeCount, System.Math.Max(GetLife() - count, 0));
	}

	public void AddLife (int count)
	{
		PlayerPrefs.SetInt(SharedPreferences.lifeCount, System.Math.Min(GetLife() + count, CapOfLife));
	}
}
