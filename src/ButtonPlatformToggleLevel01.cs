/*
 * Each frame, ties a moving platform and a pair of platforms to the button: pressed enables the
 * movement and shows both platforms, otherwise it disables and hides them.
 */
using UnityEngine;


public class ButtonPlatformToggleLevel01 : MonoBehaviour
{
    public ButtonToggle button;
    public GameObject upAndDownPlatform;
    public GameObject platform01;
    public GameObject platform02;

    void Update()
    {
        // A missing button counts as not pressed.
        if(button != null && button.isPressed)
        {
            upAndDownPlatform.GetComponent<UpAndDownPlatform2D>().enabled = true;
            // The two platforms are toggled only when both are assigned.
            if(platform01 != null && platform02 != null)
            {
                platform01.SetActive(true);
                platform02.SetActive(true);
            }
        }else
        {
            upAndDownPlatform.GetComponent<UpAndDownPlatform2D>().enabled = false;
            if(platform01 != null && platform02 != null)
            {
                platform01.SetActive(false);
                platform02.SetActive(false);
            }
        }
    }
}
