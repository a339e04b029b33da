/*
 * Unity component whose public check flag becomes true when Start runs.
 */
using UnityEngine;

public class Movmentchecking : MonoBehaviour 
{
    public bool check;
    void Start ()
    {
        check = true;
    }
}
