using UnityEngine;

/// <summary>
/// The game-clock freeze's sign on the HUD clock: shown and turning while this is enabled (a
/// clock freeze runs), hidden again when it is disabled.
/// </summary>
public class TimerClock : MonoBehaviour
{
	public GameObject sign;

	void OnEnable()
	{
		sign.SetActive(true);
	}

	void Update()
	{
		sign.transform.Rotate(new Vector3(0, 0, -90f * Time.deltaTime));
	}

	void OnDisable()
	{
		sign.SetActive(false);
	}
}
