using UnityEngine;

/// <summary>
/// Singleton that survives scene loads and holds the store settings set in the scene.
/// </summary>
public class GameDataUniversalPlugin : MonoBehaviour
{
	public static GameDataUniversalPlugin Instance { get; private set; }

	public string unityAdID;
	public string packageURL;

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
}
