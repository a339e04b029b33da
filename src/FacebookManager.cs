/*
 * Each public method forwards its arguments unchanged, name first, to StandInAnalytics.LogEvent.
 * The methods differ only in the parameters that follow the description. Callers reach the logger
 * through Instance, which stays null until the first copy's Awake runs.
 */
using UnityEngine;

/// <summary>
/// Singleton that survives scene loads and logs the game's analytics events. The first argument of
/// each call is the event's name, the others are its parameters.
/// </summary>
public class FacebookManager : MonoBehaviour
{
	public static FacebookManager Instance { get; private set; }

	void Awake ()
	{
		// A later copy, such as one placed in a reloaded scene, destroys its whole GameObject at
		// once, so only the first copy survives. Any other components on that object go with it.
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

	public void FBAnalyticsDownloadsCount (string eventName, string description)
	{
		StandInAnalytics.LogEvent(eventName, description);
	}

	public void FBAnalyticsRated (string eventName, string description)
	{
		StandInAnalytics.LogEvent(eventName, description);
	}

	public void FBAnalyticsAchievementButton (string eventName, string description)
	{
		StandInAnalytics.LogEvent(eventName, description);
	}

	public void FBAnalyticsUpgradeKitchen (string eventName, string description, int restaurant, bool buttonClicked, string item)
	{
		StandInAnalytics.LogEvent(eventName, description, restaurant, buttonClicked, item);
	}

	public void FBAnalyticsSbrRate (string eventName, string description, bool rated, bool closed)
	{
		StandInAnalytics.LogEvent(eventName, description, rated, closed);
	}

	public void FBAnalyticsIAP (string eventName, string description, string product, int amount)
	{
		StandInAnalytics.LogEvent(eventName, description, product, amount);
	}

	public void FBAnalyticsQuitGame (string eventName, string description, string result)
	{
		StandInAnalytics.LogEvent(eventName, description, result);
	}

	/// <summary>
	/// Restaurant and level are passed on as separate parameters, in that order.
	/// </summary>
	public void FBAnalyticsWorlsAndLevels (string eventName, string description, int restaurant, int level)
	{
		StandInAnalytics.LogEvent(eventName, description, restaurant, level);
	}

	public void FBAnalyticsNECPopup (string eventName, string description, bool closed, bool storePressed)
	{
		StandInAnalytics.LogEvent(eventName, description, closed, storePressed);
	}
}
