using UnityEngine;

// TEMPORARY skeleton so the build runs; the level/lesson work replaces it.
public class TimerClock : MonoBehaviour
{
}
