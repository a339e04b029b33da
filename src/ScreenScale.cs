/*
 * Sets the object's vertical scale to 0.9 when the screen matches a 4:3 ratio, and otherwise
 * leaves its scale unchanged.
 */
using UnityEngine;

public class ScreenScale : MonoBehaviour
{


	void Awake()
	{
        if (CheckDeviceType() == "ipad")
        {
            transform.localScale = new Vector3(transform.localScale.x, 0.9f, transform.localScale.z);
        }
        else
        {
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);

        }

    }


	// Update is called once per frame
	void Update()
	{

	}

	public static string CheckDeviceType()
	{
		var device = "iphone";
        // Uses integer division. For example, 2048x1536 gives 512 == 512 in the 4:3 check. Only
        // that check can change the default, and it is tested last.
        if ((Screen.width / 3) == (Screen.height / 2))
        {
            device = "iphone";
        }
        if ((Screen.width / 16) == (Screen.height / 9))
        {
            device = "iphone";
        }
		if ((Screen.width / 4) == (Screen.height / 3))
        {
            device = "ipad";
        }
        return device;

    }
}
