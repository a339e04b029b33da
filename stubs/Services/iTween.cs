// Stand-in for the iTween animation plugin: PunchScale animates nothing and leaves the object as it was.
using UnityEngine;

public class iTween
{
    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
    }
}
