using UnityEngine;

/// <summary>
/// A placed dressing (enabled by DressingIngredientsHandler_0): it follows the pointer while the
/// button is held and, let go over a part or dish on an assembly ware (KitchenWare/1_x, 2_x), it
/// goes onto it; let go elsewhere it is removed.
/// </summary>
public class DressingMover_0 : MonoBehaviour
{
	void Update()
	{
		Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButton(0))
		{
			transform.position = new Vector3(pointer.x, pointer.y, -0.6f);
			return;
		}
		enabled = false;
		foreach (Transform ware in GameObject.Find("KitchenWare").transform)
		{
			if ((ware.name.StartsWith("1_") || ware.name.StartsWith("2_")) && ware.gameObject.activeInHierarchy && ware.childCount > 0 &&
				Vector3.Distance(new Vector3(pointer.x, pointer.y, 0), new Vector3(ware.position.x, ware.position.y, 0)) < 1f)
			{
				transform.SetParent(ware.GetChild(0), false);
				transform.localPosition = new Vector3(0, 0, -0.1f);
				return;
			}
		}
		Destroy(gameObject);
	}
}
