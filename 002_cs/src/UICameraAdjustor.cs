/*
 * Sets the UI camera's orthographic size from the screen's aspect ratio in Awake, using 1280 x 720
 * as the reference.
 */
using UnityEngine;

[RequireComponent(typeof(UICamera))]
public class UICameraAdjustor : MonoBehaviour {
	private float device_width;
	private float device_height;
	private float standard_width = 1280; 
    private float standard_height = 720; 

	void Awake()
	{
		device_width = Screen.width;
		device_height = Screen.height;

		SetCameraSize();
	}

	private void SetCameraSize()
	{
		float scaleInstead = 0;

		float binaryStandardWidth_Height = standard_width / standard_height;
		float binaryDeviceWidth_Height = device_width / device_height;

		// Only screens narrower than 16:9 change the size; for example, 4:3 gives 1.778 / 1.333 =
		// 1.333. Wider screens keep the size they already have.
		if (binaryDeviceWidth_Height < binaryStandardWidth_Height)
		{
			scaleInstead = (binaryStandardWidth_Height/binaryDeviceWidth_Height);
			camera.orthographicSize = scaleInstead;
		}
	}
}
