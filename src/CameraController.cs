/*
 * Forces the camera's aspect to 1334 by 750, about 1.78, on every frame, and offers a static
 * helper that labels the screen by its width-to-height ratio.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	float width =1334f;
	float height =750f;

	// Use this for initialization
	void Start () {
		
	}
	void Update ()
	{
		gameObject.GetComponent<Camera>().aspect = width / height;
	}

	public static string CheckDeviceType()
	{
		string deviceType = "iphone";
	
		if (Screen.width /3 == Screen.height /2)
		{
			deviceType = "iphone";
		}
	
		if (Screen.width /16 == Screen.height /9)
		{
			deviceType = "iphone";
		}
	
		// iPad 1024 * 768
		if (Screen.width /4 == Screen.height /3)
		{
			deviceType = "ipad";
		}
		
		return deviceType;
	}
}
