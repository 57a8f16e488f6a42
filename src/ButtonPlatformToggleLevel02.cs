/*
 * Each frame, enables the platform's UpAndDownPlatform2D while the linked button is pressed and
 * disables it otherwise, including when no button is assigned.
 */
using UnityEngine;

public class ButtonPlatformToggleLevel02 : MonoBehaviour 
{
	public ButtonToggle button;
	public GameObject upAndDownPlatform1;

	private void Update()
	{
		if (button != null && button.isPressed == true)
		{
			upAndDownPlatform1.GetComponent<UpAndDownPlatform2D>().enabled = true;
		}
		else
		{
			upAndDownPlatform1.GetComponent<UpAndDownPlatform2D>().enabled = false;
		}
	}
}
