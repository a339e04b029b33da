using UnityEngine;

// TEMPORARY skeleton so the build runs; the level/lesson work replaces it.
public class CustomerController : MonoBehaviour
{
	public int mySeat;
	public Vector3 destination;
	public int customerID;
	void SetCustomerOrder () { }
	public void leave () { Destroy (gameObject); }
}
